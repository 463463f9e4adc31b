/*
 * Drives the in-game buttons component against a level assembled by hand. Level wires every field
 * the component reads, either directly or, for the per-ammo fields, by reflection; the first
 * Engine.Step then runs its Start. Tests send the button messages by name to the root object and
 * read back panel activity, SpriteText texts, control states, pause state, shop prices and the dog
 * tag count. The map and zombie pause menus stay shut until ChangeStateTo has moved the state to
 * ButtonsOnly.
 */
using UnityEngine;
using Xunit;

public class InGameButtonsTests : GameTest
{
	/// <summary>
	/// Set by Level and used by every test: the component under test, the object it sits on (its
	/// children hold the buttons and menus), the soldier the camera follows, and the camera every
	/// button renders through.
	/// </summary>
	InGameButtonsNew b;
	GameObject root, soldier;
	Camera gui;

	// The level's in-game buttons prefab (built before its Start) with the camera, soldier, "Features" and "LevelEnd".
	void Level(bool zombie = false)
	{
		// Set first, together with the root name below, so the zombie and normal variants differ
		// in both the static flag and the clone name.
		MenuProperties.nextMissionIsZombie = zombie;
		GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
		cam.AddComponent<Camera>().orthographic = false;
		soldier = new GameObject("Soldier") { tag = "Soldier" };
		soldier.AddComponent<CharacterBase>();
		cam.AddComponent<CameraFollowTarget>().target = soldier.transform;
		GameObject features = new GameObject("Features") { tag = "Features" };
		features.AddComponent<SoldierShoot>(); features.AddComponent<SoldierMove>(); features.AddComponent<Paratroopers>();
		new GameObject("LevelEnd") { tag = "LevelEnd" }.AddComponent<LevelEndCheck>();
		gui = new GameObject("GuiCamera").AddComponent<Camera>();
		root = new GameObject(zombie ? "ZombieGameButtonsNew(Clone)" : "InGameButtonsNew(Clone)") { tag = "InGameButtons" };
		b = root.AddComponent<InGameButtonsNew>();
		// Each ammo kind gets the same child layout, and its fields are found by name. For
		// "grenade" the loop fills grenadeButton, grenadeAmmoAmount, grenadeAmmoAmountTemp,
		// grenadeAmmoSquare and grenadeAmmoPrice. Hint and WarningFlicker start inactive so the
		// hint test can see them switched on.
		foreach (string ammo in new[] { "grenade", "bazooka", "airstrike" })
		{
			Transform btn = Btn(ammo);
			Add<SpriteText>(btn.gameObject, "TextPlus");
			Child(btn.gameObject, "Hint").SetActive(false);
			Child(btn.gameObject, "WarningFlicker").SetActive(false);
			Set(ammo + "Button", btn);
			Set(ammo + "AmmoAmount", Add<SpriteText>(btn.gameObject, "Amount").transform);
			Set(ammo + "AmmoAmountTemp", Add<SpriteText>(btn.gameObject, "Temp").transform);
			Set(ammo + "AmmoSquare", Add<Renderer>(btn.gameObject, "Square").transform);
			// These children exist so the SDK test can see them hidden; without them Shown would
			// find no child for those paths and throw.
			Child(btn.gameObject, "Price/Medalicon"); Child(btn.gameObject, "Price/ItemPrice");
			Set(ammo + "AmmoPrice", Add<SpriteText>(btn.gameObject, "Price/Text").transform);
		}
		b.hqButton = Btn("Hq"); b.mapButton = Btn("Map"); b.zombiePauseButton = Btn("ZombiePause");
		b.MedikitButton = Btn("Medikit"); b.SpeedBoostButton = Btn("SpeedBoost");
		b.ParatrooperButton = Btn("QuickBuyButton/ParatrooperButton"); b.ParatrooperButton_Zombie = Btn("ParatrooperZombie");
		// Price texts that the component fills in; the paratrooper tests read the one under
		// QuickBuyButton/ParatrooperButton.
		foreach (string path in new[] { "Medikit", "SpeedBoost", "QuickBuyButton/ParatrooperButton" }) Add<SpriteText>(root, path + "/Price");
		b.ParatrooperNumber = Add<SpriteText>(root, "QuickBuyButton/ParatrooperButton/ParatrooperNumber");
		b.commandPointsArea = Child(root, "CpArea").transform;
		b.pauseMenu = Add<InGameMenuNew>(root, "PauseMenu").transform;
		b.mapMenu = Add<InGameMapMenu>(root, "MapMenu").transform;
		Add<ZombiePauseMenuNew>(root, "ZombiPauseMenu");
		// Every menu gets a Panel child, and the tests judge a menu open or shut by that panel's
		// own active flag.
		foreach (string menu in new[] { "PauseMenu", "MapMenu", "ZombiPauseMenu" }) Child(root, menu + "/Panel");
		b.markersParent = Child(root, "Markers").transform;
		b.timerClock = Child(root, "Clock").transform; b.timerGlow = Child(root, "Glow").transform;
		b.timerClockMinutesText = Add<SpriteText>(root, "Clock/Min"); b.timerClockSecondsText = Add<SpriteText>(root, "Clock/Sec");
		// A one-second mono clip (44100 samples at 44100 Hz); the timer test only compares it by
		// reference.
		b.timerBeep = AudioClip.Create("beep", 44100, 1, 44100, false, false);
		b.DoubleScores = Child(root, "DoubleScores"); b.FiveCP = Child(root, "FiveCP");
	}

