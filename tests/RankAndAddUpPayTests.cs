/*
 * Covers the recharge ranking board and the cumulative top-up reward tiers. Board and Tier build a
 * prefab with the child objects and labels the components look up, then return an instantiated
 * copy. Server answers are pushed by name to the "AndroidToU3DMsg" object. Requests the board
 * sends are read back from the recorded "sendMessageToSvr" calls. Tier tests set the "All_top_up"
 * counter first, because the item compares it with its own value when it starts and when
 * "Click_Get" is pressed.
 */
using UnityEngine;
using Xunit;

// The recharge ranking board and the cumulative recharge rewards, on prefabs built as the game's hold them.
public class RankAndAddUpPayTests : GameTest
{
	static RechargeList Board()
	{
		// The fields are wired on the prefab. Unity's Instantiate remaps references to the
		// prefab's own children onto the clone, so the returned board points into its copy.
		GameObject prefab = Resources.NewPrefab("RankList/RechargeList");
		RechargeList board = prefab.AddComponent<RechargeList>();
		board.dayrankebtn = Add<UIActionBtn>(prefab, "DayRankBtn").transform;
		board.allranlbtn = Add<UIActionBtn>(prefab, "AllRankBtn").transform;
		board.EndActivebtn = Child(prefab, "EndActiveBtn").transform;
		board.PlayerInfo = new Transform[3];
		for (int i = 0; i < 3; i++) board.PlayerInfo[i] = Add<SpriteText>(prefab, "PlayerInfo/Info" + i).transform;
		// The loop creates ten ranks × two kinds = twenty labels, named like "Ranks/id3" and
		// "Ranks/money3", each tagged with its order and kind.
		for (int i = 1; i <= 10; i++)
		{
			foreach (rankinfo kind in new[] { rankinfo.id, rankinfo.money })
			{
				ranktext label = Add<ranktext>(prefab, "Ranks/" + kind + i);
				label.order = i;
				label.RankEnmu = kind;
				label.gameObject.AddComponent<SpriteText>();
			}
		}
		return ((GameObject)Object.Instantiate(prefab)).GetComponent<RechargeList>();
	}

	/// <summary>
	/// The label is looked up by path under the given component's transform. A missing path throws.
	/// </summary>
	static string Text(Component root, string path) { return root.transform.Find(path).GetComponent<SpriteText>().Text; }

	static string[] ServerRequests() { return AndroidJavaObject.calls.FindAll(c => c.StartsWith("sendMessageToSvr")).ToArray(); }

	static void Push(string method, string data) { GameObject.Find("AndroidToU3DMsg").SendMessage(method, data); }

	static string[] Row(RechargeList board, int rank) { return new[] { Text(board, "Ranks/id" + rank), Text(board, "Ranks/money" + rank) }; }

	static string[] PlayerRow(RechargeList board) { return new[] { Text(board, "PlayerInfo/Info0"), Text(board, "PlayerInfo/Info1"), Text(board, "PlayerInfo/Info2") }; }

