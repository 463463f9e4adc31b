// Specialist rental and specialist offers.
using System;
using UnityEngine;
using Xunit;
using T = PlayerPurchasedStuff.ItemType;

public class SpecialistTests : GameTest
{
	/// <summary>
	/// The root of the specialist screen built by Screen. Text and Send look paths up under it.
	/// </summary>
	GameObject screen;
	/// <summary>
	/// The SpecialistsLogic on the screen root. Tests call SelectItem on it to change the chosen
	/// specialist.
	/// </summary>
	SpecialistsLogic logic;

	static SpecialistBuy.SpecialistData Sp(T t) { return SpecialData.GetInstance().spDic[t]; }
	string Text(string path) { return screen.transform.Find(path).GetComponent<SpriteText>().Text; }
	/// <summary>
	/// The step lets effects that run in the next frame, such as UI refreshes and saves, happen
	/// before the asserts.
	/// </summary>
	void Send(string method) { screen.transform.Find("SpecialistBuy").gameObject.SendMessage(method); Engine.Step(); }

	// The specialist screen as its prefab holds it: SpecialistBuy finds its texts and buttons from the root.
	SpecialistItemButton Screen(T item)
	{
		// These are the labels and buttons SpecialistBuy looks up from the root. Only the chosen
		// item gets a Lock child.
		screen = new GameObject("SpecialistSelection");
		foreach (string p in new[] { "OneDay/price", "SevenDay/price", "ThirtyDay/price", "ForeverDay/price", "BuySection/RightSide/ishave", "BuySection/RightSide/time", "BuySection/RightSide/alwayhave" })
			Add<SpriteText>(screen, p);
		Child(screen, "BuySection/RightSide/Equip");
		Child(screen, "BuySection/RightSide/Uninstall");
		Child(screen, "Items/" + item + "/Lock");
		logic = screen.AddComponent<SpecialistsLogic>();
		// SpecialistBuy is given the logic it reads the chosen specialist from.
		Add<SpecialistBuy>(screen, "SpecialistBuy").sp = logic;
		SpecialistItemButton button = Add<SpecialistItemButton>(screen, "Items/" + item + "/Button");
		button.itemId = item;
		button.logic = logic;
		// One step runs the components' start-up code before the test clicks anything.
		Engine.Step();
		return button;
	}

	[Fact]
	public void RentingTheSelectedSpecialistForSevenDaysWithMedals()
	{
		DogTags.AddDogTags(100);
		SpecialistItemButton button = Screen(T.medic);
		// Before renting, the medic's lock is shown at full scale.
		Assert.Equal(Vector3.one, button.transform.parent.Find("Lock").localScale);
		button.gameObject.SendMessage("Click");
		Engine.Step();
		// The labels show the one-day, seven-day, thirty-day and forever prices for the medic.
		Assert.Equal(new[] { "30", "15", "130", "60" }, new[] { Text("OneDay/price"), Text("SevenDay/price"), Text("ThirtyDay/price"), Text("ForeverDay/price") });

		Send("SevenDayBuy");
		// The seven-day rental costs 15: 100 - 15 = 85. The medic is both rented and equipped.
		Assert.Equal(85, DogTags.GetDogTags());
		Assert.True(Sp(T.medic).isBuy && Sp(T.medic).isUse);
		Assert.Equal(DateTime.Today.AddDays(7), Sp(T.medic).abortTime);
		Assert.Equal(1, PlayerPurchasedStuff.GetItemCount(T.medic));
		// Seven days left show in white. The next test shows one day left in red.
		Assert.Equal("当前剩余租期7天", Text("BuySection/RightSide/time"));
		Assert.Equal(new Color(255, 255, 255), screen.transform.Find("BuySection/RightSide/time").GetComponent<SpriteText>().color);
		Assert.Equal(Vector3.zero, button.transform.parent.Find("Lock").localScale);
		Assert.True(screen.transform.Find("BuySection/RightSide/Uninstall").gameObject.activeSelf);

		// The saved copy read back through LocalDataManager must match the live data.
		SpecialistBuy.SpecialistData saved = LocalDataManager.readData<SpecialData>().spDic[T.medic];
		Assert.True(saved.isBuy && saved.isUse);
		Assert.Equal(Sp(T.medic).abortTime, saved.abortTime);
		Assert.DoesNotContain(Debug.history, l => l.StartsWith("Exception:"));
	}