	/// <summary>
	/// Each button renders through the GUI camera at a size of 1 by 1. Its Transform is what the
	/// component's fields hold.
	/// </summary>
	Transform Btn(string path)
	{
		UIActionBtn btn = Add<UIActionBtn>(root, path);
		btn.renderCamera = gui; btn.width = btn.height = 1;
		return btn.transform;
	}

	/// <summary>
	/// Writes a public instance field of InGameButtonsNew by name. If no field matches, GetField
	/// returns null and the call throws, so the ammo names and suffixes must spell the component's
	/// field names exactly.
	/// </summary>
	void Set(string field, object value) { typeof(InGameButtonsNew).GetField(field).SetValue(b, value); }
	/// <summary>
	/// Uses activeSelf, the object's own flag, so a panel counts as shown even under an inactive
	/// parent.
	/// </summary>
	bool Shown(string path) { return root.transform.Find(path).gameObject.activeSelf; }
	static string Text(Transform t) { return t.GetComponent<SpriteText>().Text; }

	[Fact]
	public void StartHidesTheButtonsThenThePauseMenuPausesAndButtonsOnlyResumes()
	{
		Level();
		Vector3 org = new Vector3(5, 0, 0);
		b.grenadeButton.localPosition = org;
		Engine.Step();
		// The first step runs Start. Start writes the prices 2, 3 and 4 and moves each ammo button
		// by GetHidePos from where it was placed: the grenade button placed at (5, 0, 0) ends at
		// (5, 0, 0) plus that offset.
		Assert.Equal(new[] { "2", "3", "4" }, new[] { Text(b.grenadeAmmoPrice), Text(b.bazookaAmmoPrice), Text(b.airstrikeAmmoPrice) });
		Assert.Equal(org + b.GetHidePos(), b.grenadeButton.localPosition);
		Assert.False(Shown("PauseMenu/Panel"));
		b.ChangeStateTo(InGameButtonsNew.InGameButtonState.ButtonsOnly);
		// ButtonsOnly slides the buttons back to their placed positions within half a second of
		// game time.
		Engine.Run(0.5f);
		Assert.Equal(org, b.grenadeButton.localPosition);

		// The HQ button opens the pause panel and pauses the game. Changing back to ButtonsOnly
		// closes the panel and unpauses with no frame in between. The final check finds no
		// Exception or Error line anywhere in the log.
		root.SendMessage("HqButtonClicked");
		Assert.True(Shown("PauseMenu/Panel"));
		Assert.True(PauseGame.IsPaused());
		b.ChangeStateTo(InGameButtonsNew.InGameButtonState.ButtonsOnly);
		Assert.False(Shown("PauseMenu/Panel"));
		Assert.False(PauseGame.IsPaused());
		Assert.DoesNotContain(Debug.history, l => l.StartsWith("Exception") || l.StartsWith("Error"));
	}

