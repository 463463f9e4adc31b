/*
 * Shows the flamer and machine-gunner specialist packs in this menu as bought or available, using
 * the flags in SpecialData. A bought pack gets a disabled button and an active Bought child. This
 * runs at Start and again whenever UpdateShopItem is called.
 */
using UnityEngine;

public class RealMoneyMenuNewWeChat : MonoBehaviour
{
	void Start()
	{
		UpdateShopItem();
	}

	public void UpdateShopItem()
	{
		UpdateItem(ItemBase.ItemName.SpecialistPack_Flamer, SpecialData.GetInstance().isFlamerBuy);
		UpdateItem(ItemBase.ItemName.SpecialistPack_MachineGunner, SpecialData.GetInstance().isMachineBuy);
	}

	void UpdateItem(ItemBase.ItemName item, bool bought)
	{
		// Children are looked up by the enum member's name; a missing child is skipped.
		Transform button = transform.Find(item.ToString());
		if (button == null)
			return;

		UIButton uiButton = button.GetComponent<UIButton>();
		if (uiButton != null)
			uiButton.SetControlState(bought ? UIButton.CONTROL_STATE.DISABLED : UIButton.CONTROL_STATE.NORMAL);

		Transform boughtMark = button.Find("Bought");
		if (boughtMark != null)
			boughtMark.gameObject.SetActive(bought);
	}
}
