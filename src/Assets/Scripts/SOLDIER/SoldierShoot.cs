/*
 * Fires the selected special ammunition on a click, spends one unit with the temporary stock
 * first, then returns to normal ammunition. armed holds the previous frame's selection, so a click
 * in the same frame the weapon is chosen does not fire. Running in LateUpdate means SoldierMove's
 * Update on the same object has already seen the special ammunition and skipped moving on the
 * firing click.
 */
using UnityEngine;

public class SoldierShoot : MonoBehaviour
{
	public Ammunition.AmmunitionType activeAmmunition;
	private Ammunition.AmmunitionType armed;

	void LateUpdate()
	{
		bool fire = activeAmmunition != Ammunition.AmmunitionType.Normal && activeAmmunition == armed && Input.GetMouseButtonDown(0) && !PauseGame.IsPaused();
		armed = activeAmmunition;
		if (!fire)
			return;
		// AirStrike is the starting choice and covers the AirStrike type.
		ItemBase.ItemName item = ItemBase.ItemName.AirStrike;
		ItemBase.ItemName tempItem = ItemBase.ItemName.AirStrike_Temp;
		if (activeAmmunition == Ammunition.AmmunitionType.Grenade) {
			item = ItemBase.ItemName.Grenade;
			tempItem = ItemBase.ItemName.Grenade_Temp;
		} else if (activeAmmunition == Ammunition.AmmunitionType.Bazooka) {
			item = ItemBase.ItemName.Bazooka;
			tempItem = ItemBase.ItemName.Bazooka_Temp;
		}
		// When both counts are 0 nothing is decremented, and the log and reset below still run.
		if (PlayerInventory.GetAmount(tempItem) > 0) {
			PlayerInventory.DecreaseAmountByOne(tempItem);
		} else if (PlayerInventory.GetAmount(item) > 0) {
			PlayerInventory.DecreaseAmountByOne(item);
		}
		Debug.Log("Fired " + activeAmmunition);
		// Clearing both fields makes the next click a move again and requires choosing the weapon
		// anew for another shot.
		activeAmmunition = Ammunition.AmmunitionType.Normal;
		armed = activeAmmunition;
	}
}