	[Fact]
	public void SdkBuyShowsRmbPricesAndHidesTheMedalIcons()
	{
		// Set before Level so Start already sees SDK buying. The bazooka price then shows the RMB
		// price of the Bazooka_Sdk item, and the medal icon and medal price are hidden.
		GameSettings.useSdkBuy = true;
		Level();
		Engine.Step();
		Assert.Equal(ShopInventory.GetItem(ItemBase.ItemName.Bazooka_Sdk).GetPrice().RMBPrice.ToString(), Text(b.bazookaAmmoPrice));
		Assert.False(Shown("bazooka/Price/Medalicon"));
		Assert.False(Shown("bazooka/Price/ItemPrice"));
	}

	[Fact]
	public void AmmoIconsFollowTheAmountsButNotWhilePaused()
	{
		Level();
		PlayerInventory.AddAmount(ItemBase.ItemName.Grenade, 3);
		PlayerInventory.AddAmount(ItemBase.ItemName.Bazooka_Temp, 2);
		Engine.Step();
		UIActionBtn grenade = b.grenadeButton.GetComponent<UIActionBtn>(), airstrike = b.airstrikeButton.GetComponent<UIActionBtn>();
		// Grenade has 3 in stock, so its button is NORMAL, shows "3" and has its square shown. The
		// bazooka's 2 are temporary stock and appear in the Temp text. Airstrike has none, so its
		// button is DISABLED with empty text.
		Assert.Equal(UIButton.CONTROL_STATE.NORMAL, grenade.controlState);
		Assert.Equal("3", Text(b.grenadeAmmoAmount));
		Assert.True(b.grenadeAmmoSquare.renderer.enabled);
		Assert.Equal("2", Text(b.bazookaAmmoAmountTemp));
		Assert.Equal(UIButton.CONTROL_STATE.DISABLED, airstrike.controlState);
		Assert.Equal("", Text(b.airstrikeAmmoAmount));

		// While paused, a step applies none of the new amounts: airstrike stays DISABLED and
		// grenade stays NORMAL, although the stock now says the opposite.
		PauseGame.Pause();
		PlayerInventory.AddAmount(ItemBase.ItemName.AirStrike_Temp, 1);
		PlayerInventory.AddAmount(ItemBase.ItemName.Grenade, -3);
		Engine.Step();
		Assert.Equal(UIButton.CONTROL_STATE.DISABLED, airstrike.controlState);
		Assert.Equal(UIButton.CONTROL_STATE.NORMAL, grenade.controlState);
		// After unpausing, one step applies them. Grenade, back to 0, becomes DISABLED with empty
		// text and a hidden square; airstrike, with 1 temporary, becomes NORMAL.
		PauseGame.Unpause();
		Engine.Step();
		Assert.Equal(UIButton.CONTROL_STATE.NORMAL, airstrike.controlState);
		Assert.Equal(UIButton.CONTROL_STATE.DISABLED, grenade.controlState);
		Assert.Equal("", Text(b.grenadeAmmoAmount));
		Assert.False(b.grenadeAmmoSquare.renderer.enabled);
	}

	[Fact]
	public void MapMenuOpensOnlyFromButtonsOnlyAndAmmoButtonsArmTheShot()
	{
		Level();
		Engine.Step();
		// Right after Start the state is not ButtonsOnly, so the map button does nothing. From
		// ButtonsOnly it opens the map panel and pauses the game.
		root.SendMessage("MapButtonClicked");
		Assert.False(Shown("MapMenu/Panel"));
		b.ChangeStateTo(InGameButtonsNew.InGameButtonState.ButtonsOnly);
		root.SendMessage("MapButtonClicked");
		Assert.True(Shown("MapMenu/Panel"));
		Assert.True(PauseGame.IsPaused());
		// While the map is open, the HQ button neither opens the pause menu nor changes the state.
		// ButtonsOnly then closes the map and unpauses.
		root.SendMessage("HqButtonClicked");
		Assert.False(Shown("PauseMenu/Panel"));
		Assert.Equal(InGameButtonsNew.InGameButtonState.MapMenu, b.GetCurrentState());
		b.ChangeStateTo(InGameButtonsNew.InGameButtonState.ButtonsOnly);
		Assert.False(Shown("MapMenu/Panel"));
		Assert.False(PauseGame.IsPaused());

		SoldierShoot shoot = GameObject.Find("Features").GetComponent<SoldierShoot>();
		// Each ammo message, using the message names as the component spells them, arms the
		// matching ammunition on the SoldierShoot of Features.
		foreach (var (button, ammo) in new[] { ("GranadeButtonClicked", Ammunition.AmmunitionType.Grenade),
			("BazookaButtonClicked", Ammunition.AmmunitionType.Bazooka), ("AirStrikeButtonClicked", Ammunition.AmmunitionType.AirStrike) })
		{
			root.SendMessage(button);
			Assert.Equal(ammo, shoot.activeAmmunition);
		}
		// The replay button is checked only through the log line it leaves.
		root.SendMessage("EveryPlayButton");
		Assert.Contains("Everyplay.PlayLastRecording()", Debug.history);
	}

