// The squad screen (SquadLogic) with what its scene holds, pressed as EZ GUI presses it.
using System;
using UnityEngine;
using Xunit;

public class SquadTests : GameTest
{
	/// <summary>
	/// The 2D layer sits 400 units lower while hidden and at y 0 while shown, at z 220 in both
	/// cases.
	/// </summary>
	static readonly Vector3 Hidden2D = new Vector3(0f, -400f, 220f), Shown2D = new Vector3(0f, 0f, 220f);

	// what the squad scene holds for SquadLogic, switched on at once (Awake, then Start on the first frame)
	static SquadLogic Squad(int level)
	{
		// The level is set before the root is switched on, so Awake and Start already see it.
		MenuProperties.nextLevel = level;
		GameObject root = new GameObject("Squad");
		// The root stays inactive while its fields are filled, so SquadLogic's Awake runs only
		// once every reference below is assigned.
		root.SetActive(false);
		SquadLogic s = root.AddComponent<SquadLogic>();
		s.topBar = new GameObject("TopBar");
		s.topBar.AddComponent<TopBarLogic>();
		s.twoDeeElements = Child(root, "2D").transform;
		s.threeDeeElements = Child(root, "3D").transform;
		s.SpecialistButton = Add<UIButton>(root, "2D/Specialist");
		s.SpecialistButton.gameObject.AddComponent<NewBadge>();
		Child(root, "2D/Specialist/MuteIcon");
		s.camera3D = Add<Camera>(root, "3D/Camera");
		s.camera3D.orthographic = false;
		s.backBG = Child(root, "3D/BackBG").transform;
		// Texts joins these six in creation order, so it reads three amounts and then three
		// prices, for example "0 0 0 2 3 4".
		SpriteText[] texts = new SpriteText[6];
		for (int i = 0; i < 6; i++) texts[i] = Add<SpriteText>(root, "2D/Text" + i);
		s.ItemAmount_Grenade = texts[0]; s.ItemAmount_Bazooka = texts[1]; s.ItemAmount_Airstrike = texts[2];
		s.ItemPrice_Grenade = texts[3]; s.ItemPrice_Bazooka = texts[4]; s.ItemPrice_Airstrike = texts[5];
		s.specialBuyGelin = Child(root, "2D/Gelin"); s.specialBuyFlamer = Child(root, "2D/Flamer");
		s.specialBuyMachine = Child(root, "2D/Machine"); s.specialLegend = Child(root, "2D/Legend");
		Transform[] slots = new Transform[4];
		// Each slot is the parent of a BlobShadow renderer, and the four slots become
		// soldiersParent1 to soldiersParent4.
		for (int i = 0; i < 4; i++) slots[i] = Add<Renderer>(root, "3D/Slot" + i + "/BlobShadow").transform.parent;
		s.soldiersParent1 = slots[0]; s.soldiersParent2 = slots[1]; s.soldiersParent3 = slots[2]; s.soldiersParent4 = slots[3];
		GameObject soldier = Resources.NewPrefab("Squad/Soldier");
		soldier.AddComponent<Animation>();
		Add<Renderer>(soldier, "Cylinder002").sharedMaterials = new[] { new Material(), new Material() };
		s.levelStartSoldier = soldier.transform;
		GameObject rank = Resources.NewPrefab("Squad/Rank");
		rank.AddComponent<Renderer>();
		Add<SpriteText>(rank, "Name");
		s.rank = rank.transform;
		s.diffuseMaterials = Array.ConvertAll(new int[11], i => new Material());
		GameObject panel = Resources.NewPrefab("Squad/SpecialistSelection");
		panel.AddComponent<SpecialistsSelectionUpdater>();
		Add<SpecialistsLogic>(panel, "Logic");
		s.specialistSelectionPrefab = panel.transform;
		s.upgradeSelectionPrefab = Resources.NewPrefab("Squad/UpgradeSelection").AddComponent<UpgradesSelectionUpdater>().transform;
		panel = Resources.NewPrefab("Squad/UniformSelection");
		panel.AddComponent<UniformsRootScript>();
		Add<UniformsScript>(panel, "Logic");
		s.uniformSelectionPrefab = panel.transform;
		root.SetActive(true);
		Engine.Step();
		return s;
	}