	[Fact]
	public void EachPeriodTakesItsPriceAndTooFewMedalsStartTheRebuy()
	{
		DogTags.AddDogTags(85);
		Screen(T.grenadier);
		Send("OneDayBuy");
		// The grenadier's one-day rental costs 20: 85 - 20 = 65.
		Assert.Equal(65, DogTags.GetDogTags());
		Assert.Equal(DateTime.Today.AddDays(1), Sp(T.grenadier).abortTime);
		Assert.Equal("当前剩余租期1天", Text("BuySection/RightSide/time"));
		Assert.Equal(new Color(255, 0, 0), screen.transform.Find("BuySection/RightSide/time").GetComponent<SpriteText>().color);

		logic.SelectItem(T.airborne, false);
		Send("ForeverDayBuy");
		// Airborne forever costs 50: 65 - 50 = 15. Equipping it unequips the grenadier.
		Assert.Equal(15, DogTags.GetDogTags());
		Assert.True(Sp(T.airborne).isForver && Sp(T.airborne).isUse && !Sp(T.grenadier).isUse);
		Assert.Equal("", Text("BuySection/RightSide/time"));
		// A permanent specialist hides the period buttons and shows the owned marker, with no time
		// left text.
		Assert.False(screen.transform.Find("OneDay").gameObject.activeSelf || screen.transform.Find("ForeverDay").gameObject.activeSelf);
		Assert.True(screen.transform.Find("BuySection/RightSide/alwayhave").gameObject.activeSelf);

		logic.SelectItem(T.deltaForce, false);
		Send("ThirtyDayBuy");
		// With 15 medals the thirty-day rental starts a medal purchase. Unpaid, it grants nothing.
		Assert.Contains(AndroidJavaObject.calls, c => c.StartsWith("showPaySDK("));
		Engine.Run(1.5f);
		Assert.False(Sp(T.deltaForce).isBuy || IAPagent.IsPurchaseHappening());
		Assert.Equal(15, DogTags.GetDogTags());

		AndroidJavaObject.SetBillingAnswer("0");
		Send("ThirtyDayBuy");
		Engine.Run(1.5f);
		// Paid, the medal pack adds 350, and the pending rental spends them: 15 + 350 - 350 = 15.
		Assert.Equal(15 + 350 - 350, DogTags.GetDogTags());
		Assert.Equal(DateTime.Today.AddDays(30), Sp(T.deltaForce).abortTime);
	}

	[Fact]
	public void OnlyARentedSpecialistIsEquipped()
	{
		Screen(T.medic);
		// Both are rented directly through SpecialData, bypassing the screen.
		SpecialData.GetInstance().BuySpecialDays(T.grenadier, 7);
		SpecialData.GetInstance().BuySpecialDays(T.medic, 7);
		logic.SelectItem(T.grenadier, false);
		Send("employSpecialSoldier");
		// Equipping the grenadier takes the medic off: only one specialist is in use.
		Assert.True(Sp(T.grenadier).isUse);
		Assert.False(Sp(T.medic).isUse);
		Assert.Equal(1, PlayerPurchasedStuff.GetItemCount(T.grenadier));
		Assert.True(LocalDataManager.readData<SpecialData>().spDic[T.grenadier].isUse);

		logic.SelectItem(T.flamer, false);
		// The flamer is not rented, so employing it is ignored and the grenadier stays in use.
		Send("employSpecialSoldier");
		Assert.True(Sp(T.grenadier).isUse && !Sp(T.flamer).isUse);
		Assert.Equal(1, PlayerPurchasedStuff.GetItemCount(T.grenadier));

		// This unequips the current specialist and clears its purchased-item count.
		Send("UpdateSpecialSoldier");
		Assert.False(Sp(T.grenadier).isUse);
		Assert.Equal(0, PlayerPurchasedStuff.GetItemCount(T.grenadier));
	}