	[Fact]
	public void ZombieParatroopersCostMoreEachTimeUpToFiveThenRebuy()
	{
		Level(zombie: true);
		DogTags.AddDogTags(100);
		Engine.Step();
		// With 100 dog tags the zombie run starts at 0 of 5 paratroopers. The first buy takes 10,
		// spawns a second Soldier-tagged object and raises the shown price to 15.
		Assert.Equal("( 0/5 )", b.ParatrooperNumber.Text);
		root.SendMessage("QuickBuyParatrooper");
		Assert.Equal(90, DogTags.GetDogTags());
		Assert.Equal("( 1/5 )", b.ParatrooperNumber.Text);
		Assert.Equal("15", Text(b.ParatrooperButton.Find("Price")));
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Soldier").Length);
		// Only four of these five buys succeed before the cap of five. The tag count fits prices
		// of 15, 20, 25 and 30 after the first 10: 100 − 10 − 15 − 20 − 25 − 30 = 0. That leaves
		// six soldiers in all and the zombie paratrooper button disabled.
		for (int i = 0; i < 5; i++) root.SendMessage("QuickBuyParatrooper");
		Assert.Equal(0, DogTags.GetDogTags());
		Assert.Equal("( 5/5 )", b.ParatrooperNumber.Text);
		Assert.Equal(6, GameObject.FindGameObjectsWithTag("Soldier").Length);
		Assert.Equal(UIButton.CONTROL_STATE.DISABLED, b.ParatrooperButton_Zombie.GetComponent<UIActionBtn>().controlState);

		// Like the map button, the zombie pause button does nothing until ButtonsOnly, then opens
		// its panel and pauses.
		root.SendMessage("ZombiePauseButtonClicked");
		Assert.False(Shown("ZombiPauseMenu/Panel"));
		b.ChangeStateTo(InGameButtonsNew.InGameButtonState.ButtonsOnly);
		root.SendMessage("ZombiePauseButtonClicked");
		Assert.True(Shown("ZombiPauseMenu/Panel"));
		Assert.True(PauseGame.IsPaused());

		// With a slot freed and no tags left, the next buy goes to the payment SDK instead. The
		// count reads 4/5 after a step and a showPaySDK call is recorded. 1.1 s later no purchase
		// is running, which the next test's constructor also requires.
		b.DecreaseParatrooperCurrent();
		root.SendMessage("QuickBuyParatrooper");
		Engine.Step();
		Assert.Equal("( 4/5 )", b.ParatrooperNumber.Text);
		Assert.Contains(AndroidJavaObject.calls, c => c.StartsWith("showPaySDK(MMSDK,paycode,,600,medal1"));
		Engine.Run(1.1f);
		Assert.False(IAPagent.IsPurchaseHappening());

		// Destroying the buttons object puts the paratrooper's medal price back to its starting
		// 10.
		Object.Destroy(root);
		Engine.Step();
		Assert.Equal(10, ShopInventory.GetItem(ItemBase.ItemName.Paratrooper).GetPrice().medalPrice);
	}

	[Fact]
	public void ANormalMissionRaisesTheParatrooperPriceFromItsOwnAndRestoresIt()
	{
		// Starts the normal-mission price at 20 medals, the second argument of SetPrice, as the
		// restored medalPrice shows. One buy at 20 empties the tags and raises the shown price to
		// 30. Destroying the root restores 20, the price the mission started with.
		ShopInventory.GetItem(ItemBase.ItemName.Paratrooper).SetPrice(0, 20);
		Level();
		DogTags.AddDogTags(20);
		Engine.Step();
		root.SendMessage("QuickBuyParatrooper");
		Assert.Equal(0, DogTags.GetDogTags());
		Assert.Equal("30", Text(b.ParatrooperButton.Find("Price")));
		Object.Destroy(root);
		Engine.Step();
		Assert.Equal(20, ShopInventory.GetItem(ItemBase.ItemName.Paratrooper).GetPrice().medalPrice);
	}

