/*
 * Global game configuration in static fields: fixed scene names, volumes and shop quantities come
 * from initialisers, while a second group is set by Reset. Calling Reset later restores only that
 * second group and the four cancel zones, not fields that were changed after their initialiser
 * ran. IsLowiPhoneGeneration is also read by MenuProperties.Reset.
 */
using UnityEngine;

public static class GameSettings
{
	public static string mainMenuSceneName = "MainMenuNew";
	public static string bootCampSceneName = "BootCamp";

	public static float audioMusicVolume = 1f;
	public static float audioEffectVolume = 1f;

	public static int VIP_Days = 30;
	public static int LimitToShowMissionTimer = 120;
	public static int LimitToAnimateMissionTimer = 30;
	public static int LoginPrize = 10;
	public static int faceIdMax = 8;

	public static int NewYear_Cp = 20000;
	public static int NewYear_GrenadeNum = 20;
	public static int NewYear_BazookaNum = 20;
	public static int NewYear_AirstrikeNum = 20;

	public static int realMoneyMenuCommandPoints1 = 12000;
	public static int realMoneyMenuCommandPoints2 = 40000;
	public static int realMoneyMenuCommandPoints3 = 70000;
	public static int realMoneyMenuCommandPoints4 = 170000;
	public static int realMoneyMenuCommandPoints5 = 350000;

	public static int realMoneyMenuMedals1 = 60;
	public static int realMoneyMenuMedals2 = 200;
	public static int realMoneyMenuMedals3 = 350;
	public static int realMoneyMenuMedals4 = 850;
	public static int realMoneyMenuMedals5 = 1700;

	/// <summary>
	/// Default table of '|'-separated entries, each two numbers joined by '#'; Reset copies it into
	/// hpRelatedToLevel.
	/// </summary>
	internal const string defaultHpRelatedToLevel = "0#100|1#110|2#120|3#130|4#140|5#150|6#165|7#180|8#200|9#220";

	public static string hpRelatedToLevel;
	public static int resurrectionPriceInMedals;
	public static bool useSdkBuy;
	public static bool OnlineGift;
	public static bool RechargeList;
	public static bool ZombieRank;
	public static bool ZombieRankActivitisAllHide;
	public static bool ZombieRankActivitisEnd;
	public static string ZombieRankStartTime;
	public static string ZombieRankEndTime;

	private static Rect mapButtonCancelZone;
	private static Rect hqButtonCancelZone;
	private static Rect hintButtonCancelZone;
	private static Rect specialWeaponCancelZone;

	/// <summary>
	/// Runs Reset once before any member is first used, so the fields it sets start with their
	/// defaults instead of zero or null.
	/// </summary>
	static GameSettings()
	{
		Reset();
	}

	internal static void Reset()
	{
		// Restoring from the constant discards any value assigned to hpRelatedToLevel at runtime.
		hpRelatedToLevel = defaultHpRelatedToLevel;
		resurrectionPriceInMedals = 10;
		useSdkBuy = false;
		OnlineGift = true;
		RechargeList = false;
		ZombieRank = false;
		ZombieRankActivitisAllHide = true;
		ZombieRankActivitisEnd = true;
		ZombieRankStartTime = string.Empty;
		ZombieRankEndTime = string.Empty;
		// The chained assignment gives all four zones the same empty Rect, zero position and size.
		mapButtonCancelZone = hqButtonCancelZone = hintButtonCancelZone = specialWeaponCancelZone = new Rect();
	}

	public static bool IsLowiPhoneGeneration()
	{
		// True only on the iPhone player when the screen's longer side is under 960 pixels; taking
		// the larger dimension makes the test ignore orientation, so 640x960 in either orientation
		// yields 960 and is not low. MenuProperties.Reset turns video recording off when this is
		// true.
		return Application.platform == RuntimePlatform.IPhonePlayer && Mathf.Max(Screen.width, Screen.height) < 960;
	}

	public static void SetMapButtonCancelZone(Rect zone)
	{
		mapButtonCancelZone = zone;
	}

	public static void SetHQButtonCancelZone(Rect zone)
	{
		hqButtonCancelZone = zone;
	}

	public static void SetHintButtonCancel(Rect zone)
	{
		hintButtonCancelZone = zone;
	}

	public static void SetSpecialWeaponCancel(Rect zone)
	{
		specialWeaponCancelZone = zone;
	}
}