	[Fact]
	public void BootTakesBackExpiredRentalsAndServerPricesReplaceTheDefaults()
	{
		SpecialData.GetInstance().BuySpecialForever(T.machineGunner);
		// The machine gunner is owned forever while its bought flag is cleared.
		SpecialData.GetInstance().isMachineBuy = false;
		Sp(T.airborne).isBuy = Sp(T.airborne).isUse = true;
		// The airborne rental, still marked in use, expired two days ago.
		Sp(T.airborne).abortTime = DateTime.Today.AddDays(-2);
		SpecialistBuy.Save();
		PlayerPurchasedStuff.AddItem(T.airborne);
		SaveSystem.Save();
		// Clearing the instance makes the next GetInstance load from the save.
		SpecialData.instance = null;
		// Adding the message controller triggers the start-up check. It takes back the expired
		// airborne rental and sets the machine gunner's bought flag again from its permanent
		// ownership.
		new GameObject("AndroidToU3DMsg").AddComponent<AndroidToU3DUIMsgCtrl>();
		Assert.False(Sp(T.airborne).isBuy || Sp(T.airborne).isUse);
		Assert.Equal(0, PlayerPurchasedStuff.GetItemCount(T.airborne));
		Assert.True(Sp(T.machineGunner).isBuy && SpecialData.GetInstance().isMachineBuy);

		GameObject msg = GameObject.Find("AndroidToU3DMsg");
		msg.SendMessage("SetSpecialCharge", "1#1#2#3#4|2#5#6#7#8|3#9#10#11#12|4#13#14#15#16|5#17#18#19#20|6#21#22#23#24|7#25#26#27#28");
		int price = 1;
		// Entry n's four prices are 4n - 3 to 4n, so the prices step by 4 from specialist to
		// specialist.
		for (T t = T.grenadier; t <= T.gatlingGunner; t++, price += 4)
			Assert.Equal(new[] { price, price + 1, price + 2, price + 3 }, new[] { Sp(t).oneDayPrice, Sp(t).sevenDayPrice, Sp(t).thirtyDayPrice, Sp(t).foreverDayPrice });
		// The pushed prices are saved as well as applied: the gatling gunner's seven-day price is
		// 26.
		Assert.Equal(26, LocalDataManager.readData<SpecialData>().spDic[T.gatlingGunner].sevenDayPrice);
		msg.SendMessage("SetSpecialCharge", (string)null);
		// A null push resets the prices, giving the medic 10, 15, 50 and 60. Ownership is
		// untouched.
		Assert.Equal(new[] { 10, 15, 50, 60 }, new[] { Sp(T.medic).oneDayPrice, Sp(T.medic).sevenDayPrice, Sp(T.medic).thirtyDayPrice, Sp(T.medic).foreverDayPrice });
		Assert.True(Sp(T.machineGunner).isForver);
	}
}

public class SpecialistOfferTests : GameTest
{
	static SpecialistBuy.SpecialistData Sp(T t) { return SpecialData.GetInstance().spDic[t]; }

	// The offer prefab SquadLogic.ShowSpecial instantiates ("Specialist/SpecialistBuy").
	static SpecialBuy Offer(int parity)
	{
		// Even and odd values select which offer is shown. The test at 887 shows trial history and
		// ownership can override this.
		AndroidToU3DUIMsgCtrl.buySpeical = parity;
		GameObject prefab = Resources.NewPrefab("Specialist/SpecialistBuy");
		foreach (string c in new[] { "flamerBG", "machineBG", "flamer", "machine" })
			new GameObject(c).transform.parent = prefab.transform;
		SpecialBuy offer = prefab.AddComponent<SpecialBuy>();
		offer.flamer = prefab.transform.Find("flamer").gameObject;
		offer.machine = prefab.transform.Find("machine").gameObject;
		// The offer under test is a fresh instance loaded from Resources, not the prefab itself.
		return ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Specialist/SpecialistBuy"))).GetComponent<SpecialBuy>();
	}

	static bool Shows(SpecialBuy offer, string c) { return offer.transform.Find(c).gameObject.activeSelf; }