	[Fact]
	public void MissionTimerShowsMinutesAndSecondsAndBeepsInTheLastHalfMinute()
	{
		Level();
		Engine.Step();
		b.ChangeStateTo(InGameButtonsNew.InGameButtonState.ButtonsOnly);
		// At the limit from GameSettings no minutes are shown yet. 65 seconds splits into "1:" and
		// "05" without a beep.
		b.UpdateMissionTimerTime(GameSettings.LimitToShowMissionTimer);
		Assert.Equal("", b.timerClockMinutesText.Text);
		b.UpdateMissionTimerTime(65);
		Assert.Equal("1:", b.timerClockMinutesText.Text);
		Assert.Equal("05", b.timerClockSecondsText.Text);
		Assert.Null(GameObject.Find("One shot audio"));
		// At 25 seconds the beep plays through a one-shot audio object carrying timerBeep, and 0.2
		// s later the seconds text is no longer white.
		b.UpdateMissionTimerTime(25);
		Assert.Equal("0:", b.timerClockMinutesText.Text);
		Assert.Equal("25", b.timerClockSecondsText.Text);
		Assert.Same(b.timerBeep, GameObject.Find("One shot audio").audio.clip);
		Engine.Run(0.2f);
		Assert.NotEqual(Color.white, b.timerClockSecondsText.color);
	}

	[Fact]
	public void HintsShowNearMinesVehiclesAndMoreThanFiveEnemies()
	{
		Level();
		GameObject mine = new GameObject("Mine") { tag = "Mine" }, car = new GameObject("Car") { tag = "Technical" };
		GameObject[] enemies = new GameObject[6];
		for (int i = 0; i < 6; i++) enemies[i] = new GameObject("Enemy") { tag = "Enemy" };
		// Enemies start at z = 100 and the mine and vehicle at x = 100, all 100 units from the
		// origin. Each check runs 0.6 s of game time, with one of each ammo in stock.
		foreach (GameObject o in enemies) o.transform.position = new Vector3(0, 0, 100);
		mine.transform.position = car.transform.position = new Vector3(100, 0, 0);
		foreach (ItemBase.ItemName n in new[] { ItemBase.ItemName.Grenade, ItemBase.ItemName.Bazooka, ItemBase.ItemName.AirStrike })
			PlayerInventory.AddAmount(n, 1);
		Engine.Run(0.6f);
		Assert.False(Shown("grenade/Hint") || Shown("bazooka/Hint") || Shown("airstrike/Hint"));
		// A mine at 50 shows the grenade hint and one at 61 does not. A vehicle at 59 shows the
		// bazooka hint, so for these positions the range ends between 59 and 61.
		mine.transform.position = new Vector3(50, 0, 0);
		Engine.Run(0.6f);
		Assert.True(Shown("grenade/Hint"));
		mine.transform.position = new Vector3(61, 0, 0);
		car.transform.position = new Vector3(0, 0, 59);
		Engine.Run(0.6f);
		Assert.False(Shown("grenade/Hint"));
		Assert.True(Shown("bazooka/Hint"));
		car.transform.position = new Vector3(100, 0, 0);
		// Five enemies about 10 units away show neither hint. A sixth at 20 brings up the
		// airstrike hint, and moving one back to 100 hides it again, so more than five are needed.
		for (int i = 0; i < 5; i++) enemies[i].transform.position = new Vector3(i, 0, 10);
		Engine.Run(0.6f);
		Assert.False(Shown("bazooka/Hint") || Shown("airstrike/Hint"));
		enemies[5].transform.position = new Vector3(0, 0, 20);
		Engine.Run(0.6f);
		Assert.True(Shown("airstrike/Hint"));
		enemies[0].transform.position = new Vector3(0, 0, 100);
		Engine.Run(0.6f);
		Assert.False(Shown("airstrike/Hint"));
	}
}
