/*
 * Hides or shows a lock overlay for one specialist item from its bought flag in SpecialData,
 * rechecked every frame, and passes clicks on to SpecialistsLogic.SelectItem.
 */
using UnityEngine;
public class SpecialistItemButton : MonoBehaviour
{
    public PlayerPurchasedStuff.ItemType itemId;
    public SpecialistsLogic logic;

	private Transform lockIcon;




    SpecialistBuy spBuy;
    private bool locked = true;

    
    // 初始化
    void Start()
    {
        spBuy = transform.root.Find("SpecialistBuy").GetComponent<SpecialistBuy>();

        UpdateIconLocks();
    }

    // 更新兵人是否被锁
    public void UpdateIconLocks()
    {
        // The lock is a sibling named Lock under this button's parent, found again on each call.
        lockIcon = transform.parent.FindChild("Lock");

        if (SpecialData.GetInstance().spDic[itemId].isBuy)
        {
            // Zero scale hides the icon while leaving it active.
            lockIcon.transform.localScale = Vector3.zero;
        }
        else
        {
            lockIcon.transform.localScale = Vector3.one;
        }
    }

    void Update()
    {
        UpdateIconLocks();

        if (locked)
        {
            locked = false;
        }
    }

    // 选择兵人
    public void Click()
    {
        logic.SelectItem(itemId, true);
    }

}
