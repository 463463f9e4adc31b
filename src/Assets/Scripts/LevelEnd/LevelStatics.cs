/*
 * Static per-level state: the main camera reference, a start item string, star lookup for the
 * level in MenuProperties.nextLevel, and a pass that applies rank data to each active soldier.
 */
using UnityEngine;

public static class LevelStatics
{
	public static Camera myMainCamera;
	public static string MissionStartItem = string.Empty;

	public static int GetLevelStars()
	{
		return MenuProperties.GetLevelStars(MenuProperties.nextLevel);
	}

	public static void ResetLevelStatics()
	{
		myMainCamera = Camera.main;
	}

	public static void SetSoldierRanksInLevelStart()
	{
		SoldierStorage.SoldierData[] soldiers = SoldierStorage.activeSoldiers;
		// A null activeSoldiers array skips the loop; elements go by ref, so anything the method
		// changes lands in the stored array element.
		for (int i = 0; soldiers != null && i < soldiers.Length; i++)
		{
			SoldierStorage.SetDataValuesRelatedToRank(ref soldiers[i]);
		}
	}
}