	[Fact]
	public void AfterTheEndTheBoardAsksForAllTimeRanksAndShowsTheServersAnswers()
	{
		RechargeList board = Board();
		// Before any answer arrives, every row shows "null" and "0".
		Assert.Equal(new[] { "null", "0" }, Row(board, 1));
		Assert.Equal(new[] { "null", "0" }, Row(board, 10));
		Assert.True(board.IsNotActiveTime);
		Assert.True(board.EndActivebtn.gameObject.activeSelf);
		Assert.False(board.dayrankebtn.gameObject.activeSelf);
		// With network, the board sends three requests in the order 12, 9, 11. It also treats the
		// activity as ended, showing the end button and hiding the daily tab.
		Assert.Equal(new[] { "sendMessageToSvr(12,)", "sendMessageToSvr(9,)", "sendMessageToSvr(11,)" }, ServerRequests());

		// '#' separates entries and '&' separates name from amount. Two entries fill ranks 1 and
		// 2, and rank 3 keeps its default.
		Push("onGetTopTenAll", "A&1000#B&500");
		Assert.Equal(new[] { "A", "1000" }, Row(board, 1));
		Assert.Equal(new[] { "B", "500" }, Row(board, 2));
		Assert.Equal(new[] { "null", "0" }, Row(board, 3));
		// The player row is rank & name & amount. A rank of -1 is shown as a fixed label instead
		// of a number.
		Push("onGetSelfRankAll", "11&A&1000");
		Assert.Equal(new[] { "11", "A", "1000" }, PlayerRow(board));
		Push("onGetSelfRankAll", "-1&A&0");
		Assert.Equal(new[] { "未入榜", "A", "0" }, PlayerRow(board));

		// Switching tabs after the end shows the all-time list again and sends no further
		// requests.
		board.SendMessage("DayRankBtn");
		board.SendMessage("AllRankBtn");
		Assert.Equal(new[] { "A", "1000" }, Row(board, 1));
		Assert.Equal(3, ServerRequests().Length);
		Assert.DoesNotContain(Debug.history, l => l.StartsWith("Exception:"));
	}

	[Fact]
	public void WithoutNetworkNothingIsRequestedAndAGoneBoardHearsNothing()
	{
		// Offline, the board sends nothing and does not enter the ended state.
		Application.internetReachability = NetworkReachability.NotReachable;
		RechargeList board = Board();
		Assert.Empty(ServerRequests());
		Assert.False(board.IsNotActiveTime);
		Assert.False(board.EndActivebtn.gameObject.activeSelf);
		Assert.Equal(new[] { "null", "0" }, Row(board, 1));

		Object.Destroy(board.gameObject);
		// Destroy takes effect at the end of the frame, so one step is needed before the push.
		Engine.Step();
		Push("onGetTopTenAll", "A&1000");
		// Once the board is gone, the push produces no delivery log line.
		Assert.DoesNotContain(Debug.history, l => l.StartsWith("U3D事件传递数据成功"));
	}

	static AddUpPayItem Tier(int value)
	{
		GameObject prefab = Resources.NewPrefab("AddUpPay/AddUpPayPanel");
		// These are the icon and button children AddUpPayItem looks up under "Item".
		foreach (string path in new[] { "Btn_HaveReceiveIcon", "Btn_PayIcon", "Btn_ReceiveIcon", "IconsProps/CpLogoButton",
			"IconsProps/MedalsButton", "IconsProps/GrenadeButton", "IconsProps/BazookaButton", "IconsProps/AirStrikeButton" })
			Child(prefab, "Item/" + path);
		Add<SpriteText>(prefab, "Item/RealPrice");
		Add<SpriteText>(prefab, "Item/currentRealPrice");
		// The tier value is the top-up amount this item requires.
		Add<AddUpPayItem>(prefab, "Item/Btn_Get").addUpPayValue = value;
		return ((GameObject)Object.Instantiate(prefab)).GetComponentInChildren<AddUpPayItem>();
	}

	/// <summary>
	/// The parts are siblings of the Btn_Get object, found under its parent "Item".
	/// </summary>
	static Transform Part(AddUpPayItem item, string name) { return item.transform.parent.Find(name); }

	static TopBarLogic TopBar()
	{
		TopBarLogic bar = new GameObject("TopBar").AddComponent<TopBarLogic>();
		bar.realMoneyMenuPrefab = Resources.NewPrefab("RealMoneyMenuNew");
		return bar;
	}