	[Fact]
	public void BuyingTheFlamerOfferWithMedals()
	{
		DogTags.AddDogTags(70);
		SpecialBuy offer = Offer(0);
		Assert.True(Shows(offer, "flamerBG") && Shows(offer, "flamer"));
		Assert.False(Shows(offer, "machineBG") || Shows(offer, "machine"));
		offer.SendMessage("BuySpecial");
		Engine.Step();
		// The flamer offer costs 60 medals: 70 - 60 = 10. It also equips uniform 06 and adds 5 of
		// each ammo.
		Assert.Equal(10, DogTags.GetDogTags());
		Assert.True(Sp(T.flamer).isForver && Sp(T.flamer).isUse && SpecialData.GetInstance().isFlamerBuy);
		Assert.True(ShopInventory.IsItemBought(ItemBase.ItemName.Uniform06));
		Assert.Equal((int)Uniforms.UniformTypes.UNIFORM06, PlayerPrefs.GetInt("Uniform"));
		foreach (ItemBase.ItemName ammo in new[] { ItemBase.ItemName.Grenade, ItemBase.ItemName.Bazooka, ItemBase.ItemName.AirStrike })
			Assert.Equal(5, PlayerInventory.GetAmount(ammo));
		Assert.Equal(0, MenuProperties.isBuySpecialFlamer);
		Assert.Equal(10, PlayerPrefs.GetInt("DogTags"));
		Assert.True(LocalDataManager.readData<SpecialData>().spDic[T.flamer].isForver);
		// After the purchase the offer removes itself.
		Assert.True(offer == null);
	}

	[Fact]
	public void TheOfferShownFollowsTrialParityAndOwnershipAndTooFewMedalsStartTheRebuy()
	{
		MenuProperties.TrialType = 1;
		SpecialBuy offer = Offer(0);
		// After a trial of type 1, the machine gunner is offered even with parity 0, and the trial
		// type is reset to 0.
		Assert.True(Shows(offer, "machineBG") && !Shows(offer, "flamerBG"));
		Assert.Equal(0, MenuProperties.TrialType);
		Assert.True(Shows(Offer(1), "machine"));

		SpecialData.GetInstance().BuySpecialForever(T.flamer);
		offer = Offer(0);
		// Once the flamer is owned, parity 0 offers the machine gunner instead.
		Assert.True(Shows(offer, "machine") && !Shows(offer, "flamer"));
		MenuProperties.TrialType = 2;
		SpecialBuy owned = Offer(1);
		Engine.Step();
		// With trial type 2 and the flamer already owned, this offer destroys itself one frame
		// later.
		Assert.True(owned == null);

		DogTags.AddDogTags(59);
		AndroidJavaObject.SetBillingAnswer("0");
		// This is the machine gunner offer from the flamer-owned case above.
		offer.SendMessage("BuySpecial");
		Engine.Step();
		Assert.Contains(AndroidJavaObject.calls, c => c.StartsWith("showPaySDK("));
		Assert.False(Sp(T.machineGunner).isBuy);
		Engine.Run(1.5f);
		// With 59 medals the offer buys the 60-medal pack, then spends it: 59 + 60 - 60 = 59.
		Assert.Equal(59 + 60 - 60, DogTags.GetDogTags());
		Assert.True(Sp(T.machineGunner).isForver && ShopInventory.IsItemBought(ItemBase.ItemName.Uniform13));
		Assert.True(offer == null);
	}

	[Fact]
	public void ExitGoesToTheGameFromTheSquadScreenElseRemovesTheOffer()
	{
		SpecialBuy offer = Offer(0);
		offer.SendMessage("Exit");
		Engine.Step();
		Assert.True(offer == null);

		GameObject squad = new GameObject("SquadScreen");
		// The object is kept inactive while the fields are set, because Unity defers Awake and
		// OnEnable on an inactive object until it is activated.
		squad.SetActive(false);
		SquadLogic logic = squad.AddComponent<SquadLogic>();
		logic.specialBuyGelin = logic.specialBuyFlamer = logic.specialBuyMachine = logic.specialLegend = new GameObject("Gift");
		logic.topBar = new GameObject("TopBar");
		TopBarLogic top = logic.topBar.AddComponent<TopBarLogic>();
		logic.twoDeeElements = new GameObject("2D").transform;
		logic.SpecialistButton = new GameObject("SpecialistButton").AddComponent<UIButton>();
		squad.SetActive(true);
		offer = Offer(0);
		Engine.Step();
		offer.SendMessage("Exit");
		// With the squad screen active, Exit moves the top bar to its loading state, which leads
		// into the game.
		Assert.Equal(TopBarLogic.TopBarState.Loading, top.GetState());
		Assert.DoesNotContain(Debug.history, l => l.StartsWith("Exception:"));
	}
}