	static string Name(Transform slot)
	{
		// Name reads the SpriteText of the rank instantiated under a slot, which Unity names with
		// a "(Clone)" suffix.
		return slot.Find("Rank(Clone)").GetComponentInChildren<SpriteText>().Text;
	}

	static string Texts(SquadLogic s)
	{
		return string.Join(" ", Array.ConvertAll(s.GetComponentsInChildren<SpriteText>(), t => t.Text));
	}

	// name, id, face and xp of each soldier of the squad
	static string Members()
	{
		// Each entry is name and id run together, then face and xp, for example "Smith1/1/100".
		return string.Join(" ", Array.ConvertAll(SoldierStorage.activeSoldiers, d => d.name + d.id + "/" + d.faceId + "/" + d.xp));
	}

	[Fact]
	public void SquadScreenShowsAmmoBuysOpensAPanelFillsTheSquadAndGoesToTheGame()
	{
		DogTags.AddDogTags(5);
		SquadLogic s = Squad(3);
		Assert.Equal(Hidden2D, s.twoDeeElements.position);
		// Before anything is bought, the three ammo amounts read 0 and the prices read 2, 3 and 4.
		Assert.Equal("0 0 0 2 3 4", Texts(s));
		s.ReInitSquadMenuData();
		Assert.Equal("Smith Johnson Miller", Name(s.soldiersParent1) + " " + Name(s.soldiersParent2) + " " + Name(s.soldiersParent3));
		s.Show3Dand2DObjects();
		Engine.Run(1f);
		Assert.Equal(Shown2D, s.twoDeeElements.position);

		s.gameObject.SendMessage("BuyGrenade");
		Assert.Equal("1", s.ItemAmount_Grenade.Text);
		// The grenade costs 2 of the 5 dog tags, matching its shown price.
		Assert.Equal(3, DogTags.GetDogTags());

		s.gameObject.SendMessage("ArmorButton");
		Engine.Run(1f);
		Assert.NotNull(GameObject.Find("SpecialistSelection(Clone)"));
		Assert.Equal(Hidden2D, s.twoDeeElements.position);
		// BackButton returns false while a selection panel is open, and the panel is gone 1.5
		// seconds later with the 2D layer back.
		Assert.False(s.BackButton());
		Engine.Run(1.5f);
		Assert.Null(GameObject.Find("SpecialistSelection(Clone)"));
		Assert.Equal(Shown2D, s.twoDeeElements.position);

		s.gameObject.SendMessage("ForwardButton");
		Assert.Equal(TopBarLogic.TopBarState.Loading, s.topBar.GetComponent<TopBarLogic>().GetState());
		// The whole run must log no exception or error.
		Assert.DoesNotContain(Debug.history, l => l.StartsWith("Exception") || l.StartsWith("Error"));
	}

	[Fact]
	public void OffersFollowTheirFlagsAndANewSpecialistIsNoted()
	{
		MenuProperties.isBuySpecialFlamer = 0;
		MenuProperties.isItemNew[(int)ItemBase.ItemName.Grenade] = true;
		SquadLogic s = Squad(3);
		// With only the flamer flag cleared, the Gelin and legend offers show and the machine
		// offer does not.
		Assert.True(s.specialBuyGelin.activeSelf);
		Assert.False(s.specialBuyFlamer.activeSelf);
		Assert.False(s.specialBuyMachine.activeSelf);
		Assert.True(s.specialLegend.activeSelf);
		// A new grenade alone does not set newSpecialist.
		Assert.False(s.newSpecialist);
		MenuProperties.isBuySpecialLegend = 0;
		// SetGiftState reapplies the offer flags on the open screen without rebuilding it.
		s.SetGiftState();
		Assert.False(s.specialLegend.activeSelf);
		MenuProperties.isItemNew[(int)ItemBase.ItemName.MedicSoldier] = true;
		// A screen built after MedicSoldier is marked new sets newSpecialist.
		Assert.True(Squad(3).newSpecialist);
	}

