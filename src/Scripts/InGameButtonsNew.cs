/*
 * Drives the in-game HUD: the three special-weapon buttons, the quick-buy buttons, the mission
 * timer, and the switch between button-only play and the map, pause and zombie pause menus. Start
 * caches text components, records each button's shown and hidden positions, fills prices from the
 * shop inventory and snaps the HUD out of view; ChangeStateTo then tears down the current state
 * before building the new one, pausing the game while a menu is up. Update polls the player
 * inventory on unpaused frames and flips a weapon button between enabled and disabled only when
 * its counts change. A repeating CheckCircum measures distances from the camera's target to mines,
 * vehicles or buildings, and enemies, and lights hint or warning effects on the matching button.
 * Paratrooper purchases raise the shared shop price, which OnDestroy puts back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InGameButtonsNew : MonoBehaviour
{
	/// <summary>
	/// Upper bound for counts drawn on the weapon buttons; LimitAmmo clamps to it, so 150 grenades
	/// are shown as 99.
	/// </summary>
	private const int MAX_SHOWN_AMMO = 99;
	private const float buttonHideTime = 0.5f;
	/// <summary>
	/// 250 units downward. Instant hiding adds it to world positions and showing subtracts it
	/// again, while the timer's hide positions subtract it from the shown position, which places
	/// them 250 units up.
	/// </summary>
	private readonly Vector3 hidePos = new Vector3(0.0f, -250.0f, 0.0f);
	
	public Transform commandPointsArea;
	public Transform pauseMenu;
	public Transform mapMenu;
	public Transform hqButton;
	public Transform mapButton;
	public Transform grenadeButton;
	/// <summary>
	/// Each weapon has a permanent count text, a temporary count text drawn in green, a square
	/// backdrop that is hidden while the weapon is empty, and a price label filled in Start.
	/// </summary>
	public Transform grenadeAmmoAmount;
	public Transform grenadeAmmoSquare;
	public Transform grenadeAmmoAmountTemp;
	public Transform grenadeAmmoPrice;
	
	public Transform bazookaButton;
	public Transform bazookaAmmoAmount;
	public Transform bazookaAmmoSquare;
	public Transform bazookaAmmoAmountTemp;
	public Transform bazookaAmmoPrice;
	
	public Transform airstrikeButton;
	public Transform airstrikeAmmoAmount;
	public Transform airstrikeAmmoSquare;
	public Transform airstrikeAmmoAmountTemp;
	public Transform airstrikeAmmoPrice;
	
	/// <summary>
	/// Quick-buy buttons; ShowMedikitButton and ShowSpeedBoostButton force the first two off in car
	/// missions and tutorials, and checkQuickBuyButton decides whether the paratrooper one is
	/// shown.
	/// </summary>
	public Transform MedikitButton;
	public Transform SpeedBoostButton;
	public Transform ParatrooperButton;
	
	/// <summary>
	/// Written by UpdateSpeedBoostCount, which blanks it when the countdown reaches zero.
	/// </summary>
	public SpriteText SpeedBoostCountdownText;

	/// <summary>
	/// Zombie and bonus mode counterpart of the paratrooper button; it is set to the disabled state
	/// while ParatrooperCurrent is at 5 and set back to normal when a paratrooper is removed.
	/// </summary>
	public Transform ParatrooperButton_Zombie;
	
	/// <summary>
	/// Hidden by scaling it down to almost nothing rather than by deactivating it.
	/// </summary>
	public Transform markersParent;
	
	public Transform timerClock;
	public Transform timerGlow;
	public SpriteText timerClockMinutesText;
	public SpriteText timerClockSecondsText;
	public AudioClip timerBeep;

	/// <summary>
	/// buttonDisableColor is only read by SetButtonColorToGrey.
	/// </summary>
	public Transform zombieDebriefDialog;
	public Transform zombiePauseButton;
	public Color buttonDisableColor;

	/// <summary>
	/// Deactivated in Start unless MenuProperties.videoRecording is set.
	/// </summary>
	public Transform ReplayRecButton;
	
	/// <summary>
	/// Shown in zombie missions only when the player owns ZombieUnlock, otherwise switched off.
	/// </summary>
	public GameObject DoubleScores;
	public GameObject FiveCP;

	/// <summary>
	/// ShowNothing has the value zero, so a fresh component starts in that state until
	/// ChangeStateTo is called.
	/// </summary>
	public enum InGameButtonState
	{
		ShowNothing = 0,
		ButtonsOnly,
		MapMenu,
		PauseMenu,
		ZombiePauseMenu
	}
	
	/// <summary>
	/// Taken from the object tagged "Features"; stays null if no such object exists, and the weapon
	/// click handlers write to it without a check.
	/// </summary>
	private SoldierShoot soldierShoot;
	/// <summary>
	/// Last inventory counts seen by Update. They start at zero, so a weapon whose inventory is
	/// zero never looks changed; Start disables all three icons itself for that reason.
	/// </summary>
	private int grenadeammoAmount;
	private int bazookaammoAmount;
	private int airstrikeammoAmount;
	private int grenadeammoAmountTemp;
	private int bazookaammoAmountTemp;
	private int airstrikeammoAmountTemp;
	/// <summary>
	/// Last value given to UpdateMissionTimerTime, used to drop repeated calls with the same time.
	/// </summary>
	private int missionTimeAmount;
	
	/// <summary>
	/// Set the first time the timer is shown while the buttons are visible; animated show and hide
	/// leave the timer alone until then.
	/// </summary>
	private bool hasTimerBeenShown;
	private bool hasTimerAnimateStarted;
	
	private SpriteText grenadeAmmoText;
	private SpriteText bazookaAmmoText;
	private SpriteText airstrikeAmmoText;
	private SpriteText grenadeAmmoTempText;
	private SpriteText bazookaAmmoTempText;
	private SpriteText airstrikeAmmoTempText;
	private SpriteText grenadeAmmoTextPlus;
	private SpriteText bazookaAmmoTextPlus;
	private SpriteText airstrikeAmmoTextPlus;
	
	/// <summary>
	/// Turned on by SetTutorialTextBox; hiding and showing the buttons then also move the tutorial
	/// text box and the tutorial hand.
	/// </summary>
	private bool isTutorial;
	private Transform tutorialTextBox;
	private LevelMusic levelMusic;

	/// <summary>
	/// True between HideAllButtons and ShowAllButtons; while it is set, checkQuickBuyButton keeps
	/// the paratrooper button off.
	/// </summary>
	private bool bHideAllButton ;
	
	/// <summary>
	/// Each Org/Hide pair holds a local position captured in Start and a copy shifted sideways:
	/// weapons by +95 in x, HQ, map and zombie pause by -50, the command point area by +100 and the
	/// zombie paratrooper button by +50. The animated tweens move buttons between the two.
	/// </summary>
	private Vector3 grenadeButtonPosOrg;
	private Vector3 grenadeButtonPosHide;
	
	private Vector3 airstrikeButtonPosOrg;
	private Vector3 airstrikeButtonPosHide;
	
	private Vector3 bazookaButtonPosOrg;
	private Vector3 bazookaButtonPosHide;

	private Vector3 hqButtonPosOrg;
	private Vector3 hqButtonPosHide;
	
	private Vector3 mapButtonPosOrg;
	private Vector3 mapButtonPosHide;

	private Vector3 cpAreaButtonPosOrg;
	private Vector3 cpAreaButtonPosHide;
	
	private Vector3 ParatrooperButton_ZombiePosOrg;
	private Vector3 ParatrooperButton_ZombiePosHide;

	private Vector3 zombiePauseButtonPosOrg;
	private Vector3 zombiePauseButtonPosHide;

	/// <summary>
	/// World positions of the timer clock and glow; SetMissionTimerToPermanentHidden copies the
	/// hide positions over the show positions.
	/// </summary>
	private Vector3 timerClockShowPosition;
	private Vector3 timerClockHidePosition;
	
	private Vector3 timerGlowShowPosition;
	private Vector3 timerGlowHidePosition;
	
	private InGameButtonState currentState;
	
	private Rect cancelzone;
	private Rect cancelzone1;
	private Rect cancelzone2;
	private SoldierMove soldierMove;
	private Paratroopers paraHandle;

	/// <summary>
	/// ParatrooperTotal counts purchases in this level and drives the price increase;
	/// ParatrooperCurrent is the number shown in the "( n/5 )" counter and is capped at 5 for
	/// buying.
	/// </summary>
	public int ParatrooperTotal = 0;
	public int ParatrooperCurrent = 0 ;
	public SpriteText ParatrooperNumber;
	
	/// <summary>
	/// Medal price read from the shop in Start. BuyParatrooper raises the shared shop price from it
	/// and OnDestroy writes it back.
	/// </summary>
	private int OriginalParatrooperPrice = 10 ;
	private int SpeedBoostCountdown;

	/// <summary>
	/// Whether the hint for the grenade, bazooka or airstrike button is currently on, so
	/// CheckCircum only calls PlayBtnAnimation when the state flips.
	/// </summary>
	private bool playGrenadeAnima ;
	private bool playBazookaAnima ;
	private bool playAirstrikeAnima ;

	/// <summary>
	/// Set by InitCheckObjects when the matching object list was found non-empty; CheckCircum skips
	/// a list whose flag is false.
	/// </summary>
	private bool canCheckMine;
	private bool canCheckVehicleBuilding;
	private bool canCheckEnemys;
	
	/// <summary>
	/// The main camera's follow target; CheckCircum measures all distances from it.
	/// </summary>
	public Transform soldier;
	public GameObject[] mineObjs;
	public GameObject[] VehicleBuilding;
	public GameObject[] enemys;
	/// <summary>
	/// Radius in world units within which mines, vehicles, buildings or enemies count as near.
	/// </summary>
	private float distanceRange = 60;

	/// <summary>
	/// Order matters here: text components must be cached and button positions recorded before the
	/// Disable*Icon calls and HideAllButtons use them, and the cancel zones are computed while the
	/// buttons still sit at their scene positions.
	/// </summary>
	private void Start()
	{
		// Runs first so the distance checks have their object lists; if the camera target is not
		// available yet, CheckCircum retries later.
		InitCheckObjects();
		
		if ( ReplayRecButton != null && ! MenuProperties.videoRecording ) {
			ReplayRecButton.gameObject.SetActiveRecursively( false ) ;
		}

		GameObject featureHandle = GameObject.FindGameObjectWithTag( "Features" ) ;
		if ( featureHandle != null ) {
			soldierShoot = featureHandle.GetComponent<SoldierShoot>() ;
		}

		// cache text components
		grenadeAmmoText = grenadeAmmoAmount.GetComponent<SpriteText>();
		bazookaAmmoText = bazookaAmmoAmount.GetComponent<SpriteText>();
		airstrikeAmmoText = airstrikeAmmoAmount.GetComponent<SpriteText>();

		grenadeAmmoTempText = grenadeAmmoAmountTemp.GetComponent<SpriteText>();
		bazookaAmmoTempText = bazookaAmmoAmountTemp.GetComponent<SpriteText>();
		airstrikeAmmoTempText = airstrikeAmmoAmountTemp.GetComponent<SpriteText>();

        //set ammotemp color;
        grenadeAmmoTempText.SetColor(Color.green);
        bazookaAmmoTempText.SetColor(Color.green);
        airstrikeAmmoTempText.SetColor(Color.green);
		
		// The "+" label drawn between the permanent and the temporary count.
		grenadeAmmoTextPlus = grenadeButton.FindChild("TextPlus").GetComponent<SpriteText>();
		bazookaAmmoTextPlus = bazookaButton.FindChild("TextPlus").GetComponent<SpriteText>();
		airstrikeAmmoTextPlus = airstrikeButton.FindChild("TextPlus").GetComponent<SpriteText>();
		
		grenadeAmmoTextPlus.SetColor(Color.green);
		bazookaAmmoTextPlus.SetColor(Color.green);
		airstrikeAmmoTextPlus.SetColor(Color.green);

		// Computed before HideAllButtons moves the buttons away, because
		// CalculateSpecialWeaponCancelZone reads the buttons' current screen positions.
		SetButtonDeadZones();
		
		// initial price popualtion
		if (GameSettings.useSdkBuy) {
			// With SDK buying, the medal icon and the ItemPrice sibling are hidden and the price
			// label shows the RMB price of the Sdk shop items; otherwise both are shown with the
			// medal price.
			grenadeAmmoPrice.parent.FindChild("Medalicon").gameObject.SetActive(false);
			bazookaAmmoPrice.parent.FindChild("Medalicon").gameObject.SetActive(false);
			airstrikeAmmoPrice.parent.FindChild("Medalicon").gameObject.SetActive(false);
			
			grenadeAmmoPrice.parent.FindChild("ItemPrice").gameObject.SetActive(false);
			bazookaAmmoPrice.parent.FindChild("ItemPrice").gameObject.SetActive(false);
			airstrikeAmmoPrice.parent.FindChild("ItemPrice").gameObject.SetActive(false);
			
			grenadeAmmoPrice.GetComponent<SpriteText>().Text = ShopInventory.GetItem(ItemBase.ItemName.Grenades_Sdk).GetPrice().RMBPrice.ToString();
            bazookaAmmoPrice.GetComponent<SpriteText>().Text = ShopInventory.GetItem(ItemBase.ItemName.Bazooka_Sdk).GetPrice().RMBPrice.ToString();
            airstrikeAmmoPrice.GetComponent<SpriteText>().Text = ShopInventory.GetItem(ItemBase.ItemName.AirStrike_Sdk).GetPrice().RMBPrice.ToString();
		}
		else {
			grenadeAmmoPrice.parent.FindChild("Medalicon").gameObject.SetActive(true);
			bazookaAmmoPrice.parent.FindChild("Medalicon").gameObject.SetActive(true);
			airstrikeAmmoPrice.parent.FindChild("Medalicon").gameObject.SetActive(true);
			
			grenadeAmmoPrice.parent.FindChild("ItemPrice").gameObject.SetActive(true);
			bazookaAmmoPrice.parent.FindChild("ItemPrice").gameObject.SetActive(true);
			airstrikeAmmoPrice.parent.FindChild("ItemPrice").gameObject.SetActive(true);
			
			grenadeAmmoPrice.GetComponent<SpriteText>().Text = ShopInventory.GetItem(ItemBase.ItemName.Grenade).GetPrice().medalPrice.ToString();
			bazookaAmmoPrice.GetComponent<SpriteText>().Text = ShopInventory.GetItem(ItemBase.ItemName.Bazooka).GetPrice().medalPrice.ToString();
			airstrikeAmmoPrice.GetComponent<SpriteText>().Text = ShopInventory.GetItem(ItemBase.ItemName.AirStrike).GetPrice().medalPrice.ToString();
		}
		
		// Zombie and bonus modes have no mission timer, so the timer positions are recorded only
		// for other levels; HideMissionTimer returns early in those modes to match.
		if (MenuProperties.nextMissionIsZombie || MenuProperties.currentLevelType == LevelType.BonusMode) {
			ZombieModeInit();
		}
		else {
            // These three levels have the map button disabled and darkened.
            if (Application.loadedLevelName == "Level4" || Application.loadedLevelName == "Level12" || Application.loadedLevelName == "Level29") {
				DriveMissionInit();
			}
			
			//save timer clock positions
			timerClockShowPosition = timerClock.position;
			// Subtracting the downward hidePos places the hidden timer 250 units above its shown
			// position.
			timerClockHidePosition = timerClock.position - hidePos;
			
			//save timer glow positions
			timerGlowShowPosition = timerGlow.position;
			timerGlowHidePosition = timerGlow.position - hidePos;
		}

		//save button positons
		grenadeButtonPosOrg = grenadeButtonPosHide = grenadeButton.localPosition;
		grenadeButtonPosHide.x += 95.0f;

		airstrikeButtonPosOrg = airstrikeButtonPosHide = airstrikeButton.localPosition;
		airstrikeButtonPosHide.x += 95.0f;

		bazookaButtonPosOrg = bazookaButtonPosHide = bazookaButton.localPosition;
		bazookaButtonPosHide.x += 95.0f;

		// At this point bHideAllButton is still false, so the paratrooper button may be shown;
		// HideAllButtons below turns it off again.
		checkQuickBuyButton();
		if (hqButton != null) {
			hqButtonPosOrg = hqButtonPosHide = hqButton.localPosition;
			hqButtonPosHide.x -= 50.0f;
		}

		if (mapButton != null) {
			mapButtonPosOrg = mapButtonPosHide = mapButton.localPosition;
			mapButtonPosHide.x -= 50.0f;
		}

		cpAreaButtonPosOrg = cpAreaButtonPosHide = commandPointsArea.localPosition;
		cpAreaButtonPosHide.x += 100.0f;


		if (zombiePauseButton != null) {
			zombiePauseButtonPosOrg = zombiePauseButtonPosHide = zombiePauseButton.localPosition;
			zombiePauseButtonPosHide.x -= 50.0f;
		}

		if (ParatrooperButton_Zombie != null) {
			ParatrooperButton_ZombiePosOrg = ParatrooperButton_ZombiePosHide = ParatrooperButton_Zombie.localPosition;
			ParatrooperButton_ZombiePosHide.x += 50.0f;
		}

		// Instant hide: everything is pushed out of view at once and currentState stays
		// ShowNothing until ChangeStateTo(ButtonsOnly) brings the buttons in.
		HideAllButtons(false);
		
		//Hide Map menu elements one by one
		if( ! MenuProperties.nextMissionIsZombie && MenuProperties.currentLevelType != LevelType.BonusMode ) {
			mapMenu.GetComponent<InGameMapMenu>().HideAllElements(false);
			
			//Hide Pause menu elements one by one
			pauseMenu.GetComponent<InGameMenuNew>().HideAllElements(false);
		}
		else {
			transform.Find("ZombiPauseMenu").GetComponent<ZombiePauseMenuNew>().HideAllElements(false);
		}

		// Needed because Update only reacts to changed counts; with zero inventory it would never
		// draw the empty state.
		DisableGrenadeIcon();
		DisableBazookaIcon();
		DisableAirStrikeIcon();
		
		if( GameObject.FindGameObjectWithTag("Features") != null ) {
			soldierMove = GameObject.FindGameObjectWithTag("Features").GetComponent<SoldierMove>();
		}
		
		GameObject levelMusicObj = GameObject.FindGameObjectWithTag("LevelMusic");
		if( levelMusicObj != null ) {
			levelMusic = levelMusicObj.GetComponent<LevelMusic>();
		}

		// Fills the quick-buy price labels and caches the Paratroopers component used for
		// purchases.
		initQuickBuyButton();
		
		// Zombie missions start the counter at "( 0/5 )" and show the medal price; with
		// ZombieUnlock bought, 5 paratroopers are granted through PresentedParatrooper without the
		// delay, so they spawn at the swap point.
		if (MenuProperties.nextMissionIsZombie) {
			if (PlayerInventory.DoesPlayerHave(ItemBase.ItemName.ZombieUnlock)) {
				DoubleScores.SetActive(true);
				FiveCP.SetActive(true);
			} else {
				DoubleScores.SetActive(false);
				FiveCP.SetActive(false);
			}
			ParatrooperNumber = transform.FindChild("QuickBuyButton/ParatrooperButton/ParatrooperNumber").GetComponent<SpriteText>();
			ParatrooperNumber.Text = "( 0/5 )" ;
			OriginalParatrooperPrice = ShopInventory.GetItem(ItemBase.ItemName.Paratrooper).GetPrice().medalPrice;
			transform.FindChild("QuickBuyButton/ParatrooperButton/Price").GetComponent<SpriteText>().Text = OriginalParatrooperPrice.ToString() ;
			if( MenuProperties.nextMissionIsZombie && ShopInventory.IsItemBought(ItemBase.ItemName.ZombieUnlock) ) {
				StartCoroutine(PresentedParatrooper( 5 , false ) );
			}
		}
		else {
			OriginalParatrooperPrice = ShopInventory.GetItem(ItemBase.ItemName.Paratrooper).GetPrice().medalPrice;
			transform.FindChild("QuickBuyButton/ParatrooperButton/Price").GetComponent<SpriteText>().Text = OriginalParatrooperPrice.ToString() ;
		}
		
		// Starts the proximity hints immediately and repeats them every 0.5 seconds, except in the
		// boot camp scene.
		if ( Application.loadedLevelName != GameSettings.bootCampSceneName ) {
			InvokeRepeating( "CheckCircum" , 0.0f , 0.5f ) ;
		}
	}
	
	/// <summary>
	/// Waits 1.2 seconds of game time and then brings in the button HUD.
	/// </summary>
	private IEnumerator DebugStart() {
		yield return new WaitForSeconds( 1.2f ) ;
		ChangeStateTo( InGameButtonState.ButtonsOnly ) ;
	}

	private void ZombieModeInit() {
	}
	
	/// <summary>
	/// Leaves the map button present but disabled and tinted dark grey (0.2 on each channel).
	/// </summary>
	private void DriveMissionInit() {
		mapButton.GetComponent<UIActionBtn>().SetControlState(UIButton.CONTROL_STATE.DISABLED);
		mapButton.GetComponent<UIActionBtn>().Color = new Color(0.2f,0.2f,0.2f);
	}

    /// <summary>
    /// Starts playback of the last recording through the Everyplay shared instance.
    /// </summary>
    public void EveryPlayButton()
    {
        Debug.Log("Play last Recording");
        Everyplay.SharedInstance.PlayLastRecording();
    }
	
	/// <summary>
	/// Skipped while paused; counts that change during a pause are picked up on the first unpaused
	/// frame because the comparison is against the cached values.
	/// </summary>
	private void Update()
	{
			if (PauseGame.IsPaused()) {
				return;
			}
		
			// Any change in either the permanent or the temporary count re-caches both and redraws
			// the button; for example 0 permanent and 2 temporary grenades enable the button and
			// show "0", "+" and "2".
			if (grenadeammoAmount != PlayerInventory.GetAmount(ItemBase.ItemName.Grenade) || grenadeammoAmountTemp != PlayerInventory.GetAmount(ItemBase.ItemName.Grenade_Temp))
			{
				grenadeammoAmount = PlayerInventory.GetAmount(ItemBase.ItemName.Grenade);
				grenadeammoAmountTemp = PlayerInventory.GetAmount(ItemBase.ItemName.Grenade_Temp);
			    
				if (grenadeammoAmount + grenadeammoAmountTemp > 0) {
					EnableGrenadeIcon();
			    }
				else {
			    	DisableGrenadeIcon();
			    }
			}
			if (bazookaammoAmount != PlayerInventory.GetAmount(ItemBase.ItemName.Bazooka) || bazookaammoAmountTemp != PlayerInventory.GetAmount(ItemBase.ItemName.Bazooka_Temp))
			{
				bazookaammoAmount = PlayerInventory.GetAmount(ItemBase.ItemName.Bazooka);
				bazookaammoAmountTemp = PlayerInventory.GetAmount(ItemBase.ItemName.Bazooka_Temp);
			    
				if (bazookaammoAmount + bazookaammoAmountTemp > 0) {
					EnableBazookaIcon();
			    }
				else {
			    	DisableBazookaIcon();
			    }
			}
			if (airstrikeammoAmount != PlayerInventory.GetAmount(ItemBase.ItemName.AirStrike) || airstrikeammoAmountTemp != PlayerInventory.GetAmount(ItemBase.ItemName.AirStrike_Temp))
			{
				airstrikeammoAmount = PlayerInventory.GetAmount(ItemBase.ItemName.AirStrike);
				airstrikeammoAmountTemp = PlayerInventory.GetAmount(ItemBase.ItemName.AirStrike_Temp);
			    
				if (airstrikeammoAmount + airstrikeammoAmountTemp > 0) {
					EnableAirStrikeIcon();
			    }
				else {
			    	DisableAirStrikeIcon();
			    }
			}
		// Runs on every unpaused frame and searches all objects tagged "Soldier" unless the mode
		// returns early.
		checkQuickBuyButton() ;
	}

	/// <summary>
	/// Two phases: the first switch undoes the current state (slides the buttons out, or hides the
	/// open menu, calls DoNotTakeNextTouch and unpauses), the second builds the new one (slides the
	/// buttons in, or shows a menu and pauses). Asking for the current state does nothing. Going
	/// from ButtonsOnly to MapMenu therefore hides the buttons, shows the map and pauses.
	/// </summary>
	public void ChangeStateTo(InGameButtonState newState)
	{
		if (newState == currentState) {
			return;
		}
		
		switch (currentState) {
		case InGameButtonState.ShowNothing:
			break;

		case InGameButtonState.ButtonsOnly:
			HideAllButtons(true);
			break;
			
		case InGameButtonState.MapMenu:
			// In the boot camp scene, leaving the map shows the tutorial text again and moves on
			// to the next task when the current task is Map.
			if( Application.loadedLevelName == "boot_camp" ) {
				GameObject.FindGameObjectWithTag("LevelEnd").transform.GetComponent<BootCamp>().ShowTextAndBackground() ;
				if( GameObject.FindGameObjectWithTag("LevelEnd").transform.GetComponent<BootCamp>().GetTutorialTask() == BootCamp.TutorialTasks.Map ) {
					GameObject.FindGameObjectWithTag("LevelEnd").transform.GetComponent<BootCamp>().NextTask() ;
				}
			}
			
			mapMenu.GetComponent<InGameMapMenu>().HideAllElements(true);

			if (soldierMove != null) {
				soldierMove.DoNotTakeNextTouch();
			}
			PauseGame.Unpause();
			break;
			
		case InGameButtonState.PauseMenu:
			pauseMenu.GetComponent<InGameMenuNew>().HideAllElements(true);

			if (soldierMove != null) {
				soldierMove.DoNotTakeNextTouch();
			}
			PauseGame.Unpause();
			break;
			
		case InGameButtonState.ZombiePauseMenu:
			transform.Find("ZombiPauseMenu").GetComponent<ZombiePauseMenuNew>().HideAllElements(true) ;

			if (soldierMove != null) {
				soldierMove.DoNotTakeNextTouch();
			}
			PauseGame.Unpause();
			break;
		}
		
		switch (newState) {
		case InGameButtonState.ShowNothing:
			break;

		case InGameButtonState.ButtonsOnly:
			ShowAllButtons(true);
			break;
			
		case InGameButtonState.MapMenu:
			mapMenu.GetComponent<InGameMapMenu>().ShowAllElements(true);

			PauseGame.Pause();
			break;
			
		case InGameButtonState.PauseMenu:
			pauseMenu.GetComponent<InGameMenuNew>().ShowAllElements(true);
			PauseGame.Pause();
			break;
			
		case InGameButtonState.ZombiePauseMenu:
			transform.Find("ZombiPauseMenu").GetComponent<ZombiePauseMenuNew>().ShowAllElements(true) ;
			
			PauseGame.Pause();
			break;
		}
		
		// Stored last, so GetCurrentState still reports the old state while the menus above are
		// being hidden and shown.
		currentState = newState;
	}
	
	/// <summary>
	/// Waits in real time (Time.realtimeSinceStartup), so the delay also runs out when the time
	/// scale is zero, then slides the button in local space to dest over 0.1 seconds.
	/// </summary>
	IEnumerator ButtonHideTween(GameObject button, Vector3 orgPos, Vector3 dest, float delay)
	{
		float endTime = Time.realtimeSinceStartup + delay;
		while (Time.realtimeSinceStartup < endTime) {
			yield return 0;
		}
		
		iTween.MoveTo(button, iTween.Hash(
			"position", dest,
			"time", 0.1f,
			"ignoretimescale", true,
			"islocal", true,
			"easetype", "linear"
			));
	}
	
	/// <summary>
	/// Snaps the button to dest first, which callers pass as the hidden slot, then slides it back
	/// to orgPos. Unlike ButtonHideTween, the delay uses WaitForSeconds and so counts scaled game
	/// time.
	/// </summary>
	IEnumerator ButtonShowTween(GameObject button, Vector3 orgPos, Vector3 dest, float delay)
	{
		button.transform.localPosition = dest;

		yield return new WaitForSeconds(delay);

		iTween.MoveTo(button, iTween.Hash(
			"position", orgPos,
			"time", 0.1f,
			"ignoretimescale", true,
			"islocal", true,
			"easetype", "linear"
			));
	}
	
	/// <summary>
	/// Same slide-in as ButtonShowTween, plus a pop: the button starts at scale 0.5, is scaled to
	/// 0.55 (1.1 × 0.5) 0.05 seconds after the slide begins, and back to 0.5 after another 0.1
	/// seconds. The button therefore ends at scale 0.5 on every axis, whatever its scale was
	/// before.
	/// </summary>
	IEnumerator ButtonShowTweenScale(GameObject button, Vector3 orgPos, Vector3 dest, float delay)
	{
		float min_scale = 0.5f;
		
		button.transform.localPosition = dest;
		button.transform.localScale = new Vector3(min_scale, min_scale, min_scale);
		
		Vector3 localScale = button.transform.localScale;
		
		yield return new WaitForSeconds(delay);
		
		iTween.MoveTo(button, iTween.Hash(
			"position", orgPos,
			"time", 0.1f,
			"ignoretimescale", true,
			"islocal", true,
			"easetype", "linear"
			));
		
		Vector3 newScale = localScale * 1.1f;
		
		float delayScale = 0.1f;
		
		yield return new WaitForSeconds(0.05f);
		
		iTween.ScaleTo(button, iTween.Hash("scale", newScale, "easeType", "easeOutExpo", "time", 0.3f));
		yield return new WaitForSeconds(delayScale);
		iTween.ScaleTo(button, iTween.Hash("scale", localScale, "easeType", "easeOutExpo", "time", 0.3f));
	}
	
	/// <summary>
	/// The two paths put buttons in different places: animated hiding slides each button sideways
	/// to its *PosHide slot with no delay, while instant hiding drops the buttons 250 units down in
	/// world space. Both also hide the medikit, speed boost and mission timer.
	/// </summary>
	void HideAllButtons(bool useAnimation)
	{
		bHideAllButton = true ;
		if (useAnimation) {
			float buttonDelay = 0.0f;
			StartCoroutine(ButtonHideTween(commandPointsArea.gameObject, cpAreaButtonPosOrg, cpAreaButtonPosHide, buttonDelay));

			
			// Zombie and bonus levels have the zombie pause and zombie paratrooper buttons instead
			// of HQ and map; in other levels the quick-buy paratrooper button is turned off here
			// as well.
			if( MenuProperties.nextMissionIsZombie || MenuProperties.currentLevelType == LevelType.BonusMode ) {
				StartCoroutine(ButtonHideTween(zombiePauseButton.gameObject, zombiePauseButtonPosOrg, zombiePauseButtonPosHide, buttonDelay));
				StartCoroutine(ButtonHideTween(ParatrooperButton_Zombie.gameObject, ParatrooperButton_ZombiePosOrg, ParatrooperButton_ZombiePosHide, buttonDelay));
			}
			else {
				StartCoroutine(ButtonHideTween(hqButton.gameObject, hqButtonPosOrg, hqButtonPosHide, buttonDelay));
				StartCoroutine(ButtonHideTween(mapButton.gameObject, mapButtonPosOrg, mapButtonPosHide, buttonDelay));
				ShowParatrooperButton( false ) ;
			}
			ShowMedikitButton( false );
			ShowSpeedBoostButton( false );
			
			StartCoroutine(ButtonHideTween(grenadeButton.gameObject, grenadeButtonPosOrg, grenadeButtonPosHide, 0.0f));
			
			StartCoroutine(ButtonHideTween(bazookaButton.gameObject, bazookaButtonPosOrg, bazookaButtonPosHide, 0.0F));
			
			StartCoroutine(ButtonHideTween(airstrikeButton.gameObject, airstrikeButtonPosOrg, airstrikeButtonPosHide, 0.0F));
			
			// The tutorial text box and hand move down by hidePos over 0.5 seconds, and the hand's
			// animation is paused.
			if (isTutorial) {
				iTween.MoveTo(tutorialTextBox.gameObject, iTween.Hash("position", tutorialTextBox.position + hidePos, "time", 0.5f, "ignoretimescale", true));
				GameObject handObj = GameObject.FindGameObjectWithTag("TutorialHand");
				if (handObj != null) {
					handObj.GetComponent<TutorialHand>().Pause();
					iTween.MoveTo(handObj, iTween.Hash("position", handObj.transform.position + hidePos, "time", 0.5f, "ignoretimescale", true));
				}
			}
		} else {
			if( MenuProperties.nextMissionIsZombie || MenuProperties.currentLevelType == LevelType.BonusMode ) {
				zombiePauseButton.position += hidePos;
				ParatrooperButton_Zombie.position += hidePos;
			}
			else {
				hqButton.position += hidePos;
				mapButton.position += hidePos;
				ShowParatrooperButton( false ) ;
			}
			ShowMedikitButton( false );
			ShowSpeedBoostButton( false );
			grenadeButton.position += hidePos;
			bazookaButton.position += hidePos;
			airstrikeButton.position += hidePos;
			commandPointsArea.position += hidePos;
			
			if (isTutorial) {
				tutorialTextBox.position += hidePos;
				GameObject handObj = GameObject.FindGameObjectWithTag("TutorialHand");
				if (handObj != null) {
					handObj.GetComponent<TutorialHand>().Pause();
					handObj.transform.position += hidePos;
				}
			}
		}
		
		HideMissionTimer(useAnimation);
	}
	
	/// <summary>
	/// Clears bHideAllButton first, so the checkQuickBuyButton call below can show the paratrooper
	/// button again.
	/// </summary>
	void ShowAllButtons(bool useAnimation)
	{
		bHideAllButton = false ;
		if (useAnimation) {
			// The animated path staggers the buttons by 0.05 seconds: in normal levels HQ and map
			// start at 0, grenade at 0.05, bazooka at 0.10 and airstrike at 0.15; in zombie levels
			// the delay does not grow after the first pair, so grenade starts at 0.
			float buttonDelay = 0.0f;
			StartCoroutine(ButtonShowTween(commandPointsArea.gameObject, cpAreaButtonPosOrg, cpAreaButtonPosHide, buttonDelay));

			if( MenuProperties.nextMissionIsZombie || MenuProperties.currentLevelType == LevelType.BonusMode ) {
				StartCoroutine(ButtonShowTweenScale(zombiePauseButton.gameObject, zombiePauseButtonPosOrg, zombiePauseButtonPosHide, buttonDelay));
				StartCoroutine(ButtonShowTweenScale(ParatrooperButton_Zombie.gameObject, ParatrooperButton_ZombiePosOrg, ParatrooperButton_ZombiePosHide, buttonDelay));
			}
			else {
				StartCoroutine(ButtonShowTweenScale(hqButton.gameObject, hqButtonPosOrg, hqButtonPosHide, buttonDelay));
				StartCoroutine(ButtonShowTweenScale(mapButton.gameObject, mapButtonPosOrg, mapButtonPosHide, buttonDelay));
				buttonDelay += 0.05f;
			}
			
			StartCoroutine(ButtonShowTweenScale(grenadeButton.gameObject, grenadeButtonPosOrg, grenadeButtonPosHide, buttonDelay));
			buttonDelay += 0.05f;
			
			StartCoroutine(ButtonShowTweenScale(bazookaButton.gameObject, bazookaButtonPosOrg, bazookaButtonPosHide, buttonDelay));
			buttonDelay += 0.05f;
			
			StartCoroutine(ButtonShowTweenScale(airstrikeButton.gameObject, airstrikeButtonPosOrg, airstrikeButtonPosHide, buttonDelay));
			buttonDelay += 0.05f;
			
			ShowMedikitButton( true ) ;
			ShowSpeedBoostButton( true ) ;
			
			checkQuickBuyButton() ;

			// Reverses the tutorial move from HideAllButtons and resumes the hand.
			if (isTutorial) {
				iTween.MoveTo(tutorialTextBox.gameObject, iTween.Hash("position", tutorialTextBox.position - hidePos, "time", 0.5f, "ignoretimescale", true));
				GameObject handObj = GameObject.FindGameObjectWithTag("TutorialHand");
				if (handObj != null) {
					handObj.GetComponent<TutorialHand>().Unpause();
					iTween.MoveTo(handObj, iTween.Hash("position", handObj.transform.position - hidePos, "time", 0.5f, "ignoretimescale", true));
				}
			}
			else {
				ShowMedikitButton( true ) ;
				ShowSpeedBoostButton( true ) ;
			}
		} else {
			
			if( MenuProperties.nextMissionIsZombie || MenuProperties.currentLevelType == LevelType.BonusMode ) {
				zombiePauseButton.position = zombiePauseButtonPosHide;
				ParatrooperButton_Zombie.position = ParatrooperButton_ZombiePosHide;
			}
			else {
				hqButton.position = hqButtonPosHide;
				mapButton.position = mapButtonPosHide;
			}

			grenadeButton.position = grenadeButtonPosHide;
			bazookaButton.position = bazookaButtonPosHide;
			airstrikeButton.position = airstrikeButtonPosHide;

			checkQuickBuyButton();
			commandPointsArea.position = cpAreaButtonPosHide;
			
			
			// The tutorial box and hand are moved back by subtracting hidePos, undoing the
			// addition in the instant HideAllButtons path.
			if (isTutorial) {
				tutorialTextBox.position -= hidePos;
				GameObject handObj = GameObject.FindGameObjectWithTag("TutorialHand");
				if (handObj != null) {
					handObj.GetComponent<TutorialHand>().Unpause();
					handObj.transform.position -= hidePos;
				}
			}
			else {
				ShowMedikitButton( true ) ;
				ShowSpeedBoostButton( true ) ;
			}
		}
		
		ShowMissionTimer(useAnimation);
	}

	/// <summary>
	/// Acts only while the button HUD is up. In the tutorial it starts the map menu's back
	/// animation during the Map task; otherwise it reports the click with stage = level × 10 +
	/// stars, so level 7 with 2 stars sends "72|" followed by the login count.
	/// </summary>
	public void MapButtonClicked()
	{
		if (currentState == InGameButtonState.ButtonsOnly) {
			if ( isTutorial ) {
				if( GameObject.FindGameObjectWithTag("LevelEnd").transform.GetComponent<BootCamp>().GetTutorialTask() == BootCamp.TutorialTasks.Map ) {
					GetComponentInChildren<InGameMapMenu>().StartBackAnimation() ;
				}
			} else {
				string stage = "" + (MenuProperties.nextLevel * 10 + LevelStatics.GetLevelStars());
				Statistics.sendSuc(Statistics.Event_MainID_BtnClick, Statistics.Event_SubID_Game_MapBtn, stage + "|" + MenuProperties.LoginCount);
			}
			ChangeStateTo(InGameButtonState.MapMenu);
		}
	}
    
	/// <summary>
	/// Opens the pause menu only from ButtonsOnly. In the tutorial, during the BuyBazookas task, it
	/// starts the menu's bazooka animation; otherwise it sends the same stage code as the map
	/// button, plus a TalkingData event when that is enabled.
	/// </summary>
	public void HqButtonClicked()
	{
		if (currentState == InGameButtonState.ButtonsOnly) {
			if ( isTutorial ) {
				if( GameObject.FindGameObjectWithTag("LevelEnd").transform.GetComponent<BootCamp>().GetTutorialTask() == BootCamp.TutorialTasks.BuyBazookas ) {
					GetComponentInChildren<InGameMenuNew>().StartBazookaAnimation() ;
				}
			} else {
				string stage = "" + (MenuProperties.nextLevel * 10 + LevelStatics.GetLevelStars());
				Statistics.sendSuc(Statistics.Event_MainID_BtnClick, Statistics.Event_SubID_Game_PauseBtn, stage + "|" + MenuProperties.LoginCount);

				if (MM.useTalkingdata ())
				{
					Dictionary<string, object> _paraExt = new Dictionary<string, object>();
					_paraExt.Add(TextManager.GetText("STATISTICS_MISSION"), TextManager.GetText("STATISTICS_MISSION") + MenuProperties.nextLevel + TextManager.GetText("STATISTICS_DIFFICULT") + LevelStatics.GetLevelStars());
					TalkingDataGA.OnEvent(TextManager.GetText("STATISTICS_CLICK")+"_"+TextManager.GetText("PAUSED"), _paraExt);
				}
			}
			// this hack is here to cover the case where hq button is clciked and we have hightligha ont the actual button
			// it is not feasible to do on every highlight in Hqbutton as you would have to hunt down every crate creation event
			if ( ( bool ) gameObject.GetComponentInChildren<HQReminder>() ) {
				gameObject.GetComponentInChildren<HQReminder>().CheckAndDestroyHightlight() ;
			}
			ChangeStateTo(InGameButtonState.PauseMenu);
		}
	}

	public void ZombiePauseButtonClicked()
	{
		if (currentState == InGameButtonState.ButtonsOnly) {
			ChangeStateTo(InGameButtonState.ZombiePauseMenu);
		}
	}
	
	/// <summary>
	/// The three weapon handlers only choose which ammunition SoldierShoot fires next; stock is
	/// checked elsewhere.
	/// </summary>
	public void GranadeButtonClicked()
	{
		soldierShoot.activeAmmunition = Ammunition.AmmunitionType.Grenade;
	}
	
	public void BazookaButtonClicked()
	{
		soldierShoot.activeAmmunition = Ammunition.AmmunitionType.Bazooka;
	}
	
	public void AirStrikeButtonClicked()
	{
		soldierShoot.activeAmmunition = Ammunition.AmmunitionType.AirStrike;
	}
	
	/// <summary>
	/// Normal levels register zones for the map button, the HQ button, a hint area and the block
	/// from the grenade to the airstrike button. Zombie and bonus levels use the zombie pause
	/// button for the HQ zone and span the weapons from the grenade to the zombie paratrooper
	/// button.
	/// </summary>
	void SetButtonDeadZones() {
		if( ! MenuProperties.nextMissionIsZombie && MenuProperties.currentLevelType != LevelType.BonusMode ) {
			GameSettings.SetMapButtonCancelZone( CalculateDeadZone(mapButton) ) ;
			GameSettings.SetHQButtonCancelZone( CalculateHqDeadZone(hqButton) ) ;
			GameSettings.SetHintButtonCancel(CalculateSpecialWeaponCancelZone(ParatrooperButton, ParatrooperButton));
			GameSettings.SetSpecialWeaponCancel(CalculateSpecialWeaponCancelZone(grenadeButton, airstrikeButton));
			GameSettings.SetHintButtonCancel(CalculateSpecialWeaponCancelZone(SpeedBoostButton, MedikitButton));
		}
		else {
			GameSettings.SetHintButtonCancel(CalculateSpecialWeaponCancelZone(SpeedBoostButton, MedikitButton));
			GameSettings.SetHQButtonCancelZone( CalculateHqDeadZone( zombiePauseButton ) ) ;
			GameSettings.SetSpecialWeaponCancel(CalculateSpecialWeaponCancelZone(grenadeButton, ParatrooperButton_Zombie));
		}
	}

	/// <summary>
	/// Projects the button's TopLeft and BottomRight corners through this component's transform and
	/// the button's render camera into screen pixels. Only the size is kept: the rect sits at (0,
	/// 0) and each side is the on-screen extent times (local scale + 0.215), so an 80-pixel-wide
	/// button at scale 1 gives a width of 97.2.
	/// </summary>
	private Rect CalculateDeadZone( Transform buttonTransform )
	{
		Vector3 topLeft_old = buttonTransform.GetComponent<UIActionBtn>().TopLeft;
		// convert from local coordinates to world coordinateds of the gui camera
		Vector3 topLeft_world = buttonTransform.GetComponent<UIActionBtn>().renderCamera.WorldToScreenPoint( transform.TransformPoint( topLeft_old ) );
		
		Vector2 topLeft = new Vector2( topLeft_world.x, topLeft_world.y ) ;
		
		Vector3 bottomRight_old = buttonTransform.GetComponent<UIActionBtn>().BottomRight;
		// convert from local coordinates to world coordinateds of the gui camera
		Vector3 bottomRight_world = buttonTransform.GetComponent<UIActionBtn>().renderCamera.WorldToScreenPoint( transform.TransformPoint( bottomRight_old ) );
		
		Vector2 bottomRight = new Vector2( bottomRight_world.x, bottomRight_world.y ) ;
		
		Rect buttonRect = new Rect( 0.0f, 0.0f, ( buttonTransform.localScale.x + 0.215f ) * Mathf.Abs( bottomRight.x - topLeft.x ), ( buttonTransform.localScale.y + 0.215F ) * Mathf.Abs( bottomRight.y - topLeft.y ) );
		
		return buttonRect;
	}

	/// <summary>
	/// Keeps the size and sets y so the rect ends at Screen.height; on a 1024-pixel-high screen a
	/// 97-pixel rect gets y = 927.
	/// </summary>
	Rect CalculateHqDeadZone( Transform buttonTransform )
	{
		Rect buttonRect=CalculateDeadZone( buttonTransform );
		buttonRect.y=Screen.height - buttonRect.height;
		return buttonRect;
	}

	/// <summary>
	/// Spans from the first button's TopLeft to the second button's BottomRight, each projected
	/// through its own button's transform. It adds 30 pixels below and 60 to the width: corners
	/// (800, 300) and (950, 100) give Rect(800, 70, 210, 230), whose top edge is still at 300.
	/// </summary>
	private Rect CalculateSpecialWeaponCancelZone(Transform topLeftButton, Transform bottomRightButton)
	{
		Vector3 topLeft_old = topLeftButton.GetComponent<UIActionBtn>().TopLeft;
		// convert from local coordinates to world coordinateds of the gui camera
		Vector3 topLeft_world = topLeftButton.GetComponent<UIActionBtn>().renderCamera.WorldToScreenPoint(topLeftButton.TransformPoint(topLeft_old));
		Vector2 topLeft = new Vector2(topLeft_world.x, topLeft_world.y);
		
		Vector3 bottomRight_old = bottomRightButton.GetComponent<UIActionBtn>().BottomRight;
		// convert from local coordinates to world coordinateds of the gui camera
		Vector3 bottomRight_world = bottomRightButton.GetComponent<UIActionBtn>().renderCamera.WorldToScreenPoint(bottomRightButton.TransformPoint(bottomRight_old));
		Vector2 bottomRight = new Vector2(bottomRight_world.x, bottomRight_world.y);
		
		Rect buttonRect = new Rect(topLeft.x, bottomRight.y - 30, Mathf.Abs(topLeft.x - bottomRight.x) + 60, Mathf.Abs(topLeft.y - bottomRight.y) + 30);
		
		return buttonRect;
	}
	
	/// <summary>
	/// Clamps only from above; values at or under 99 pass through unchanged.
	/// </summary>
	private int LimitAmmo( int ammoCount )
	{
		if ( ammoCount > MAX_SHOWN_AMMO )
			return MAX_SHOWN_AMMO ;
		else 
			return ammoCount ;
	}
	
	/// <summary>
	/// Clears all three count texts and the square, then decides whether the "BtnToShop" shortcut
	/// appears. It stays off before the first level (nextLevel 0) and in car missions unless
	/// MM.isGetItemAtOnce() is true; otherwise it is shown, outside boot camp with the warning
	/// flicker on too. ChannelTag picks which of the two shortcut renderers is visible.
	/// </summary>
	private void DisableGrenadeIcon()
	{
		SetButtonToDisableState(grenadeButton);
		grenadeAmmoText.Text = string.Empty;
		grenadeAmmoTempText.Text = string.Empty;
		grenadeAmmoTextPlus.Text = string.Empty;
		grenadeAmmoSquare.renderer.enabled = false;
		
		Transform tf = grenadeButton.FindChild("BtnToShop");
		if (tf != null) {
			if ( MenuProperties.nextLevel > 0 ) {
				if (  MenuProperties.isCarMission()  && !MM.isGetItemAtOnce() ) {
					tf.gameObject.SetActive(false);
				} else {
					if ( ! Application.loadedLevelName.Equals( GameSettings.bootCampSceneName ) ) {
						grenadeButton.FindChild("WarningFlicker").gameObject.SetActive( true ) ;
					}
					tf.gameObject.SetActive(true);
					if (AndroidToU3DUIMsgCtrl.ChannelTag.Equals("true")) {
						tf.renderer.enabled = true;
						tf.FindChild("BtnToShop_New").renderer.enabled = false;
					} else {
						tf.renderer.enabled = false;
						tf.FindChild("BtnToShop_New").renderer.enabled = true;
					}
				}
			} else {
				tf.gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Puts the button back into the normal state, writes the clamped counts, and turns off the
	/// shop shortcut, since the weapon has stock again.
	/// </summary>
	private void EnableGrenadeIcon()
	{
		SetButtonToNormalState(grenadeButton);
		grenadeAmmoText.Text = LimitAmmo(grenadeammoAmount).ToString();
		grenadeAmmoTempText.Text = LimitAmmo(grenadeammoAmountTemp).ToString();
		grenadeAmmoTextPlus.Text = "+";
		grenadeAmmoSquare.renderer.enabled = true;
		
		Transform tf = grenadeButton.FindChild("BtnToShop");
		if (tf != null) {
			tf.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Same rules as DisableGrenadeIcon, except that the shop shortcut may also appear before the
	/// first level when MenuProperties.canBuyBazookaInBootCamp is set.
	/// </summary>
	public void DisableBazookaIcon()
	{
		SetButtonToDisableState(bazookaButton);
		bazookaAmmoText.Text = string.Empty;
		bazookaAmmoTempText.Text = string.Empty;
		bazookaAmmoTextPlus.Text = string.Empty;
		bazookaAmmoSquare.renderer.enabled = false;
		
		Transform tf = bazookaButton.FindChild("BtnToShop");
		if (tf != null) {
			if ( (MenuProperties.nextLevel > 0) || MenuProperties.canBuyBazookaInBootCamp ) {
				if (  MenuProperties.isCarMission() && !MM.isGetItemAtOnce() ) {
					tf.gameObject.SetActive(false);
				} else {
					if ( ! Application.loadedLevelName.Equals( GameSettings.bootCampSceneName ) ) {
						bazookaButton.FindChild("WarningFlicker").gameObject.SetActive( true ) ;
					}
					tf.gameObject.SetActive(true);
					if (AndroidToU3DUIMsgCtrl.ChannelTag.Equals("true")) {
						tf.renderer.enabled = true;
						tf.FindChild("BtnToShop_New").renderer.enabled = false;
					} else {
						tf.renderer.enabled = false;
						tf.FindChild("BtnToShop_New").renderer.enabled = true;
					}
				}
			} else {
				tf.gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Mirrors EnableGrenadeIcon for the bazooka.
	/// </summary>
	private void EnableBazookaIcon()
	{
		SetButtonToNormalState(bazookaButton);
		bazookaAmmoText.Text = LimitAmmo(bazookaammoAmount).ToString();
		bazookaAmmoTempText.Text = LimitAmmo(bazookaammoAmountTemp).ToString();
		bazookaAmmoTextPlus.Text = "+";
		bazookaAmmoSquare.renderer.enabled = true;
		
		Transform tf = bazookaButton.FindChild("BtnToShop");
		if (tf != null) {
			tf.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Mirrors DisableGrenadeIcon for the airstrike, with the same nextLevel &gt; 0 rule.
	/// </summary>
	private void DisableAirStrikeIcon()
	{
		SetButtonToDisableState(airstrikeButton);
		airstrikeAmmoText.Text = string.Empty;
		airstrikeAmmoTempText.Text = string.Empty;
		airstrikeAmmoTextPlus.Text = string.Empty;
		airstrikeAmmoSquare.renderer.enabled = false;
		
		Transform tf = airstrikeButton.FindChild("BtnToShop");
		if (tf != null) {
			if ( MenuProperties.nextLevel > 0 ) {
				if (  MenuProperties.isCarMission() && !MM.isGetItemAtOnce() ) {
					tf.gameObject.SetActive(false);
				} else {
					if ( ! Application.loadedLevelName.Equals( GameSettings.bootCampSceneName ) ) {
						airstrikeButton.FindChild("WarningFlicker").gameObject.SetActive( true ) ;
					}
					tf.gameObject.SetActive(true);
					if (AndroidToU3DUIMsgCtrl.ChannelTag.Equals("true")) {
						tf.renderer.enabled = true;
						tf.FindChild("BtnToShop_New").renderer.enabled = false;
					} else {
						tf.renderer.enabled = false;
						tf.FindChild("BtnToShop_New").renderer.enabled = true;
					}
				}
			} else {
				tf.gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Mirrors EnableGrenadeIcon for the airstrike.
	/// </summary>
	private void EnableAirStrikeIcon()
	{
		SetButtonToNormalState(airstrikeButton);
		airstrikeAmmoText.Text = LimitAmmo(airstrikeammoAmount).ToString();
		airstrikeAmmoTempText.Text = LimitAmmo(airstrikeammoAmountTemp).ToString();
		airstrikeAmmoTextPlus.Text = "+";
		airstrikeAmmoSquare.renderer.enabled = true;
		
		Transform tf = airstrikeButton.FindChild("BtnToShop");
		if (tf != null) {
			tf.gameObject.SetActive(false);
		}
	}
	
	void SetButtonToDisableState(Transform buttonToSet)
	{
		UIActionBtn button = buttonToSet.GetComponent<UIActionBtn>();
		button.SetControlState(UIButton.CONTROL_STATE.DISABLED);
	}
	
	void SetButtonToNormalState(Transform buttonToSet)
	{
		UIActionBtn button = buttonToSet.GetComponent<UIActionBtn>();
		button.SetControlState(UIButton.CONTROL_STATE.NORMAL);
	}
	
	void SetButtonColorToGrey(Transform buttonToSet)
	{
		UIActionBtn button = buttonToSet.GetComponent<UIActionBtn>();
		button.SetColor(buttonDisableColor);
	}
	
	/// <summary>
	/// Sets the tint to Color.gray.
	/// </summary>
	void SetButtonColorToNormal(Transform buttonToSet)
	{
		UIActionBtn button = buttonToSet.GetComponent<UIActionBtn>();
		button.SetColor(Color.gray);
	}

	public void HideMapMarkers()
	{
		 // A near-zero scale makes the markers invisible while their objects stay active.
		 markersParent.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
	}
	
	/// <summary>
	/// Restores x and y to 1 and sets z to -10.
	/// </summary>
	public void ShowMapMarkers()
	{
		markersParent.localScale = new Vector3(1.0f, 1.0f, -10.0f);
	}

	/// <summary>
	/// Animated showing waits until hasTimerBeenShown; instant showing moves the clock and glow to
	/// their show positions right away.
	/// </summary>
	private void ShowMissionTimer(bool useAnimation)
	{
		if (useAnimation) {
			if (hasTimerBeenShown) {
				iTween.MoveTo(timerClock.gameObject, iTween.Hash("position", timerClockShowPosition, "time", 0.5f, "ignoretimescale", true));
				iTween.MoveTo(timerGlow.gameObject, iTween.Hash("position", timerGlowShowPosition, "time", 0.5f, "ignoretimescale", true));
			}
		} else {
			timerClock.position = timerClockShowPosition;
			timerGlow.position = timerGlowShowPosition;
		}
	}
	
	/// <summary>
	/// Returns early in zombie and bonus modes, where Start never records the timer positions.
	/// </summary>
	public void HideMissionTimer(bool useAnimation)
	{
		if (MenuProperties.nextMissionIsZombie || MenuProperties.currentLevelType == LevelType.BonusMode) {
			return;
		}
		if (useAnimation) {
			if (hasTimerBeenShown) {
				iTween.MoveTo(timerClock.gameObject, iTween.Hash("position", timerClockHidePosition, "time", 0.5f, "ignoretimescale", true));
				iTween.MoveTo(timerGlow.gameObject, iTween.Hash("position", timerGlowHidePosition, "time", 0.5f, "ignoretimescale", true));
			}
		} else {
			timerClock.position = timerClockHidePosition;
			timerGlow.position = timerGlowHidePosition;
		}
	}
	
	/// <summary>
	/// After this, show and hide positions are equal, so later show calls leave the timer hidden.
	/// </summary>
	public void SetMissionTimerToPermanentHidden()
	{
		timerClockShowPosition = timerClockHidePosition;
		timerGlowShowPosition = timerGlowHidePosition;
	}

	/// <summary>
	/// Ignores repeats and anything at or above LimitToShowMissionTimer. It formats minutes and
	/// zero-padded seconds, so 125 becomes "2:" and "05". The clock gets a punch on each whole
	/// minute above zero (120 yes, 0 no).
	/// </summary>
	public void UpdateMissionTimerTime(int newTime)
	{
		if (newTime == missionTimeAmount) {
			return;
		}
		
		missionTimeAmount = newTime;
		
		if (newTime < GameSettings.LimitToShowMissionTimer) {
			timerClockMinutesText.Text = (newTime / 60).ToString() + ":";

			if (newTime % 60 < 10) {
				timerClockSecondsText.Text = "0" + (newTime % 60).ToString();
			} else {
				timerClockSecondsText.Text = (newTime % 60).ToString();
			}

			if ((newTime % 60) == 0 && (newTime / 60) > 0) {
				iTween.PunchScale( timerClock.gameObject, new Vector3(1.7f, 1.7f, 1.7f), 1.2f);
			}
			
			// For non-negative times this means under 30 seconds. Each new value then beeps,
			// triggers the level music action, scales the glow in from 4.5 and pulses both texts
			// between red and white.
			if ((newTime / 60) < 1 && (newTime % 60) < 30) {
				if (levelMusic != null) {
					levelMusic.TriggerAction();
				}

				AudioSource.PlayClipAtPoint(timerBeep, Vector3.zero, GameSettings.audioEffectVolume);
				iTween.ScaleFrom(timerGlow.gameObject, iTween.Hash("scale", new Vector3(4.5f, 4.5f, 4.5f), "time", 0.9f, "easetype", "easeInOutQuad", "ignoretimescale", true));
				
				FadeText.Do(timerClockSecondsText, EZAnimation.ANIM_MODE.PingPong, Color.red, Color.white, EZAnimation.GetInterpolator(EZAnimation.EASING_TYPE.Sinusoidal), 0.9f, 0, null, null);
				FadeText.Do(timerClockMinutesText, EZAnimation.ANIM_MODE.PingPong, Color.red, Color.white, EZAnimation.GetInterpolator(EZAnimation.EASING_TYPE.Sinusoidal), 0.9f, 0, null, null);
			}
			
			// The first qualifying time brings the timer in, but only while the button HUD is
			// visible; otherwise it waits for a later update.
			if (!hasTimerBeenShown && currentState == InGameButtonState.ButtonsOnly) {
				hasTimerBeenShown = true;
				ShowMissionTimer(true);
			}
			
			if (newTime < GameSettings.LimitToAnimateMissionTimer && !hasTimerAnimateStarted) {
				hasTimerAnimateStarted = true;
			}
			
			// At zero the map markers are hidden as well.
			if (newTime == 0) {
				HideMapMarkers();
			}
		}
	}
	
	public InGameButtonState GetCurrentState()
	{
		return currentState;
	}

	public Vector3 GetHidePos()
	{
		return hidePos;
	}
	
	/// <summary>
	/// Calling it switches on tutorial mode, so hiding and showing the buttons also move this box.
	/// </summary>
	public void SetTutorialTextBox(Transform tutorialTextBox)
	{
		isTutorial = true;
		this.tutorialTextBox = tutorialTextBox;
	}
	
	/// <summary>
	/// Returns false without touching anything when no "Features" object exists. Otherwise it
	/// caches the Paratroopers component, hides the medikit and speed boost in car missions or
	/// writes their command point prices, and writes the paratrooper's medal price.
	/// </summary>
	bool initQuickBuyButton() {
		GameObject featureHandle = GameObject.FindGameObjectWithTag( "Features" ) ;
		if ( featureHandle != null ) {
				paraHandle = featureHandle.GetComponent<Paratroopers>() ;
			if ( MenuProperties.isCarMission() ) {
				if (MedikitButton != null) {
					MedikitButton.gameObject.SetActive( false ) ;
				}
				if (SpeedBoostButton != null) {
					SpeedBoostButton.gameObject.SetActive( false ) ;
				}
			} else {
				if (MedikitButton != null) {
					MedikitButton.FindChild( "Price" ).GetComponent<SpriteText>().Text = ShopInventory.GetItem(ItemBase.ItemName.Medipack).GetPrice().cpPrice.ToString();
				}
				if (SpeedBoostButton != null) {
					SpeedBoostButton.FindChild( "Price" ).GetComponent<SpriteText>().Text = ShopInventory.GetItem(ItemBase.ItemName.SpeedBoost).GetPrice().cpPrice.ToString();
				}
			}

			if (ParatrooperButton != null) {
				ParatrooperButton.FindChild( "Price" ).GetComponent<SpriteText>().Text = ShopInventory.GetItem(ItemBase.ItemName.Paratrooper).GetPrice().medalPrice.ToString();
			}
			
			return true ;
		} else {
			return false ;
		}
	}
	
	/// <summary>
	/// Returns early in zombie, boot camp, car and bonus levels. Otherwise it counts living
	/// Soldier-tagged objects that have a CharacterBase and shows the paratrooper button while
	/// there are fewer than the paratrooper maximum (for example 3 alive against a maximum of 4).
	/// </summary>
	public void checkQuickBuyButton()
	{
		if ( MenuProperties.nextMissionIsZombie
		     || Application.loadedLevelName == GameSettings.bootCampSceneName
		     || MenuProperties.isCarMission()
		     || MenuProperties.currentLevelType == LevelType.BonusMode ) {
			return ;
		}
		
		GameObject[] soldiers = GameObject.FindGameObjectsWithTag( "Soldier" ) ;
		bool showButton = false ;
		if( ! bHideAllButton ) {
			int soldierCount = 0 ;
			for( int i = 0 ; i < soldiers.Length ; i++ ) {
				if( soldiers[i].GetComponent<CharacterBase>() != null && !soldiers[i].GetComponent<CharacterBase>().isDead ) {
					soldierCount++;
				}
			}
			if ( paraHandle != null ) {
				if ( soldierCount < paraHandle.GetMaxSoldierCount() ) {
					showButton = true ;
				}
			} else {
				initQuickBuyButton() ;
			}
		} else {
			showButton = false ;
		}
		
		ShowParatrooperButton( showButton ) ;
	}
	
	/// <summary>
	/// Car missions and tutorials override the request and keep the button off.
	/// </summary>
	void ShowMedikitButton( bool bShow ) {
		if ( MedikitButton != null ) {
			if( MenuProperties.isCarMission() || MenuProperties.isNextMissionTutorial ) {
				bShow = false ;
			}
			MedikitButton.gameObject.SetActive( bShow ) ;
		}
	}
	
	void ShowSpeedBoostButton( bool bShow ) {
		if ( SpeedBoostButton != null ) {
			if( MenuProperties.isCarMission() || MenuProperties.isNextMissionTutorial ) {
				bShow = false ;
			}
			SpeedBoostButton.gameObject.SetActive( bShow ) ;
		}
	}
	
	void ShowParatrooperButton( bool bShow ) {
		if ( ParatrooperButton != null ) {
			ParatrooperButton.gameObject.SetActive( bShow ) ;
		}
	}
	
	/// <summary>
	/// Lowers the counter, refreshes the "( n/5 )" text and re-enables the zombie paratrooper
	/// button, since the count is now below 5.
	/// </summary>
	public void DecreaseParatrooperCurrent( ) {
		ParatrooperCurrent -- ;
		ParatrooperNumber.Text = "( " + ParatrooperCurrent + "/5 )" ;
		ParatrooperButton_Zombie.GetComponent<UIActionBtn>().SetControlState( UIButton.CONTROL_STATE.NORMAL );
	}
	
	/// <summary>
	/// Callback named in setRebuyItem below; the purchase is retried only when the result is true.
	/// </summary>
	public void QuickBuyParatrooperCall( bool result ) {
		if ( result ) {
			QuickBuyParatrooper() ;
		} 
	}
	
	/// <summary>
	/// Finds the Paratroopers component on demand, then buys one paratrooper while fewer than 5 are
	/// current. statParam joins the command point price, "|0|" and the stage code, so a price of 20
	/// at level 7 with 2 stars gives "20|0|72".
	/// </summary>
	public void QuickBuyParatrooper() {
		if ( paraHandle == null ) {
				GameObject featureHandle = GameObject.FindGameObjectWithTag( "Features" ) ;
				paraHandle = featureHandle.GetComponent<Paratroopers>() ;
		}

		if ( ParatrooperCurrent < 5 ) {
			int  levelindex = MenuProperties.nextLevel;
			int  stars = LevelStatics.GetLevelStars();
			string statParam = string.Empty + ShopInventory.GetItem(ItemBase.ItemName.Paratrooper).GetPrice().cpPrice + "|0|" + (levelindex * 10 + stars);
			// A failed purchase registers a rebuy with the shop, which later calls
			// QuickBuyParatrooperCall by name; a successful one clears any pending rebuy and sends
			// the analytics events.
			if ( ! BuyParatrooper( 1 ) ) {
				ShopInventory.setRebuyItem( ItemBase.ItemName.Paratrooper, this, "QuickBuyParatrooperCall", statParam, true, 1 ) ;
			} else {
				ShopInventory.resetRebuy() ;
				// statistic add item buy
				Statistics.sendSuc(Statistics.Event_MainID_BtnClick, ItemBase.ItemName.Paratrooper.ToString(), statParam);
				
				// Talking Data
				if (MM.useTalkingdata ())
                {
					Dictionary<string, object> _paraExt = new Dictionary<string, object>();
					_paraExt.Add(TextManager.GetText("STATISTICS_PRICE_CP"), string.Empty + ShopInventory.GetItem(ItemBase.ItemName.Paratrooper).GetPrice().cpPrice);
					_paraExt.Add(TextManager.GetText("STATISTICS_MISSION"), TextManager.GetText("STATISTICS_MISSION")+levelindex+TextManager.GetText("STATISTICS_DIFFICULT") + stars );
					TalkingDataGA.OnEvent(TextManager.GetText("STATISTICS_CLICK") + "_" + ItemBase.ItemName.Paratrooper.ToString(), _paraExt);
			}
		    }
		} else {
			Debug.Log("你拥有伞兵的数量已经满了 "+ParatrooperCurrent);
		}

		// Refreshed on every path, including the full and failed cases.
		ParatrooperNumber.Text = "( " + ParatrooperCurrent + "/5 )" ;
	}
	
	/// <summary>
	/// Checks affordability against the player's dog tags and deducts the medal price. Then it
	/// calls in a paratrooper, records the purchase with LevelEndCheck when a "LevelEnd" object
	/// exists, re-evaluates the quick-buy button and counts the purchase.
	/// </summary>
	bool BuyParatrooper(int yIncreaseFactor) {
		ShopItem item = ShopInventory.GetItem(ItemBase.ItemName.Paratrooper);
		if (item.CanPlayerAfford(0, DogTags.GetDogTags())) {
			DogTags.ReduceDogTags(item.GetPrice().medalPrice);
			Debug.Log(ParatrooperTotal+" QuickBuyParatrooper() :: 开始降落伞兵");
			paraHandle.CallParatrooper(yIncreaseFactor);
			if ( GameObject.FindGameObjectWithTag( "LevelEnd" ) ) {
				LevelEndCheck levelEndCheck  = GameObject.FindGameObjectWithTag( "LevelEnd" ).GetComponent<LevelEndCheck>() ;
				levelEndCheck.AddInGameBoughtToFlurry( ItemBase.ItemName.Paratrooper.ToString().ToUpper() );
			} else {
				Debug.LogError( "Not Found \" LevelEnd \"");
			}
			checkQuickBuyButton();
			ParatrooperTotal ++ ;
			ParatrooperCurrent ++ ;
			// The shared shop price grows by half the original price per purchase: with an
			// original of 10 it becomes 15, 20, 25 and 30 after the first four buys and stays
			// there. The int cast truncates, so an original of 15 becomes 22 after one buy.
			if( ParatrooperTotal < 5 ) {
				ShopInventory.GetItem(ItemBase.ItemName.Paratrooper).SetPrice(0, (int)(OriginalParatrooperPrice*(0.5f * ParatrooperTotal + 1.0f))) ;
			}
			if( ParatrooperCurrent == 5 ) {
				ParatrooperButton_Zombie.GetComponent<UIActionBtn>().SetControlState( UIButton.CONTROL_STATE.DISABLED );
			}
			transform.FindChild("QuickBuyButton/ParatrooperButton/Price").GetComponent<SpriteText>().Text = ShopInventory.GetItem(ItemBase.ItemName.Paratrooper).GetPrice().medalPrice.ToString() ;
			return true;
		}
		Debug.Log(" 降落伞兵   金币不足");
		return false;
	}

	/// <summary>
	/// Grants paratroopers without charging: the counter is set to count rather than increased, and
	/// ParatrooperTotal is untouched, so the price does not change. With delay it waits 1.5 seconds
	/// and calls them in one by one; without it the object named "SwapPoint_soldier" creates them
	/// all at once.
	/// </summary>
	public IEnumerator PresentedParatrooper(int count, bool delay) {
		// A zero-second wait still defers the rest to a later frame, after the current Start has
		// finished.
		yield return new WaitForSeconds ( 0.0f );
		ParatrooperCurrent = count;
		if(ParatrooperCurrent >= 5) {
			ParatrooperButton_Zombie.GetComponent<UIActionBtn>().SetControlState( UIButton.CONTROL_STATE.DISABLED );
		}
		ParatrooperNumber.Text = "( " + ParatrooperCurrent + "/5 )" ;

		if (delay) {
			yield return new WaitForSeconds(1.5f);
			for (int i = 0; i < count; i++) {
				paraHandle.CallParatrooper(1);
			}
		} else {
			SwapPoint swapPoint = GameObject.Find("SwapPoint_soldier").GetComponent<SwapPoint>();
			swapPoint.CreateParatrooper(count);
		}
	}

	/// <summary>
	/// BuyParatrooper changes the price on the shared shop item, so it is reset to the original
	/// here; zombie missions reset it even when nothing was bought.
	/// </summary>
	void OnDestroy() {
		if ( MenuProperties.nextMissionIsZombie || ParatrooperTotal > 0 ) {
			ShopInventory.GetItem( ItemBase.ItemName.Paratrooper ).SetPrice( 0 , OriginalParatrooperPrice ) ;
		}
	}

	/// <summary>
	/// Redraws only when the value changes; zero clears the text.
	/// </summary>
	public void UpdateSpeedBoostCount(int newTime)
	{
		if (SpeedBoostCountdown != newTime) {
			SpeedBoostCountdown = newTime;
			if (SpeedBoostCountdownText != null) {
				if ( SpeedBoostCountdown == 0 ) {
					SpeedBoostCountdownText.Text = string.Empty ;
				} else {
					SpeedBoostCountdownText.Text = "" + SpeedBoostCountdown ;
				}
			}
		}
	}
	
	/// <summary>
	/// Any exception while reading the camera target (no main camera or no CameraFollowTarget)
	/// leaves soldier null, and CheckCircum then retries on each tick. The object lists are
	/// snapshots: objects spawned later are not included, and destroyed entries later compare equal
	/// to null.
	/// </summary>
	void InitCheckObjects()
	{
		try {
			soldier = Camera.main.GetComponent<CameraFollowTarget>().target;
		} catch {
			return;
		}
		
		mineObjs = GameObject.FindGameObjectsWithTag("Mine");
		if (mineObjs != null && mineObjs.Length > 0) {
			canCheckMine = true;
		}
		
		GameObject[] structures = GameObject.FindGameObjectsWithTag("EnemyDestructibleBuilding");
		GameObject[] technicalStructures = GameObject.FindGameObjectsWithTag("Technical");
		GameObject[] tankStructures = GameObject.FindGameObjectsWithTag("Tank");
		
		// The three tag lists are concatenated in order; 2 buildings, 1 technical and 3 tanks give
		// 6 entries, with the tanks at indices 3 to 5.
		VehicleBuilding = new GameObject[structures.Length+technicalStructures.Length+tankStructures.Length];
		structures.CopyTo(VehicleBuilding, 0);
		technicalStructures.CopyTo(VehicleBuilding, structures.Length);
		tankStructures.CopyTo(VehicleBuilding, structures.Length+technicalStructures.Length);
		
		if (VehicleBuilding != null && VehicleBuilding.Length > 0) {
			canCheckVehicleBuilding = true;
		}
		
		enemys = GameObject.FindGameObjectsWithTag("Enemy");
		if (enemys != null && enemys.Length > 0) {
			canCheckEnemys = true;
		}
	}
	
	/// <summary>
	/// Runs every 0.5 seconds. Each mine or vehicle/building loop stops at the first object found
	/// within distanceRange, which is not necessarily the nearest one; it turns the hint on once
	/// and turns it off when nothing was found in range.
	/// </summary>
	void CheckCircum()
	{
		if (soldier == null) {
			InitCheckObjects();
			return;
		}
		
		float distance = 1000f;
		float minMineDis = 1000f;
		float minVBDis = 1000f;
		float minEnemyDis = 1000f;
		
		if (canCheckMine) {
			for(int i=0;i<mineObjs.Length;i++){
				if (mineObjs[i] != null ) {
					distance = Vector3.Distance(mineObjs[i].transform.position, soldier.position);
					if (distance < minMineDis && distance < distanceRange) {
						minMineDis = distance;
						if (!playGrenadeAnima) {
							PlayBtnAnimation(1, true);
							playGrenadeAnima = true;
						}
						break;
					}
				}
			}
			
			if (minMineDis >= distanceRange)
				if (playGrenadeAnima) {
					Debug.Log ("stop:"+minMineDis+";"+distanceRange+";"+playGrenadeAnima);
					PlayBtnAnimation(1, false);
					playGrenadeAnima = false;
				}
		}
		
		// Same pattern as the mines, driving the bazooka button (index 2).
		if (canCheckVehicleBuilding) {
			for (int i=0; i<VehicleBuilding.Length; i++) {
				if (VehicleBuilding[i] != null) {
					distance = Vector3.Distance(VehicleBuilding[i].transform.position, soldier.position);
					if (distance < minVBDis && distance < distanceRange) {
						minVBDis = distance;
						if (!playBazookaAnima) {
							PlayBtnAnimation(2, true);
							playBazookaAnima = true;
						}
						break;
					}
				}
			}
		}
		
		if (minVBDis >= distanceRange)
			if (playBazookaAnima) {
				Debug.Log ("stop:"+minVBDis+";"+distanceRange+";"+playBazookaAnima);
				PlayBtnAnimation(2, false);
				playBazookaAnima = false;
			}
		
		// Counts enemies within range. The airstrike hint starts when a sixth one is counted, and
		// the loop stops there at that moment; once the hint is on, the whole list is counted, and
		// it is turned off when the count falls to 5 or fewer. Six enemies in range turn it on,
		// five on the next tick turn it off.
		int enemyCount = 0;
		if (canCheckEnemys) {
			for (int i=0; i<enemys.Length; i++) {
				if (enemys[i] != null) {
					distance = Vector3.Distance(enemys[i].transform.position, soldier.position);
					if (distance < distanceRange)
						enemyCount++;
					if (distance < distanceRange) {
						minEnemyDis = distance;
						if (!playAirstrikeAnima && enemyCount > 5) {
							PlayBtnAnimation(3, true);
							playAirstrikeAnima = true;
							break;
						}
					}
				}
			}
		}
		if (enemyCount <= 5)
			if (playAirstrikeAnima) {
				Debug.Log ("stop:"+minEnemyDis+";"+distanceRange+";"+playAirstrikeAnima);
				PlayBtnAnimation(3, false);
				playAirstrikeAnima = false;
			}
	}
	
	/// <summary>
	/// Index 1 is the grenade, 2 the bazooka and 3 the airstrike; other values do nothing. Starting
	/// shows the "Hint" child when the weapon has permanent or temporary ammo and the
	/// "WarningFlicker" child when it has none; stopping only hides "Hint".
	/// </summary>
	public void PlayBtnAnimation(int index, bool play) {
		int ammoCount = 0;
		
		switch (index) {
		case 1:
			ammoCount =  PlayerInventory.GetAmount (ItemBase.ItemName.Grenade) + PlayerInventory.GetAmount (ItemBase.ItemName.Grenade_Temp);
			if (play) {
				if (ammoCount > 0) {
					grenadeButton.FindChild("Hint").gameObject.SetActive(true);
				} else {
					grenadeButton.FindChild("WarningFlicker").gameObject.SetActive(true);
				}
			} else {
				grenadeButton.FindChild("Hint").gameObject.SetActive(false);
			}
			break;
		case 2:
			ammoCount =  PlayerInventory.GetAmount (ItemBase.ItemName.Bazooka) + PlayerInventory.GetAmount (ItemBase.ItemName.Bazooka_Temp);
			if (play) {
				if (ammoCount > 0) {
					bazookaButton.FindChild("Hint").gameObject.SetActive(true);
				} else {
					bazookaButton.FindChild("WarningFlicker").gameObject.SetActive(true);
				}
			} else {
				bazookaButton.FindChild("Hint").gameObject.SetActive(false);
			}
			break;
		case 3:
			ammoCount =  PlayerInventory.GetAmount (ItemBase.ItemName.AirStrike) + PlayerInventory.GetAmount (ItemBase.ItemName.AirStrike_Temp);
			if (play) {
				if (ammoCount > 0) {
					airstrikeButton.FindChild("Hint").gameObject.SetActive(true);
				} else {
					airstrikeButton.FindChild("WarningFlicker").gameObject.SetActive(true);
				}
			} else {
				airstrikeButton.FindChild("Hint").gameObject.SetActive(false);
			}
			break;
		}
	}
}