	[Fact]
	public void APaidTierShowsItsRewardsAndIsClaimedOnce()
	{
		// A top-up of 36 meets the 30 tier.
		PlayerPrefs.SetInt("All_top_up", 36);
		AddUpPayItem item = Tier(30);
		Assert.Equal("30 元", Part(item, "RealPrice").GetComponent<SpriteText>().Text);
		// The current amount is capped at the tier: 36 against 30 shows 30, while 12 below it
		// shows 12.
		Assert.Equal("30 元", Part(item, "currentRealPrice").GetComponent<SpriteText>().Text);
		// The counts are, in order, command points, medals, grenades, bazookas and air strikes.
		// Their icons are shown at scale 0.68.
		string[] counts = { "50000", "50", "10", "10", "10" };
		for (int i = 0; i < 5; i++)
		{
			Assert.Equal(Vector3.one * 0.68f, item.Icon_Rewards[i].localScale);
			Assert.Equal(counts[i], Part(item, "IconsProps/IconTextCount" + i).GetComponent<SpriteText>().Text);
		}
		// A scale of 0.83 marks the visible button and zero the hidden one. Claiming swaps the
		// receive and claimed icons.
		Assert.Equal(Vector3.one * 0.83f, Part(item, "Btn_ReceiveIcon").localScale);
		Assert.Equal(Vector3.zero, Part(item, "Btn_HaveReceiveIcon").localScale);

		item.SendMessage("Click_Get");
		Assert.Equal(50000, CommandPoints.GetCommandPoints());
		Assert.Equal(50, DogTags.GetDogTags());
		Assert.Equal(10, PlayerInventory.getGrenadeAmount());
		Assert.Equal(10, PlayerInventory.getBazookaAmount());
		Assert.Equal(10, PlayerInventory.getAirStrikeAmount());
		// Claiming writes "addUpPay_30", and the tier reads as claimed from then on.
		Assert.True(PlayerPrefs.HasKey("addUpPay_30"));
		Assert.Equal("购买成功！您获得了大礼包\n50000 金币\n50 奖牌\n10 手榴弹\n10 火箭筒\n10 空中支援", GameObject.Find("Popup/Body").GetComponent<SpriteText>().Text);
		Assert.Equal(Vector3.one * 0.83f, Part(item, "Btn_HaveReceiveIcon").localScale);
		Assert.Equal(Vector3.zero, Part(item, "Btn_ReceiveIcon").localScale);
		SaveSystem.Load();
		Assert.Equal(50000, CommandPoints.GetCommandPoints());
	}

	[Fact]
	public void TooLittlePaidOpensTheShopAndHidesThePanel()
	{
		TopBar();
		// A top-up of 12 is short of 30, so Click_Get opens the real-money shop from the top bar
		// instead of granting.
		PlayerPrefs.SetInt("All_top_up", 12);
		AddUpPayItem item = Tier(30);
		Assert.Equal("12 元", Part(item, "currentRealPrice").GetComponent<SpriteText>().Text);
		item.SendMessage("Click_Get");
		Assert.NotNull(GameObject.Find("RealMoneyMenuNew(Clone)"));
		// The whole panel, found from the item's root, is deactivated.
		Assert.False(item.transform.root.gameObject.activeSelf);
		Assert.Equal(0, CommandPoints.GetCommandPoints());
		Assert.False(PlayerPrefs.HasKey("addUpPay_30"));
	}

	[Fact]
	public void ZeroRewardsAreHiddenAndAClaimedTierShowsClaimed()
	{
		// Any string stored under the key is enough for the tier to read as claimed.
		PlayerPrefs.SetString("addUpPay_6", "done");
		AddUpPayItem item = Tier(6);
		// This tier has no command points or medals, so those icons are scaled to zero and label 0
		// is not present.
		Assert.Equal(Vector3.zero, item.Icon_CpLogoButton.localScale);
		Assert.Equal(Vector3.zero, item.Icon_MedalsButton.localScale);
		Assert.Null(Part(item, "IconsProps/IconTextCount0"));
		Assert.Equal("5", Part(item, "IconsProps/IconTextCount2").GetComponent<SpriteText>().Text);
		Assert.Equal(Vector3.one * 0.83f, Part(item, "Btn_HaveReceiveIcon").localScale);
		Assert.Equal(Vector3.zero, Part(item, "Btn_ReceiveIcon").localScale);
	}
}