	[Fact]
	public void AmmoCostsItsMedalsAndTooFewBuysMedalsFirst()
	{
		DogTags.AddDogTags(9);
		SquadLogic s = Squad(3);
		foreach (string buy in new[] { "BuyGrenade", "BuyBazooka", "BuyAirstrike" }) s.gameObject.SendMessage(buy);
		// One of each costs 2 + 3 + 4 = 9, which spends all nine dog tags, and the amounts and
		// saved prefs reflect it.
		Assert.Equal("1 1 1 2 3 4", Texts(s));
		Assert.Equal(0, PlayerPrefs.GetInt("DogTags"));
		Assert.Equal(1, PlayerPrefs.GetInt("Item_AirStrike"));
		PlayerInventory.AddAmount(ItemBase.ItemName.Grenade, 4);
		// The grenade amount shows 5 only after a frame, not on the AddAmount call itself.
		Engine.Step();
		Assert.Equal("5", s.ItemAmount_Grenade.Text);

		s.gameObject.SendMessage("BuyBazooka");
		Engine.Run(1.5f);
		// With no medals left, buying a bazooka calls the pay SDK instead, and the amount stays 1
		// until a billing answer is set.
		Assert.Contains(AndroidJavaObject.calls, c => c.StartsWith("showPaySDK(MMSDK,paycode,,600,"));
		Assert.Equal("1", s.ItemAmount_Bazooka.Text);
		AndroidJavaObject.SetBillingAnswer("0");
		s.gameObject.SendMessage("BuyBazooka");
		Engine.Run(1.5f);
		Assert.Equal("2", s.ItemAmount_Bazooka.Text);
		// 57 medals remaining after the bazooka's price of 3 means the purchase added 60.
		Assert.Equal(57, DogTags.GetDogTags());
	}

	[Fact]
	public void EachSelectionOpensIgnoresAQuickSecondPressAndClosesFromItsOwnButton()
	{
		SquadLogic s = Squad(3);
		s.Show3Dand2DObjects();
		foreach (string name in new[] { "Specialist", "Upgrade", "Uniform" })
		{
			string button = name == "Specialist" ? "ArmorButton" : name == "Upgrade" ? "GunButton" : "UniformButton";
			s.gameObject.SendMessage(button);
			// The second press comes 0.3 seconds after the first, and only one panel must result.
			Engine.Run(0.3f);
			s.gameObject.SendMessage(button);
			Engine.Run(1f);
			GameObject panel = GameObject.Find(name + "Selection(Clone)");
			Assert.Equal(-21.4f, panel.transform.position.y, 3);
			Assert.Equal(Hidden2D, s.twoDeeElements.position);
			panel.SendMessage("CloseButton");
			Engine.Run(1.5f);
			// Unity's overloaded == reports a destroyed object as null, which Assert.Null on the
			// reference would not detect.
			Assert.True(panel == null);
			Assert.Equal(Shown2D, s.twoDeeElements.position);
		}
		s.gameObject.SendMessage("ItemButton");
		Engine.Run(1f);
		Assert.Equal(Hidden2D, s.twoDeeElements.position);
		// ItemButton also hides the 2D layer, and Back returns it; with nothing open, BackButton
		// returns true.
		Assert.False(s.BackButton());
		Engine.Run(1.5f);
		Assert.Equal(Shown2D, s.twoDeeElements.position);
		Assert.True(s.BackButton());
		LevelEnd.gotoEquip = 1;
		// A gotoEquip of 1 opens the upgrade panel on the next frame and is reset to -1.
		Engine.Step();
		Assert.NotNull(GameObject.Find("UpgradeSelection(Clone)"));
		Assert.Equal(-1, LevelEnd.gotoEquip);
	}

