/*
 * Global menu and progress state in static fields. The static constructor calls Reset, which
 * assigns every field except the readonly car-mission list, including fresh arrays of 256 new-item
 * flags and 40 entries each for stars and play counts; calling it again discards all of that. The
 * getters return 0 for levels outside 0 to 39.
 */
using UnityEngine;

public static class MenuProperties
{
	public static int nextLevel;
	public static bool nextMissionIsZombie;
	public static bool isSingleMission;
	public static bool isNextMissionTutorial;
	public static LevelType currentLevelType;
	public static RealMoneyMenuNew.RealMoneyState realMoneyPageToShow;
	public static bool canBuyBazookaInBootCamp;
	public static bool videoRecording;
	public static bool VipIconLeft;
	public static int AutoBuyItemNum;

	/// <summary>
	/// PlayerInventory compares it with DateTime.Now.Ticks, so it holds a tick count; 0 reads as
	/// already expired.
	/// </summary>
	public static long VipEndDate;
	public static bool bShowFuli;
	public static int AutoPayMoney;
	public static bool isFirstTimeRealMenuShown;
	public static bool isFirstTimeRealMenuPurchased;
	/// <summary>
	/// Indexed by (int)ItemBase.ItemName, e.g. by BuyNotificator.
	/// </summary>
	public static bool[] isItemNew;
	public static int LoginCount;
	public static int TrialType;
	public static int isBuySpecial;
	public static int isBuySpecialFlamer;
	public static int isBuySpecialMachine;
	public static int isBuySpecialLegend;

	internal static int[] levelStars;
	internal static int[] levelPlayCount;

	/// <summary>
	/// isCarMission tests nextLevel against these, so levels 4, 12 and 29 count as car missions.
	/// </summary>
	private static readonly int[] carMissions = { 4, 12, 29 };

	static MenuProperties()
	{
		Reset();
	}

	internal static void Reset()
	{
		nextLevel = 1;
		nextMissionIsZombie = false;
		isSingleMission = false;
		isNextMissionTutorial = false;
		currentLevelType = default(LevelType);
		realMoneyPageToShow = RealMoneyMenuNew.RealMoneyState.MainPage;
		canBuyBazookaInBootCamp = false;
		// Reads GameSettings, whose static constructor runs first; on small iPhone screens
		// recording starts off.
		videoRecording = !GameSettings.IsLowiPhoneGeneration();
		VipIconLeft = false;
		AutoBuyItemNum = 3;
		VipEndDate = 0;
		bShowFuli = false;
		AutoPayMoney = 0;
		isFirstTimeRealMenuShown = false;
		isFirstTimeRealMenuPurchased = false;
		isItemNew = new bool[256];
		LoginCount = 0;
		TrialType = 0;
		isBuySpecial = isBuySpecialFlamer = isBuySpecialMachine = isBuySpecialLegend = -1;
		levelStars = new int[40];
		levelPlayCount = new int[40];
	}

	public static bool isCarMission()
	{
		return System.Array.IndexOf(carMissions, nextLevel) >= 0;
	}

	public static int GetLevelStars(int level)
	{
		// Out-of-range levels such as -1 or 40 read as 0 instead of throwing.
		return level >= 0 && level < levelStars.Length ? levelStars[level] : 0;
	}

	public static int GetLevelPlayCount(int level)
	{
		return level >= 0 && level < levelPlayCount.Length ? levelPlayCount[level] : 0;
	}
}
