/*
 * Stores the current Armor upgrade level under the ArmorCurrLevel key.
 */
using UnityEngine;

public static class equipmenTopTry
{
	private const string ArmorCurrLevelKey = "ArmorCurrLevel";

	public static void ResetArmorCurrLevel()
	{
		PlayerPrefs.SetInt(ArmorCurrLevelKey, PlayerUpgrades.GetLevel(PlayerUpgrades.Type.Armor));
	}
}