public class SpecialistTrialTests : GameTest
{
	/// <summary>
	/// The LevelEndCheck from the latest Trial call. The tests read its failed-level screen.
	/// </summary>
	LevelEndCheck check;

	// The failed level: a "LevelEnd"-tagged LevelEndCheck, a "Soldier"-tagged soldier, the trial popup.
	SpecialTrial Trial(int parity)
	{
		AndroidToU3DUIMsgCtrl.buySpeical = parity;
		GameObject end = new GameObject("LevelEnd");
		// The tags mark the objects that the level-end and spawn code find by tag.
		end.tag = "LevelEnd";
		check = end.AddComponent<LevelEndCheck>();
		check.levelFailedScreen = new GameObject("Failed");
		GameObject soldier = new GameObject("Soldier");
		soldier.tag = "Soldier";
		soldier.transform.position = new Vector3(3f, 0f, 4f);
		// These are the two specialist prefabs the trial can spawn.
		Resources.NewPrefab("SoldierPrefabs/Specialist_Flamethrower");
		Resources.NewPrefab("SoldierPrefabs/Specialist_MachineGunner");
		// The level is failed before the trial popup is made, so choosing or closing it acts on a
		// failed level.
		check.doGameFail();
		GameObject trial = new GameObject("SpecialTrial");
		Child(trial, "flamerBG");
		Child(trial, "machineBG");
		return trial.AddComponent<SpecialTrial>();
	}

	[Fact]
	public void TryingTheOfferedSpecialistContinuesTheLevelWithIt()
	{
		SpecialTrial trial = Trial(1);
		// Parity 1 offers the machine gunner.
		Assert.True(trial.transform.Find("machineBG").gameObject.activeSelf);
		Assert.False(trial.transform.Find("flamerBG").gameObject.activeSelf);
		trial.SendMessage("TrialSpecial");
		Engine.Step();
		GameObject spawned = GameObject.Find("machine_gunner");
		Assert.NotNull(spawned);
		Assert.Equal("Soldier", spawned.tag);
		// The spawned specialist takes the tagged soldier's place and tag. The level resumes with
		// the failed screen hidden.
		Assert.Equal(new Vector3(3f, 0f, 4f), spawned.transform.position);
		Assert.Equal(1, MenuProperties.TrialType);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(check.levelFailedScreen.activeSelf);
		Assert.True(trial == null);
	}

	[Fact]
	public void TrialChoiceAndClosingFailsTheLevel()
	{
		// Once the machine gunner has been tried, parity 1 offers the flamer instead.
		SpecialData.GetInstance().isMachineTrial = true;
		SpecialTrial trial = Trial(1);
		Assert.True(trial.transform.Find("flamerBG").gameObject.activeSelf);
		trial.SendMessage("TrialSpecial");
		Engine.Step();
		Assert.NotNull(GameObject.Find("flamer"));
		// Trial type 2 records a flamer trial, as 1 records a machine-gunner trial.
		Assert.Equal(2, MenuProperties.TrialType);

		SpecialData.GetInstance().isMachineTrial = false;
		SpecialData.GetInstance().isFlamerTrial = true;
		// With the flamer tried, parity 0 offers the machine gunner.
		trial = Trial(0);
		Assert.True(trial.transform.Find("machineBG").gameObject.activeSelf);
		trial.SendMessage("Close");
		Engine.Step();
		// Closing leaves the level failed: the failed screen shows and the game stays paused.
		Assert.True(check.levelFailedScreen.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(trial == null);
	}
}
