/*
 * Start links buttons to the child SpecialistsLogic and preselects the equipped specialist;
 * CloseButton returns to armor.
 */
using UnityEngine;

public class SpecialistsSelectionUpdater : MonoBehaviour
{
	public SquadLogic squadLogic;

	void Start()
	{
		SpecialistsLogic logic = GetComponentInChildren<SpecialistsLogic>();
		if (logic == null)
			return;
		foreach (SpecialistItemButton button in GetComponentsInChildren<SpecialistItemButton>()) {
			// Only buttons without a logic reference get one; existing references are kept.
			if (button.logic == null)
				button.logic = logic;
		}
		PlayerPurchasedStuff.ItemType equipped = SpecialData.GetInstance().GetEquipSpecialist();
		if (equipped != PlayerPurchasedStuff.ItemType.empty)
			logic.SelectItem(equipped, true);
	}

	private void CloseButton()
	{
		if (squadLogic != null)
			squadLogic.ArmorButton();
	}
}