	[Fact]
	public void ForwardOffersASpecialistOnARepeatFromLevelThreeAndGivesVipsTheirAmmo()
	{
		PlayerPrefs.SetString("LevelPlayCount", "0,0,5,1");
		// Load reads the LevelPlayCount string set above into the play counts.
		SaveSystem.Load();
		Resources.NewPrefab("Specialist/SpecialistBuy");
		SquadLogic s = Squad(3);
		TopBarLogic bar = s.topBar.GetComponent<TopBarLogic>();
		int offers = AndroidToU3DUIMsgCtrl.buySpeical;
		// At level 3 with these counts, Forward opens the SpecialistBuy offer and raises
		// buySpeical by one instead of loading.
		s.ForwardButton();
		Assert.Equal(offers + 1, AndroidToU3DUIMsgCtrl.buySpeical);
		Assert.NotNull(GameObject.Find("SpecialistBuy(Clone)"));
		Assert.Equal(TopBarLogic.TopBarState.MainScreen, bar.GetState());

		MenuProperties.nextLevel = 2;
		s.ForwardButton();
		Assert.Equal(TopBarLogic.TopBarState.Loading, bar.GetState());
		// Without VIP, going to level 2 gives no temporary grenades.
		Assert.Equal(0, PlayerInventory.GetAmount(ItemBase.ItemName.Grenade_Temp));

		MenuProperties.nextLevel = 5;
		MenuProperties.VipEndDate = DateTime.Now.AddDays(3).Ticks;
		// The bar is set to SquadScreen before VIP Forward, and each temporary item then holds 2.
		bar.SetState(TopBarLogic.TopBarState.SquadScreen);
		s.ForwardButton();
		Assert.Equal(TopBarLogic.TopBarState.Loading, bar.GetState());
		foreach (ItemBase.ItemName temp in new[] { ItemBase.ItemName.Grenade_Temp, ItemBase.ItemName.Bazooka_Temp, ItemBase.ItemName.AirStrike_Temp })
			Assert.Equal(2, PlayerInventory.GetAmount(temp));
	}

	[Fact]
	public void TheSquadTakesTheLivingFirstThenNamedRecruitsAndIsSavedOnLeaving()
	{
		PlayerPurchasedStuff.AddItem(PlayerPurchasedStuff.ItemType.xp2);
		SquadLogic s = Squad(3);
		s.UpdateSoldierData(false);
		Assert.Equal("Smith1/1/100 Johnson2/2/100 Miller3/3/100", Members());
		SoldierStorage.activeSoldiers[1].isDead = true;
		// With the second soldier dead, leaving empties activeSoldiers, yet the saved squad
		// reloads with two living.
		s.ResetToHiddenState(false);
		Assert.Empty(SoldierStorage.activeSoldiers);
		SaveSystem.LoadSoldiers();
		Assert.Equal(2, SoldierStorage.GetLivingSoldierCount());

		MenuProperties.nextLevel = 4;
		s.UpdateSoldierData(false);
		// Level 4 takes only Smith, while level 5 skips dead Johnson and adds a new recruit Brown
		// with id 4.
		Assert.Equal("Smith1/1/100", Members());
		s.ResetToHiddenState(false);
		MenuProperties.nextLevel = 5;
		s.UpdateSoldierData(false);
		Assert.Equal("Smith1/1/100 Miller3/3/100 Brown4/4/100", Members());
	}

	[Fact]
	public void ABoughtSpecialistIsEquippedAndShownWithTheSquadAndCanBeTakenOff()
	{
		SquadLogic s = Squad(3);
		// The soldier prefab serves as the medic model here.
		s.medic = s.levelStartSoldier;
		s.UpdateSoldierData(false);
		s.GetSpecialist(PlayerPurchasedStuff.ItemType.medic);
		// Without a purchase, GetSpecialist gives no medic.
		Assert.Equal(0, PlayerPurchasedStuff.GetItemCount(PlayerPurchasedStuff.ItemType.medic));
		SpecialData.GetInstance().BuySpecialDays(PlayerPurchasedStuff.ItemType.medic, 1);
		Assert.Equal(1, PlayerPurchasedStuff.GetItemCount(PlayerPurchasedStuff.ItemType.medic));
		// After a one-day purchase the medic is counted, and the fourth slot holds a soldier
		// clone.
		Assert.NotNull(s.soldiersParent4.Find("Soldier(Clone)"));
		s.UndateSpecial();
		Engine.Step();
		// UndateSpecial and one frame remove both the medic and its clone.
		Assert.Equal(0, PlayerPurchasedStuff.GetItemCount(PlayerPurchasedStuff.ItemType.medic));
		Assert.Null(s.soldiersParent4.Find("Soldier(Clone)"));
	}
}
