/*
 * Static shared bonus-level counters: a single BonusLevelData instance whose maximum and remaining
 * counts both start at 3.
 */
using UnityEngine;

public static class BonusLevelManager
{
	public class BonusLevelData
	{
		public int MaxNum = 3;
		public int RemainNum = 3;
	}

	public static int AddMaxUpper = 2;
	public static BonusLevelData bonusLevelData = new BonusLevelData();
}
