/*
 * Covers what arrives from the Android side: messages sent to the MMSDK component, and named
 * pushes to the "AndroidToU3DMsg" object. The constructor creates MMSDK and subscribes Listen to
 * OnRecivedata, so pushes forwarded as typed events land in heard as "type:data". Each test pushes
 * strings and reads the resulting game settings, inventory, popups or PlayerPrefs. Dispose
 * unsubscribes and also fails the test if any exception was logged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// What the server pushes through the Android host to "MMSDK" and "AndroidToU3DMsg".
public class ServerPushTests : GameTest, IDisposable
{
	/// <summary>
	/// Events forwarded by AndroidToU3DUIMsgCtrl, each in the form "type:data", in arrival order.
	/// </summary>
	readonly List<string> heard = new List<string>();
	readonly GameObject mmsdk;

	public ServerPushTests()
	{
		mmsdk = new GameObject("MMSDK");
		mmsdk.AddComponent<MMSDK>();
		// The static event outlives the test object, so Dispose must remove this handler.
		AndroidToU3DUIMsgCtrl.OnRecivedata += Listen;
	}

	public void Dispose()
	{
		AndroidToU3DUIMsgCtrl.OnRecivedata -= Listen;
		// This check runs after every test in the class.
		Assert.DoesNotContain(Debug.history, l => l.StartsWith("Exception:"));
	}

	void Listen(string data, int type) { heard.Add(type + ":" + data); }

	static void Push(string method, string data) { GameObject.Find("AndroidToU3DMsg").SendMessage(method, data); }

	static string PopupBody() { return GameObject.Find("Popup/Body").GetComponent<SpriteText>().Text; }

	/// <summary>
	/// The VIP end is stored in ticks. Rounding turns "now plus 7 days minus a few milliseconds"
	/// into 7.
	/// </summary>
	static double VipDaysLeft() { return Math.Round((new DateTime(MenuProperties.VipEndDate) - DateTime.Now).TotalDays); }

	[Fact]
	public void ServerPresentsAreGrantedListedInOnePopupAndSaved()
	{
		// Entries are split on '|', and each is type#amount. Type 0 is command points, 1 medals, 2
		// grenades, 5 VIP days (which also brings both doublers), and 6 grenadier rental days.
		mmsdk.SendMessage("onSendPresents", "0#1000|1#50|2#3|5#7|6#3");

		Assert.Equal(1000, CommandPoints.GetCommandPoints());
		Assert.Equal(50, DogTags.GetDogTags());
		Assert.Equal(3, PlayerInventory.getGrenadeAmount());
		Assert.True(PlayerInventory.DoesPlayerHaveItem(ItemBase.ItemName.Vip));
		Assert.Equal(7, VipDaysLeft());
		Assert.Equal(1, PlayerInventory.GetAmount(ItemBase.ItemName.XPx2));
		Assert.Equal(1, PlayerInventory.GetAmount(ItemBase.ItemName.CPx2));
		SpecialistBuy.SpecialistData grenadier = SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.grenadier];
		Assert.True(grenadier.isBuy);
		// The rental ends at today plus 3 days, counted from midnight.
		Assert.Equal(DateTime.Today.AddDays(3), grenadier.abortTime);

		// All five gifts are announced in a single popup, not one each.
		Assert.Single(UnityEngine.Object.FindObjectsOfType<PopupController>());
		Assert.Equal(PopupController.PopupImage.Congratulations, GameObject.Find("Popup").GetComponent<PopupController>().image);
		Assert.Equal("恭喜您获得以下礼物：\n1000金币  50奖牌  3个手榴弹  7天VIP特权  3天榴弹兵!", PopupBody());

		SaveSystem.Load();
		Assert.Equal(1000, CommandPoints.GetCommandPoints());
		Assert.Equal(50, DogTags.GetDogTags());
		Assert.Equal(3, PlayerInventory.getGrenadeAmount());
		Assert.Equal(1, PlayerInventory.GetAmount(ItemBase.ItemName.XPx2));
	}

	[Fact]
	public void PresentsSkipMalformedAndZeroEntriesAndAnExistingVipIsExtended()
	{
		// Only "4#2" (air strikes) and "5#7" are taken. A bad type, a zero amount, a non-number, a
		// third field, a missing amount and unknown type 99 are each skipped.
		mmsdk.SendMessage("onSendPresents", "x#5|3#0|4#abc|4#2#1|4|99#5|4#2|5#7");
		Assert.Equal(2, PlayerInventory.getAirStrikeAmount());
		Assert.Equal(0, PlayerInventory.getBazookaAmount());
		Assert.Equal("恭喜您获得以下礼物：\n2个空中支援  7天VIP特权  ", PopupBody());

		// Another 3 days extend the existing VIP from 7 to 10. The VIP item and its doubler stay
		// at one.
		mmsdk.SendMessage("onSendPresents", "5#3");
		Assert.Equal(10, VipDaysLeft());
		Assert.Equal(1, PlayerInventory.GetAmount(ItemBase.ItemName.XPx2));
		Assert.Equal(1, PlayerInventory.GetAmount(ItemBase.ItemName.Vip));
	}

	[Fact]
	public void SettingsFromTheServerTakeOnlyValuesInRange()
	{
		// Values 0, 20 and 25 and a non-number are refused, while 19 is kept.
		foreach (string value in new[] { "0", "20", "abc", "19", "25" }) mmsdk.SendMessage("setAutoBuyItemNum", value);
		Assert.Equal(19, MenuProperties.AutoBuyItemNum);
		// After 1 is accepted, 101, 0, -5 and "x" are refused. 100 is then accepted.
		foreach (string value in new[] { "1", "101", "0", "-5", "x" }) mmsdk.SendMessage("setRelivePrice", value);
		Assert.Equal(1, GameSettings.resurrectionPriceInMedals);
		mmsdk.SendMessage("setRelivePrice", "100");
		Assert.Equal(100, GameSettings.resurrectionPriceInMedals);

		// A value without the '#' and '|' form leaves the default table in place.
		mmsdk.SendMessage("setHpRelatedToLevel", "150");
		Assert.Equal("0#100|1#110|2#120|3#130|4#140|5#150|6#165|7#180|8#200|9#220", GameSettings.hpRelatedToLevel);
		mmsdk.SendMessage("setHpRelatedToLevel", "0#150|1#160");
		SaveSystem.Load();
		Assert.Equal("0#150|1#160", GameSettings.hpRelatedToLevel);

		mmsdk.SendMessage("onGetGameItemNum", "3");
		Assert.Equal("3", LevelStatics.MissionStartItem);
		mmsdk.SendMessage("smsType", "2");
		Assert.Equal("2", MMSDK.smstype);
	}

	[Fact]
	public void PayCancelDuringAPurchaseCancelsItAndUnpauses()
	{
		IAPagent.StartPurchase(ShopInventory.GetItem(ItemBase.ItemName.MedalsPackage1).GetDLClink(), "tips");
		Engine.Step();
		Assert.Equal(0f, Time.timeScale);
		// The cancel message unpauses at once. The purchase itself finishes within the next
		// second.
		mmsdk.SendMessage("onPayCancel", "medal1");
		Assert.Equal(1f, Time.timeScale);
		Engine.Run(1.1f);
		Assert.False(IAPagent.IsPurchaseHappening());
		Assert.Null(GameObject.Find("PurchaseProducting"));
		Assert.Contains(AndroidJavaObject.calls, c => c.StartsWith("onEvent(PayCancel,MedalsPackage1"));
		Assert.Equal(0, DogTags.GetDogTags());
	}

	[Fact]
	public void LoginMovesTheMainScreenOnAndCloseDropsTheRedeemPopup()
	{
		MainScreenLogic main = new GameObject("MainScreen").AddComponent<MainScreenLogic>();
		main.mapScreen = new GameObject("MapScreen");
		main.mapScreen.SetActive(false);
		main.topBar = new GameObject("TopBar");
		main.topBar.AddComponent<TopBarLogic>();
		// "1" leaves the main screen as it is. "0" hides it, shows the map and switches the top
		// bar to the map state.
		mmsdk.SendMessage("LoginResult", "1");
		Assert.True(main.gameObject.activeSelf);
		mmsdk.SendMessage("LoginResult", "0");
		Assert.False(main.gameObject.activeSelf);
		Assert.True(main.mapScreen.activeSelf);
		Assert.Equal(TopBarLogic.TopBarState.MapScreen, main.topBar.GetComponent<TopBarLogic>().GetState());

		new GameObject("RedeemPopup(Clone)").AddComponent<RedeemCode>();
		mmsdk.SendMessage("closeChangeCodeDlg");
		// The redeem popup is destroyed at the end of the frame, so one step is needed.
		Engine.Step();
		Assert.Null(GameObject.Find("RedeemPopup(Clone)"));
	}

	[Fact]
	public void ServerPushesSetWhatTheyName()
	{
		string end = DateTime.Now.AddDays(5).ToString("yyyy-MM-dd HH:mm:ss");
		PlayerPrefs.SetInt("ZombieWeeklyRank_Reward", 1);
		// Entry 73 switches the zombie rank on. Its end is in the future, so the activity has not
		// ended. The start is stored as sent, the end as its date part, and the stored reward flag
		// is deleted.
		Push("onGetAllActivityList", "#73|" + end + "|2016-02-25#");
		Assert.True(GameSettings.ZombieRank);
		Assert.False(GameSettings.ZombieRankActivitisAllHide);
		Assert.False(GameSettings.ZombieRankActivitisEnd);
		Assert.Equal("2016-02-25", GameSettings.ZombieRankStartTime);
		Assert.Equal(DateTime.Now.AddDays(5).ToString("yyyy-MM-dd"), GameSettings.ZombieRankEndTime);
		Assert.False(PlayerPrefs.HasKey("ZombieWeeklyRank_Reward"));

		// "0|1" is a successful check at rank 1, worth 100 medals and 10 of each ammo.
		Push("onGetZombieCheckAward", "0|1");
		Assert.Equal(100, DogTags.GetDogTags());
		Assert.Equal(10, PlayerInventory.getGrenadeAmount());
		Assert.Equal(10, PlayerInventory.getBazookaAmount());
		Assert.Equal(10, PlayerInventory.getAirStrikeAmount());
		Assert.Contains("奖牌 X100", PopupBody());

		Push("setShowFuli", "1");
		Push("setAutoPay", "1");
		// Entries 1 to 7 map to the specialists in enum order from the grenadier. Each gives
		// one-day, seven-day, thirty-day and forever prices, so the grenadier's one-day price
		// becomes 9.
		Push("SetSpecialCharge", "1#9#11#31#51|2#8#10#30#50|3#10#15#50#60|4#10#15#50#60|5#15#20#50#60|6#20#30#70#100|7#30#40#150#200");
		Push("OnGetEquipmentPrice", "150|150|150|150|150|150|150");
		Push("OnGetSkinPrice", "1000|2000");
		Push("OnGetSeventBuyactivityTime", "2030-01-01 00:00:00#2030-01-08 23:59:59");
		Push("OnGetChannelTag", "false");
		Push("OnGetAllActivityType", "1|2");
		Push("Getappmdk5key", "ab12cd");
		Push("OnUseSdkBuyItem", "true");
		Push("OnGetZombieUnlockBullet", "1|2|3|4");
		Assert.Equal(9, SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.grenadier].oneDayPrice);
		Assert.Equal("150|150|150|150|150|150|150", PlayerPrefs.GetString("EquipmentPrice"));
		Assert.Equal("1000|2000", AndroidToU3DUIMsgCtrl.ServerSkinPrice);
		Assert.Equal(new DateTime(2030, 1, 8, 23, 59, 59), Sevendaybuy.endtime);
		Assert.Equal("false", AndroidToU3DUIMsgCtrl.ChannelTag);
		Assert.Equal("1|2", AndroidToU3DUIMsgCtrl.AllActivityType);
		// The pushed key is stored in upper case: "ab12cd" becomes "AB12CD".
		Assert.Equal("AB12CD", PlayerPrefs.GetString(CreakPro.APPSelfMD5));
		Assert.True(GameSettings.useSdkBuy);
		Assert.Equal("1|2|3|4", PlayerPrefs.GetString("ZombieUnlockBulletData"));
		SaveSystem.Load();
		Assert.True(MenuProperties.bShowFuli);
		// Auto-pay level 1 gives 18. Below, level 2 gives 30 and level 0 gives 6.
		Assert.Equal(18, MenuProperties.AutoPayMoney);

		heard.Clear();
		string[] rankings = { "onGetTopTenDay", "onGetTopTenAll", "onGetSelfRankDay", "onGetSelfRankAll", "onGetSelf15Rank",
			"onGetDaily5Rank", "onGetTotal5Rank", "onGetSelfDailyRank", "onGetSelfTotalRank", "onGetSelfAyerRank",
			"onGetAllZombieScoreRank", "onGetZombieSubmitPoint", "onGetZombieUpdateName" };
		// Each ranking push is forwarded unchanged with its own type number: 8 to 12 for the first
		// five, then 21 to 28.
		foreach (string method in rankings) Push(method, "d");
		// Here the type comes from the data itself, split at the colon into 41 and "1|3".
		Push("ReceiveServerData", "41:1|3");
		Assert.Equal(new[] { "8:d", "9:d", "10:d", "11:d", "12:d", "21:d", "22:d", "23:d", "24:d", "25:d", "26:d", "27:d", "28:d", "41:1|3" }, heard);
	}

	[Fact]
	public void ActivityEndComesFromTheServerDate()
	{
		// An end two days in the past marks the activity as ended while keeping it on.
		Push("onGetAllActivityList", "#73|" + DateTime.Now.AddDays(-2).ToString("yyyy-MM-dd HH:mm:ss") + "|2016-02-25#");
		Assert.True(GameSettings.ZombieRank);
		Assert.True(GameSettings.ZombieRankActivitisEnd);
		Push("onGetAllActivityList", "#73|" + DateTime.Now.AddHours(1).ToString("yyyy-MM-dd HH:mm:ss") + "|2016-02-25#");
		Assert.False(GameSettings.ZombieRankActivitisEnd);
		// A list without entry 73 switches the zombie rank off and hides its activities.
		Push("onGetAllActivityList", "#69|x|y#");
		Assert.False(GameSettings.ZombieRank);
		Assert.True(GameSettings.ZombieRankActivitisAllHide);
	}

	[Fact]
	public void ZombieAwardFollowsTheRankAndAFailedCheckGivesNothing()
	{
		// A leading 1 means a failed check. There is no popup and no forwarded event.
		Push("onGetZombieCheckAward", "1|1");
		Assert.Null(GameObject.Find("Popup"));
		Assert.Empty(heard);
		// Each row is rank, extra medals, extra grenades. Ranks 3, 10 and 100 give 50/5, 30/3 and
		// 10/1, and 101 gives nothing.
		int[,] tiers = { { 3, 50, 5 }, { 10, 30, 3 }, { 100, 10, 1 }, { 101, 0, 0 } };
		for (int i = 0; i < tiers.GetLength(0); i++)
		{
			int medals = DogTags.GetDogTags(), grenades = PlayerInventory.getGrenadeAmount();
			Push("onGetZombieCheckAward", "0|" + tiers[i, 0]);
			Assert.Equal(medals + tiers[i, 1], DogTags.GetDogTags());
			Assert.Equal(grenades + tiers[i, 2], PlayerInventory.getGrenadeAmount());
		}
		// All four successful checks are forwarded, including the one that granted nothing.
		Assert.Equal(4, heard.Count);
	}

	[Fact]
	public void ShortOrEmptyValuesKeepWhatIsStored()
	{
		Push("OnGetEquipmentPrice", "150|150|150|150|150|150|150");
		// A two-part price list is ignored and the stored seven-part one stays.
		Push("OnGetEquipmentPrice", "1|2");
		Assert.Equal("150|150|150|150|150|150|150", PlayerPrefs.GetString("EquipmentPrice"));
		Push("OnGetSeventBuyactivityTime", "2030-01-01 00:00:00#2030-01-08 23:59:59");
		// A time without the '#' separator is ignored.
		Push("OnGetSeventBuyactivityTime", "2016");
		Assert.Equal(new DateTime(2030, 1, 8, 23, 59, 59), Sevendaybuy.endtime);
		Push("OnGetSkinPrice", "1000|2000");
		Push("OnGetSkinPrice", "");
		Assert.Equal("1000|2000", AndroidToU3DUIMsgCtrl.ServerSkinPrice);
		// An empty channel tag reads "true".
		Push("OnGetChannelTag", "");
		Assert.Equal("true", AndroidToU3DUIMsgCtrl.ChannelTag);
		Push("OnGetZombieUnlockBullet", "1|2");
		Push("OnGetZombieUnlockBullet", "");
		Assert.Equal("1|2", PlayerPrefs.GetString("ZombieUnlockBulletData"));

		Push("SetSpecialCharge", "1#9#11#31#51|2#8#10#30#50|3#10#15#50#60|4#10#15#50#60|5#15#20#50#60|6#20#30#70#100|7#30#40#150#200");
		// A null push drops the server prices: the grenadier's one-day price reads 8 afterwards,
		// not the pushed 9.
		Push("SetSpecialCharge", null);
		Assert.Equal(8, SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.grenadier].oneDayPrice);

		Push("setAutoPay", "2");
		Assert.Equal(30, MenuProperties.AutoPayMoney);
		Push("setAutoPay", "0");
		Assert.Equal(6, MenuProperties.AutoPayMoney);
		Push("setShowFuli", "1");
		// "2" leaves the flag as it was. Only "0" turns it off.
		Push("setShowFuli", "2");
		Assert.True(MenuProperties.bShowFuli);
		Push("setShowFuli", "0");
		Assert.False(MenuProperties.bShowFuli);
		// Anything but "true" turns SDK buying off.
		Push("OnUseSdkBuyItem", "yes");
		Assert.False(GameSettings.useSdkBuy);
	}
}
