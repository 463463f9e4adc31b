/*
 * Runs the squad screen shown before a mission. It builds the active roster of soldier data and
 * places up to four soldier models, plus any equipped specialists, under fixed slot transforms. It
 * slides a 2D button layer and a 3D soldier layer in and out with iTween. Four toggle buttons
 * (specialist, upgrade, uniform, item) each either hide the 2D layer and open a selection panel,
 * or slide the open panel away, destroy it after a delay and bring the 2D layer back. A 0.4 second
 * lock blocks rapid presses. The forward button either starts the level at once or first shows a
 * purchase popup, chosen from the level number, the play count and random rolls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One live instance is published through a static field set in Awake, so other scripts reach it
/// through GetInstance instead of holding a reference.
/// </summary>
public class SquadLogic : MonoBehaviour
{
	/// <summary>
	/// Start reads its TopBarLogic component, and GotoGame later switches that to the loading
	/// state.
	/// </summary>
	public GameObject topBar;

	/// <summary>
	/// Prefab instantiated by Create3DSoldiers once for each roster entry that is not dead.
	/// </summary>
	public Transform levelStartSoldier;

	/// <summary>
	/// Specialist prefabs. Create3DSoldiers instantiates one into the fourth slot when the player
	/// owns at least one of that type and its SpecialData entry is marked in use.
	/// </summary>
	public Transform deltaForce;

	public Transform machineGunner;

	public Transform medic;

	public Transform airborne;

	public Transform grenadier;

	public Transform flamer;

	public Transform gatlingGunner;

	/// <summary>
	/// Label prefab placed above each soldier: its texture is set to the soldier's rank, and its
	/// child SpriteText shows the soldier's name.
	/// </summary>
	public Transform rank;

	/// <summary>
	/// Optional. When set, its RandomIdleAnimation component is reset before models are built and
	/// receives every created soldier and specialist.
	/// </summary>
	public GameObject randomIdleAnimation;

	/// <summary>
	/// The 2D button layer. Start snaps it below the screen, and Show2DObjects slides it to (0, 0,
	/// 220).
	/// </summary>
	public Transform twoDeeElements;

	/// <summary>
	/// The 3D soldier layer. It is shown at the origin and hidden by moving it to hide3DPosition.
	/// </summary>
	public Transform threeDeeElements;

	/// <summary>
	/// A fresh copy of each selection prefab is instantiated every time its panel opens.
	/// </summary>
	public Transform specialistSelectionPrefab;

	public Transform upgradeSelectionPrefab;

	public Transform uniformSelectionPrefab;

	/// <summary>
	/// Live panel instances. The Show methods set them, and DestroySectionAfterDelay destroys them
	/// after the matching Hide.
	/// </summary>
	private GameObject SpecialistSelection;

	private GameObject UpgradeSelection;

	private GameObject UniformSelection;

	private GameObject ItemSelection;

	/// <summary>
	/// Four slots, one for each roster index 0 to 3. Child 0 of every slot needs a renderer,
	/// because HideShadow switches it off and the creation code switches it back on when a model
	/// lands in that slot.
	/// </summary>
	public Transform soldiersParent1;

	public Transform soldiersParent2;

	public Transform soldiersParent3;

	public Transform soldiersParent4;

	/// <summary>
	/// Indices in use: 0 and 1 for the plain soldier and grenadier, 2 for deltaForce, 3 for medic,
	/// 4 for airborne, 5 for flamer, 7 and 8 for machine gunner, 9 and 10 for gatling gunner. The
	/// array therefore needs at least 11 entries whenever a gatling gunner is shown.
	/// </summary>
	public Material[] diffuseMaterials;

	/// <summary>
	/// Applied to every model after it is parented, so the slot's own scale does not carry over.
	/// </summary>
	private readonly Vector3 soldierScale = new Vector3(1f, 1f, 1f);

	private readonly Vector3 soldiersReposition = new Vector3(0f, 20f, 170f);

	/// <summary>
	/// Panels start here when opened and slide back here when closed.
	/// </summary>
	private readonly Vector3 hide2DPosition = new Vector3(0f, 200f, 0f);

	/// <summary>
	/// Resting place of the 2D layer while it is hidden.
	/// </summary>
	private readonly Vector3 hide2DBottomPosition = new Vector3(0f, -400f, 220f);

	private readonly Vector3 hide3DPosition = new Vector3(-350f, 0f, 0f);

	/// <summary>
	/// Panels are destroyed hideDuration + 0.6 s after hiding starts, which is 1.35 s. That
	/// outlasts the 0.2 s tween delay plus the 0.75 s tween.
	/// </summary>
	private readonly float hideDuration = 0.75f;

	private readonly float showDuration = 0.75f;

	/// <summary>
	/// If it has a child named "MuteIcon", Start stores that child as SpecialistDisIcon, which is
	/// shown only while the button is disabled.
	/// </summary>
	public UIButton SpecialistButton;

	private GameObject SpecialistDisIcon;

	public Camera camera3D;

	public Transform CameraIcon;

	/// <summary>
	/// Labels for owned item counts and medal prices. Any that are unassigned are skipped rather
	/// than written.
	/// </summary>
	public SpriteText ItemAmount_Grenade;

	public SpriteText ItemAmount_Bazooka;

	public SpriteText ItemAmount_Airstrike;

	public SpriteText ItemPrice_Grenade;

	public SpriteText ItemPrice_Bazooka;

	public SpriteText ItemPrice_Airstrike;

	private AvaibleItemsCounter avaibleCounter = new AvaibleItemsCounter();

	/// <summary>
	/// Item bought by BuySelectItem. It stays in this field so the shop's rebuy callback can call
	/// BuySelectItem again for the same item.
	/// </summary>
	private ItemBase.ItemName selectItem = ItemBase.ItemName.Grenade;

	/// <summary>
	/// Slot being filled while Create3DSoldiers runs. It is set back to null when that method
	/// finishes.
	/// </summary>
	private Transform soldiersParent;

	private RandomIdleAnimation randomIdleAnimationScript;

	/// <summary>
	/// Press lock. ButtonDisableCall sets it, and EnableSelectButtons clears it 0.4 s later.
	/// </summary>
	private bool disableSelectButtons;

	/// <summary>
	/// Open or closed state of each panel, flipped by its toggle button. BackButton reads these to
	/// decide which panel to close.
	/// </summary>
	private bool isSpecialistSelectionVisible;

	private bool isUpgradeSelectionVisible;

	private bool isUniformSelectionVisible;

	private bool isItemSelectionVisibe;

	private TopBarLogic topBarLogic;

	private Camera camera;

	private Vector3 camRotation;

	/// <summary>
	/// UpdateNewItems sets newSpecialist to true when any new shop item is in the specialist
	/// category.
	/// </summary>
	public bool newSpecialist;

	public bool newUpgrade;

	public bool newUniform;

	/// <summary>
	/// Mirrors the last DisableSpecialistButton call. Show2DObjects reads it to turn the NewBadge
	/// off or on.
	/// </summary>
	private bool specialistDisabled;

	public GameObject[] avaibilityBadges;

	/// <summary>
	/// The last SquadLogic whose Awake ran.
	/// </summary>
	private static SquadLogic instance;

	public Transform backBG;

	/// <summary>
	/// Gift offer objects. SetGiftState switches them on or off from purchase flags.
	/// </summary>
	public GameObject specialBuyGelin;

	public GameObject specialBuyFlamer;

	public GameObject specialBuyMachine;

	public GameObject specialLegend;

	/// <summary>
	/// Returns null until some SquadLogic has run Awake.
	/// </summary>
	public static SquadLogic GetInstance()
	{
		return instance;
	}

	/// <summary>
	/// SetGiftState runs here rather than in Start, so the gift objects are correct before the
	/// first frame. It needs all four special objects assigned.
	/// </summary>
	private void Awake()
	{
		instance = this;
		this.SetGiftState();
	}

	/// <summary>
	/// The 2D layer is snapped below the screen without a tween, so a later Show2DObjects can slide
	/// it up from there.
	/// </summary>
	private void Start()
	{
		this.topBarLogic = this.topBar.GetComponent<TopBarLogic>();
		this.twoDeeElements.position = this.hide2DBottomPosition;
		this.camera = CameraSelector.GetPerspective();
		this.UpdateNewItems();
		this.UpdateItemAmount();
		// FindChild returns null when the child is absent. The icon is optional, and
		// DisableSpecialistButton checks for null before using it.
		Transform muteIcon = this.SpecialistButton.transform.FindChild("MuteIcon");
		if (muteIcon != null)
		{
			this.SpecialistDisIcon = muteIcon.gameObject;
		}
	}

	/// <summary>
	/// Moves the layer instantly, unlike Hide2DObjects, which tweens it there over hideDuration.
	/// </summary>
	private void StartHide2DObjects()
	{
		this.twoDeeElements.position = this.hide2DBottomPosition;
	}

	private void StartHide3DObjects()
	{
		this.threeDeeElements.position = this.hide3DPosition;
	}

	private void Hide2DObjects()
	{
		iTween.MoveTo(this.twoDeeElements.gameObject, this.hide2DBottomPosition, this.hideDuration);
	}

	private void Hide3DObjects()
	{
		iTween.MoveTo(this.threeDeeElements.gameObject, this.hide3DPosition, this.hideDuration);
	}

	/// <summary>
	/// Needs a live SpecialistSelection with a child named "Logic" that carries SpecialistsLogic.
	/// The slide waits 0.2 s while the panel's own AnimateOut plays, and the object is destroyed
	/// 1.35 s later, after the slide has ended.
	/// </summary>
	private void HideSpecialistSelection()
	{
		iTween.MoveTo(this.SpecialistSelection, iTween.Hash(new object[]
		{
			"position",
			this.hide2DPosition,
			"time",
			this.hideDuration,
			"delay",
			0.2f
		}));
		this.SpecialistSelection.transform.FindChild("Logic").GetComponent<SpecialistsLogic>().AnimateOut();
		base.StartCoroutine(this.DestroySectionAfterDelay(this.hideDuration + 0.6f, this.SpecialistSelection));
	}

	/// <summary>
	/// Same sequence as HideSpecialistSelection, except AnimateOut is called on the panel root's
	/// UpgradesSelectionUpdater.
	/// </summary>
	private void HideUpgradeSelection()
	{
		iTween.MoveTo(this.UpgradeSelection, iTween.Hash(new object[]
		{
			"position",
			this.hide2DPosition,
			"time",
			this.hideDuration,
			"delay",
			0.2f
		}));
		this.UpgradeSelection.GetComponent<UpgradesSelectionUpdater>().AnimateOut();
		base.StartCoroutine(this.DestroySectionAfterDelay(this.hideDuration + 0.6f, this.UpgradeSelection));
	}

	/// <summary>
	/// Same sequence, with UniformsScript found under the panel's "Logic" child.
	/// </summary>
	private void HideUniformSelection()
	{
		iTween.MoveTo(this.UniformSelection, iTween.Hash(new object[]
		{
			"position",
			this.hide2DPosition,
			"time",
			this.hideDuration,
			"delay",
			0.2f
		}));
		this.UniformSelection.transform.FindChild("Logic").GetComponent<UniformsScript>().AnimateOut();
		base.StartCoroutine(this.DestroySectionAfterDelay(this.hideDuration + 0.6f, this.UniformSelection));
	}

	/// <summary>
	/// Returns early when no item panel exists, so callers may close it without checking first.
	/// </summary>
	private void HideItemSelection()
	{
		if (this.ItemSelection == null)
		{
			return;
		}
		iTween.MoveTo(this.ItemSelection, iTween.Hash(new object[]
		{
			"position",
			this.hide2DPosition,
			"time",
			this.hideDuration,
			"delay",
			0.2f
		}));
		this.ItemSelection.transform.FindChild("Logic").GetComponent<ItemShopScript>().AnimateOut();
		base.StartCoroutine(this.DestroySectionAfterDelay(this.hideDuration + 0.6f, this.ItemSelection));
	}

	/// <summary>
	/// The toggle buttons use a 0.5 s wait here, so the 2D layer starts returning while the closing
	/// panel is still sliding away.
	/// </summary>
	private IEnumerator Show2DObjectsDelay(float time)
	{
		yield return new WaitForSeconds(time);
		this.Show2DObjects();
		yield break;
	}

	/// <summary>
	/// A positive amount shows the badge with that number, for example 3 shows "3". Zero or a
	/// negative amount hides the badge and its children.
	/// </summary>
	private void SetupAvaibilityBadge(GameObject go, int amount)
	{
		if (amount > 0)
		{
			go.SetActiveRecursively(true);
			go.transform.FindChild("text").GetComponent<SpriteText>().Text = amount.ToString();
		}
		else
		{
			go.SetActiveRecursively(false);
		}
	}

	/// <summary>
	/// The specialist button ends up disabled only for car missions, because that check runs last
	/// and overrides the earlier call.
	/// </summary>
	private void Show2DObjects()
	{
		this.camera3D.gameObject.SetActiveRecursively(true);
		if (PlayerPurchasedStuff.IsSpecialistsFull())
		{
			this.DisableSpecialistButton(false);
		}
		else
		{
			this.DisableSpecialistButton(false);
		}
		if (MenuProperties.isCarMission())
		{
			this.DisableSpecialistButton(true);
		}
		// Before a zombie mission the 2D layer is not tweened in and stays wherever it is.
		if (!MenuProperties.nextMissionIsZombie)
		{
			iTween.MoveTo(this.twoDeeElements.gameObject, new Vector3(0f, 0f, 220f), this.showDuration);
		}
		if (this.specialistDisabled)
		{
			this.SpecialistButton.GetComponent<NewBadge>().enabled = false;
		}
		else
		{
			this.SpecialistButton.GetComponent<NewBadge>().enabled = true;
			NewButtonAgent.contentVersion++;
		}
	}

	private void Show3DObjects()
	{
		iTween.MoveTo(this.threeDeeElements.gameObject, Vector3.zero, this.showDuration);
	}

	private IEnumerator EnableSelectButtons(float time)
	{
		yield return new WaitForSeconds(time);
		this.disableSelectButtons = false;
		yield break;
	}

	/// <summary>
	/// Keeps three things in step: the button's control state, the specialistDisabled flag and the
	/// optional mute icon.
	/// </summary>
	public void DisableSpecialistButton(bool disabled)
	{
		if (disabled)
		{
			this.SpecialistButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			this.specialistDisabled = true;
			if (this.SpecialistDisIcon != null)
			{
				this.SpecialistDisIcon.SetActive(true);
			}
		}
		else
		{
			this.SpecialistButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			this.specialistDisabled = false;
			if (this.SpecialistDisIcon != null)
			{
				this.SpecialistDisIcon.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Creates a new panel on every call, hands it this instance and slides it from hide2DPosition
	/// to (0, -21.4, -40). When the slide ends, iTween calls HideBackBG on this object.
	/// </summary>
	private void ShowSpecialistSelection()
	{
		Transform selection = UnityEngine.Object.Instantiate(this.specialistSelectionPrefab) as Transform;
		selection.GetComponent<SpecialistsSelectionUpdater>().squadLogic = this;
		this.SpecialistSelection = selection.gameObject;
		this.SpecialistSelection.transform.position = this.hide2DPosition;
		iTween.MoveTo(this.SpecialistSelection, iTween.Hash(new object[]
		{
			"position",
			new Vector3(0f, -21.4f, -40f),
			"time",
			this.showDuration,
			"oncomplete",
			"HideBackBG",
			"oncompletetarget",
			base.transform.gameObject
		}));
		// The mission code is nextLevel * 10 + stars, so level 7 with 2 stars sends "72".
		string mission = string.Empty + (MenuProperties.nextLevel * 10 + LevelStatics.GetLevelStars());
		Statistics.sendSuc(Statistics.Event_MainID_BtnClick, "SpecialistButton", mission);
		if (MM.useTalkingdata())
		{
			Dictionary<string, object> dictionary = new Dictionary<string, object>();
			dictionary.Add(TextManager.GetText("STATISTICS_MISSION"), mission);
			TalkingDataGA.OnEvent("ClickSpecialistButton", dictionary);
		}
	}

	/// <summary>
	/// Runs as the iTween oncomplete target of the specialist and upgrade panels. The uniform panel
	/// sets no oncomplete, so opening it leaves backBG visible.
	/// </summary>
	private void HideBackBG()
	{
		this.backBG.transform.gameObject.SetActive(false);
	}

	/// <summary>
	/// Same flow as ShowSpecialistSelection, with the panel resting at z = 0. The panel's AnimateIn
	/// is also started here.
	/// </summary>
	private void ShowUpgradeSelection()
	{
		Transform selection = UnityEngine.Object.Instantiate(this.upgradeSelectionPrefab) as Transform;
		selection.GetComponent<UpgradesSelectionUpdater>().squadLogic = this;
		this.UpgradeSelection = selection.gameObject;
		this.UpgradeSelection.transform.position = this.hide2DPosition;
		iTween.MoveTo(this.UpgradeSelection, iTween.Hash(new object[]
		{
			"position",
			new Vector3(0f, -21.4f, 0f),
			"time",
			this.showDuration,
			"oncomplete",
			"HideBackBG",
			"oncompletetarget",
			base.transform.gameObject
		}));
		this.UpgradeSelection.GetComponent<UpgradesSelectionUpdater>().AnimateIn(this.showDuration - 0.8f);
		string mission = string.Empty + (MenuProperties.nextLevel * 10 + LevelStatics.GetLevelStars());
		Statistics.sendSuc(Statistics.Event_MainID_BtnClick, "UpgradeButton", mission);
		if (MM.useTalkingdata())
		{
			Dictionary<string, object> dictionary = new Dictionary<string, object>();
			dictionary.Add(TextManager.GetText("STATISTICS_MISSION"), mission);
			TalkingDataGA.OnEvent("ClickUpgradeButton", dictionary);
		}
	}

	/// <summary>
	/// Slides in with a plain MoveTo and no oncomplete. Otherwise it matches the other Show
	/// methods, including the click statistics.
	/// </summary>
	private void ShowUniformSelection()
	{
		Transform selection = UnityEngine.Object.Instantiate(this.uniformSelectionPrefab) as Transform;
		selection.GetComponent<UniformsRootScript>().squadLogic = this;
		this.UniformSelection = selection.gameObject;
		this.UniformSelection.transform.position = this.hide2DPosition;
		iTween.MoveTo(this.UniformSelection, new Vector3(0f, -21.4f, 0f), this.showDuration);
		string mission = string.Empty + (MenuProperties.nextLevel * 10 + LevelStatics.GetLevelStars());
		Statistics.sendSuc(Statistics.Event_MainID_BtnClick, "UniformButton", mission);
		if (MM.useTalkingdata())
		{
			Dictionary<string, object> dictionary = new Dictionary<string, object>();
			dictionary.Add(TextManager.GetText("STATISTICS_MISSION"), mission);
			TalkingDataGA.OnEvent("ClickUniformButton", dictionary);
		}
	}

	private void ShowItemSelection()
	{
	}

	/// <summary>
	/// Destroys the panel only after the given delay, so its slide-out animation can finish first.
	/// </summary>
	private IEnumerator DestroySectionAfterDelay(float delay, GameObject section)
	{
		yield return new WaitForSeconds(delay);
		UnityEngine.Object.Destroy(section);
		yield break;
	}

	/// <summary>
	/// BuyNotificator is checked only when LevelEnd has no pending redirect, meaning both gotoEquip
	/// and gotoSpecial are -1.
	/// </summary>
	public void Show3Dand2DObjects()
	{
		if (LevelEnd.gotoEquip == -1 && LevelEnd.gotoSpecial == -1)
		{
			BuyNotificator.CheckForPush(this.isSpecialistSelectionVisible);
		}
		this.Show2DObjects();
		this.Show3DObjects();
	}

	/// <summary>
	/// Snaps the 3D layer to the origin, rebuilds the roster (taking soldiers from storage) and
	/// then builds the models. ResetSpecialistData ends in Update3DSoldiers, which deletes and
	/// rebuilds those models with the specialist choice applied.
	/// </summary>
	public void ReInitSquadMenuData()
	{
		this.threeDeeElements.position = Vector3.zero;
		this.UpdateSoldierData(false);
		this.Create3DSoldiers();
		this.RepositionSoldiers();
		this.ResetSpecialistData();
	}

	/// <summary>
	/// Only the specialist and upgrade panels are closed here, each before its flag is cleared.
	/// When the mission did not start, the roster is handed back and saved.
	/// </summary>
	public void ResetToHiddenState(bool didMissionStart)
	{
		if (this.isSpecialistSelectionVisible)
		{
			this.HideSpecialistSelection();
			this.isSpecialistSelectionVisible = false;
		}
		if (this.isUpgradeSelectionVisible)
		{
			this.HideUpgradeSelection();
			this.isUpgradeSelectionVisible = false;
		}
		this.DeleteCurrent3DSoldiers();
		this.Hide2DObjects();
		this.Hide3DObjects();
		if (!didMissionStart)
		{
			this.ReturnFromSquadMenu();
		}
	}

	/// <summary>
	/// Hands the active soldiers back to SoldierStorage and then saves both the general save data
	/// and the soldier data.
	/// </summary>
	private void ReturnFromSquadMenu()
	{
		SoldierStorage.MoveActiveSoldiersToLiving();
		SaveSystem.Save();
		SaveSystem.SaveSoldiers();
	}

	public void AppearanceButton()
	{
		UnityEngine.Debug.Log("AppearanceButton pressed");
	}

	/// <summary>
	/// Returns false when a panel was open: only the first open panel, checked in this order, is
	/// toggled closed. Returns true when none was open, so the caller can leave the screen. During
	/// the 0.4 s lock the toggle does nothing, yet false is still returned.
	/// </summary>
	public bool BackButton()
	{
		if (this.isSpecialistSelectionVisible)
		{
			this.ArmorButton();
			return false;
		}
		if (this.isUpgradeSelectionVisible)
		{
			this.GunButton();
			return false;
		}
		if (this.isUniformSelectionVisible)
		{
			this.UniformButton();
			return false;
		}
		if (this.isItemSelectionVisibe)
		{
			this.ItemButton();
			return false;
		}
		return true;
	}

	/// <summary>
	/// Each accepted press starts its own 0.4 s coroutine that clears the lock.
	/// </summary>
	private void ButtonDisableCall()
	{
		this.disableSelectButtons = true;
		base.StartCoroutine(this.EnableSelectButtons(0.4f));
	}

	/// <summary>
	/// Toggles the specialist panel. Opening hides the 2D layer first. Closing brings the 2D layer
	/// back after 0.5 s while the panel slides out. The flag flips only when the press was not
	/// locked.
	/// </summary>
	public void ArmorButton()
	{
		if (this.disableSelectButtons)
		{
			return;
		}
		this.ButtonDisableCall();
		if (this.isSpecialistSelectionVisible)
		{
			base.StartCoroutine(this.Show2DObjectsDelay(0.5f));
			this.HideSpecialistSelection();
		}
		else
		{
			this.Hide2DObjects();
			this.ShowSpecialistSelection();
		}
		this.isSpecialistSelectionVisible = !this.isSpecialistSelectionVisible;
	}

	/// <summary>
	/// Same toggle pattern as ArmorButton, for the upgrade panel.
	/// </summary>
	public void GunButton()
	{
		UnityEngine.Debug.Log("GunButton pressed");
		if (this.disableSelectButtons)
		{
			return;
		}
		this.ButtonDisableCall();
		if (this.isUpgradeSelectionVisible)
		{
			UnityEngine.Debug.Log("isUpgradeSelectionVisible");
			base.StartCoroutine(this.Show2DObjectsDelay(0.5f));
			this.HideUpgradeSelection();
		}
		else
		{
			this.Hide2DObjects();
			this.ShowUpgradeSelection();
			UnityEngine.Debug.Log("NOisUpgradeSelectionVisible");
		}
		this.isUpgradeSelectionVisible = !this.isUpgradeSelectionVisible;
	}

	/// <summary>
	/// Same toggle pattern, for the uniform panel. UpdateUniforms calls this to close the panel
	/// after a uniform is chosen.
	/// </summary>
	public void UniformButton()
	{
		if (this.disableSelectButtons)
		{
			return;
		}
		this.ButtonDisableCall();
		if (this.isUniformSelectionVisible)
		{
			base.StartCoroutine(this.Show2DObjectsDelay(0.5f));
			this.HideUniformSelection();
		}
		else
		{
			this.Hide2DObjects();
			this.ShowUniformSelection();
		}
		this.isUniformSelectionVisible = !this.isUniformSelectionVisible;
	}

	/// <summary>
	/// These four load a popup prefab by resource path and place it at (0, 0, 25) with no rotation.
	/// </summary>
	public void ShowSpecialTuisongGelin()
	{
		UnityEngine.Object.Instantiate(Resources.Load("Specialist/SpecialistTuisongGelin"), new Vector3(0f, 0f, 25f), Quaternion.identity);
	}

	public void ShowSpecialTuisongMachine()
	{
		UnityEngine.Object.Instantiate(Resources.Load("Specialist/SpecialistTuisongMachine"), new Vector3(0f, 0f, 25f), Quaternion.identity);
	}

	public void ShowSpecialTuisongFlarm()
	{
		UnityEngine.Object.Instantiate(Resources.Load("Specialist/SpecialistTuisongFlarm"), new Vector3(0f, 0f, 25f), Quaternion.identity);
	}

	public void ShowSpecialTuisongLegend()
	{
		UnityEngine.Object.Instantiate(Resources.Load("Specialist/SpecialistTuisongLegend"), new Vector3(0f, 0f, 25f), Quaternion.identity);
	}

	/// <summary>
	/// Same toggle pattern, using the item-panel flag.
	/// </summary>
	public void ItemButton()
	{
		if (this.disableSelectButtons)
		{
			return;
		}
		this.ButtonDisableCall();
		if (this.isItemSelectionVisibe)
		{
			base.StartCoroutine(this.Show2DObjectsDelay(0.5f));
			this.HideItemSelection();
		}
		else
		{
			this.Hide2DObjects();
			this.ShowItemSelection();
		}
		this.isItemSelectionVisibe = !this.isItemSelectionVisibe;
	}

	/// <summary>
	/// Increments AndroidToU3DUIMsgCtrl.buySpeical before the specialist purchase popup appears.
	/// </summary>
	public void ShowSpecial()
	{
		AndroidToU3DUIMsgCtrl.buySpeical++;
		UnityEngine.Object.Instantiate(Resources.Load("Specialist/SpecialistBuy"), new Vector3(0f, 0f, 25f), Quaternion.identity);
	}

	/// <summary>
	/// The first play of a level, and any level below 3, skip the purchase popups and start at
	/// once.
	/// </summary>
	public void ForwardButton()
	{
		if (this.isFirstTime() || MenuProperties.nextLevel < 3)
		{
			this.GotoGame();
		}
		else
		{
			this.showTuisong();
		}
	}

	/// <summary>
	/// Picks at most one popup per press. With a play count above 2, a first roll below 0.5 starts
	/// the game. With a count above 3, a second, independent roll above 0.5 shows the super prop
	/// offer. For a count of 4 that is a 50% chance to start and a 25% chance of the offer, with
	/// the remaining 25% going on to the level checks. Car missions and level 8 skip the level
	/// checks and go to the final 50/50 roll.
	/// </summary>
	private void showTuisong()
	{
		int levelPlayCount = MenuProperties.GetLevelPlayCount(MenuProperties.nextLevel);
		if (levelPlayCount > 2 && UnityEngine.Random.value < 0.5f)
		{
			this.GotoGame();
			return;
		}
		if (levelPlayCount > 3 && UnityEngine.Random.value > 0.5f)
		{
			UnityEngine.Object.Instantiate(Resources.Load("Recommend/SuperPropPrefab"));
			// The handler stays subscribed until the SDK reports a result, and the game starts
			// then, whatever the result.
			MMSDK.BuySDKEvent += new System.Action<PopupResult, string>(this.BuySuperPropCall);
			return;
		}
		if (!MenuProperties.isCarMission())
		{
			// Before level 6, the specialist offer is shown only while neither flamer nor machine
			// has been bought.
			if (MenuProperties.nextLevel < 6 && !SpecialData.GetInstance().isFlamerBuy && !SpecialData.GetInstance().isMachineBuy)
			{
				this.ShowSpecial();
				return;
			}
			// Levels 6 and 7 each offer a single upgrade, armor on 6 and boots on 7, while its
			// level is below 5. If the popup cannot be instantiated, the game starts instead.
			if (MenuProperties.nextLevel == 6 && PlayerUpgrades.GetLevel(PlayerUpgrades.Type.Armor) < 5)
			{
				GameObject topBuy = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Equipmentoptry/EquipmentTopbuy"));
				if (topBuy != null)
				{
					topBuy.transform.GetComponent<EquipmentTopBuy>().ShowEquipmentTopbuyItem(PlayerUpgrades.Type.Armor);
				}
				else
				{
					this.GotoGame();
				}
				return;
			}
			if (MenuProperties.nextLevel == 7 && PlayerUpgrades.GetLevel(PlayerUpgrades.Type.Boots) < 5)
			{
				GameObject topBuy = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Equipmentoptry/EquipmentTopbuy"));
				if (topBuy != null)
				{
					topBuy.transform.GetComponent<EquipmentTopBuy>().ShowEquipmentTopbuyItem(PlayerUpgrades.Type.Boots);
				}
				else
				{
					this.GotoGame();
				}
				return;
			}
			// Past level 8, the specialist offer comes first. Otherwise one upgrade still below
			// level 5 is chosen at random from armor, barrel and magazine. If none qualifies
			// (upgradeCount 0), the game starts.
			if (MenuProperties.nextLevel > 8)
			{
				if (PlayerUpgrades.getMaxCount() > 1 && !SpecialData.GetInstance().isFlamerBuy && !SpecialData.GetInstance().isMachineBuy)
				{
					this.ShowSpecial();
					return;
				}
				// Qualifying types are packed from index 0, so Range(0, upgradeCount) picks only
				// filled entries. For example, if only barrel and magazine qualify, the index is 0
				// or 1.
				int upgradeCount = 0;
				PlayerUpgrades.Type[] upgrades = new PlayerUpgrades.Type[3];
				if (PlayerUpgrades.GetLevel(PlayerUpgrades.Type.Armor) < 5)
				{
					upgrades[upgradeCount] = PlayerUpgrades.Type.Armor;
					upgradeCount++;
				}
				if (PlayerUpgrades.GetLevel(PlayerUpgrades.Type.Barrel) < 5)
				{
					upgrades[upgradeCount] = PlayerUpgrades.Type.Barrel;
					upgradeCount++;
				}
				if (PlayerUpgrades.GetLevel(PlayerUpgrades.Type.Magazine) < 5)
				{
					upgrades[upgradeCount] = PlayerUpgrades.Type.Magazine;
					upgradeCount++;
				}
				int randomIndex = UnityEngine.Random.Range(0, upgradeCount);
				GameObject topBuy = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Equipmentoptry/EquipmentTopbuy"));
				if (topBuy != null && upgradeCount > 0)
				{
					topBuy.transform.GetComponent<EquipmentTopBuy>().ShowEquipmentTopbuyItem(upgrades[randomIndex]);
				}
				else
				{
					this.GotoGame();
				}
				return;
			}
		}
		if (UnityEngine.Random.value > 0.5f)
		{
			UnityEngine.Object.Instantiate(Resources.Load("Recommend/SuperPropPrefab"));
			MMSDK.BuySDKEvent += new System.Action<PopupResult, string>(this.BuySuperPropCall);
		}
		else
		{
			this.GotoGame();
		}
	}

	/// <summary>
	/// True when the next level has never been played.
	/// </summary>
	private bool isFirstTime()
	{
		return MenuProperties.GetLevelPlayCount(MenuProperties.nextLevel) == 0;
	}

	/// <summary>
	/// Unsubscribes itself first, so a later popup cannot start the game twice through the same
	/// handler.
	/// </summary>
	private void BuySuperPropCall(PopupResult res, string purchaseProduct)
	{
		UnityEngine.Debug.Log("22222222222222222222" + res);
		MMSDK.BuySDKEvent -= new System.Action<PopupResult, string>(this.BuySuperPropCall);
		this.GotoGame();
	}

	/// <summary>
	/// VipEndDate holds ticks. t.Date is midnight at the start of the end day, so VIP status lasts
	/// until that day begins. While VIP, two of each temporary item are added at every start.
	/// </summary>
	public void GotoGame()
	{
		DateTime t = new DateTime(MenuProperties.VipEndDate);
		if (DateTime.Now <= t.Date)
		{
			UnityEngine.Debug.Log("isvip");
			PlayerInventory.AddAmount(ItemBase.ItemName.Grenade_Temp, 2);
			PlayerInventory.AddAmount(ItemBase.ItemName.Bazooka_Temp, 2);
			PlayerInventory.AddAmount(ItemBase.ItemName.AirStrike_Temp, 2);
		}
		// Rank snapshot is taken before the top bar enters its loading state.
		LevelStatics.SetSoldierRanksInLevelStart();
		this.topBarLogic.SetState(TopBarLogic.TopBarState.Loading);
		if (MM.useTalkingdata())
		{
			TDGAMission.OnBegin(string.Concat(new object[]
			{
				TextManager.GetText("STATISTICS_MISSION"),
				MenuProperties.nextLevel,
				TextManager.GetText("STATISTICS_DIFFICULT"),
				LevelStatics.GetLevelStars()
			}));
		}
	}

	/// <summary>
	/// Adds the item only if PlayerPurchasedStuff reports it as available.
	/// </summary>
	private void GetIfAvailable(PlayerPurchasedStuff.ItemType itemToGet)
	{
		if (PlayerPurchasedStuff.isAvailable(itemToGet))
		{
			PlayerPurchasedStuff.AddItem(itemToGet);
		}
	}

	/// <summary>
	/// Clears every specialist before adding the chosen one, so this call leaves at most one
	/// equipped. The models are then rebuilt to match.
	/// </summary>
	public void GetSpecialist(PlayerPurchasedStuff.ItemType item)
	{
		PlayerPurchasedStuff.clearSpecialsts();
		this.GetIfAvailable(item);
		this.Update3DSoldiers();
	}

	/// <summary>
	/// Clears all specialists and rebuilds the models without one.
	/// </summary>
	public void UndateSpecial()
	{
		PlayerPurchasedStuff.clearSpecialsts();
		this.Update3DSoldiers();
	}

	public void UpdateUniforms()
	{
		this.Update3DSoldiers();
		this.UniformButton();
	}

	private void RepositionSoldiers()
	{
	}

	/// <summary>
	/// Position and the shadow renderer come from the soldiersParent field, while parenting uses
	/// the parameter. Both callers pass the fourth slot. The rotation is π about a slightly tilted
	/// Y axis, matching the regular soldiers. Each animation state gets a random speed between 0.4
	/// and stateSpeedUpperLimit.
	/// </summary>
	private Transform CreateSpecialist(Transform specialistType, Transform soldiersParent, int totalCount, float stateSpeedUpperLimit, ref int counter)
	{
		this.soldiersParent.GetChild(0).renderer.enabled = true;
		Transform specialist = (Transform)UnityEngine.Object.Instantiate(specialistType, this.soldiersParent.position, Quaternion.identity);
		specialist.transform.RotateAroundLocal(new Vector3(0f, 1f, -0.06f), Mathf.PI);
		specialist.transform.localScale = this.soldierScale;
		foreach (AnimationState animationState in specialist.transform.animation)
		{
			animationState.speed = UnityEngine.Random.Range(0.4f, stateSpeedUpperLimit);
		}
		specialist.transform.parent = soldiersParent;
		if (this.randomIdleAnimationScript != null)
		{
			this.randomIdleAnimationScript.AddSoldier(specialist);
		}
		return specialist;
	}

	/// <summary>
	/// The squad size comes from soldierCountInLevel at nextLevel - 1, so nextLevel must be at
	/// least 1. The start argument is only logged. Living soldiers are taken first, and any
	/// shortfall is filled with new recruits.
	/// </summary>
	public void UpdateSoldierData(bool start)
	{
		int livingSoldierCount = SoldierStorage.GetLivingSoldierCount();
		int activeSoldierCount = SoldiersGlobalData.soldierCountInLevel[MenuProperties.nextLevel - 1];
		int soldierId = SoldierStorage.GetRectruitedSoldierCount() + 1;
		UnityEngine.Debug.Log(string.Concat(new object[]
		{
			"SquadLogic.UpdateSoldiersData(",
			start,
			"){    soldierCountFromStorage=",
			livingSoldierCount,
			";    activeSoldiers=",
			activeSoldierCount,
			";    soldierId=",
			soldierId
		}));
		SoldierStorage.activeSoldiers = new SoldierStorage.SoldierData[activeSoldierCount];
		if (activeSoldierCount <= livingSoldierCount)
		{
			for (int i = 0; i < activeSoldierCount; i++)
			{
				SoldierStorage.activeSoldiers[i] = SoldierStorage.GetLivingSoldier();
			}
		}
		else
		{
			int i;
			for (i = 0; i < livingSoldierCount; i++)
			{
				SoldierStorage.activeSoldiers[i] = SoldierStorage.GetLivingSoldier();
			}
			// Recruits continue at index i, right after the living soldiers. With 2 living
			// soldiers and a squad of 4, slots 2 and 3 get new recruits. Ids run from the
			// recruited count + 1 upward, and each recruit's XP equals the current recruit level's
			// rank value.
			for (int j = 0; j < activeSoldierCount - livingSoldierCount; j++)
			{
				SoldierStorage.SoldierData soldierData = new SoldierStorage.SoldierData();
				soldierData.xp = SoldierStorage.GetRankXPValue(PlayerPurchasedStuff.GetRecruitLevel());
				soldierData.name = NamePool.getName(soldierId - 1);
				soldierData.id = soldierId;
				// Face ids cycle from 1 to faceIdMax. With faceIdMax 8, id 10 gives (9 % 8) + 1 =
				// 2.
				soldierData.faceId = (soldierId - 1) % GameSettings.faceIdMax + 1;
				soldierId++;
				SoldierStorage.SetDataValuesRelatedToRank(ref soldierData);
				SoldierStorage.activeSoldiers[i] = soldierData;
				i++;
			}
		}
		LevelStatics.ResetLevelStatics();
	}

	/// <summary>
	/// Destroy is deferred to the end of the frame, so the children stay in place and the indices
	/// remain valid during the loop. The rank label's material is destroyed separately, because
	/// reading renderer.material makes a per-object copy that destroying the GameObject does not
	/// free. Children named BlobShadow are kept.
	/// </summary>
	private void ClearSoldierSlot(Transform parent)
	{
		int childCount = parent.GetChildCount();
		for (int i = 0; i < childCount; i++)
		{
			if (parent.GetChild(i).name != "BlobShadow")
			{
				Transform rankLabel = parent.FindChild("Rank(Clone)");
				if (rankLabel != null && rankLabel.renderer != null && rankLabel.renderer.material != null)
				{
					UnityEngine.Object.Destroy(rankLabel.renderer.material);
				}
				UnityEngine.Object.Destroy(parent.GetChild(i).gameObject);
			}
		}
	}

	private void DeleteCurrent3DSoldiers()
	{
		this.ClearSoldierSlot(this.soldiersParent1);
		this.ClearSoldierSlot(this.soldiersParent2);
		this.ClearSoldierSlot(this.soldiersParent3);
		this.ClearSoldierSlot(this.soldiersParent4);
	}

	/// <summary>
	/// Creation errors are logged rather than thrown, so callers such as GetSpecialist and
	/// UpdateUniforms still carry on after a failed build.
	/// </summary>
	public void Update3DSoldiers()
	{
		this.DeleteCurrent3DSoldiers();
		try
		{
			this.Create3DSoldiers();
		}
		catch (Exception exception)
		{
			UnityEngine.Debug.LogException(exception);
		}
		this.RepositionSoldiers();
	}

	/// <summary>
	/// Called for every slot before building. Only slots that receive a model switch their shadow
	/// back on.
	/// </summary>
	private void HideShadow(Transform parent)
	{
		parent.GetChild(0).renderer.enabled = false;
	}

	/// <summary>
	/// Roster index 0 to 3 selects the slot. A dead soldier leaves its slot empty with the shadow
	/// off.
	/// </summary>
	public void Create3DSoldiers()
	{
		if (this.randomIdleAnimation != null)
		{
			this.randomIdleAnimationScript = this.randomIdleAnimation.transform.GetComponent<RandomIdleAnimation>();
			this.randomIdleAnimationScript.ResetRandomIdles();
		}
		int specialistCounter = 0;
		this.HideShadow(this.soldiersParent1);
		this.HideShadow(this.soldiersParent2);
		this.HideShadow(this.soldiersParent3);
		this.HideShadow(this.soldiersParent4);
		SoldierStorage.SoldierData[] soldiers = SoldierStorage.activeSoldiers;
		int totalSoldierCount = SoldierStorage.GetTotalSoldierCount();
		for (int i = 0; i < soldiers.Length; i++)
		{
			if (!soldiers[i].isDead)
			{
				switch (i)
				{
				case 0:
					this.soldiersParent = this.soldiersParent1;
					break;
				case 1:
					this.soldiersParent = this.soldiersParent2;
					break;
				case 2:
					this.soldiersParent = this.soldiersParent3;
					break;
				case 3:
					this.soldiersParent = this.soldiersParent4;
					break;
				}
				this.soldiersParent.GetChild(0).renderer.enabled = true;
				Transform soldier = (Transform)UnityEngine.Object.Instantiate(this.levelStartSoldier, this.soldiersParent.position, Quaternion.identity);
				soldier.transform.parent = this.soldiersParent;
				soldier.transform.RotateAroundLocal(new Vector3(0f, 1f, -0.06f), Mathf.PI);
				soldier.transform.localScale = this.soldierScale;
				// renderer.materials returns a copy, so the edited array has to be assigned back
				// before it takes effect.
				Material[] materials = soldier.transform.FindChild("Cylinder002").renderer.materials;
				materials[0] = this.diffuseMaterials[0];
				materials[1] = this.diffuseMaterials[1];
				soldier.transform.FindChild("Cylinder002").renderer.materials = materials;
				// The face texture is loaded by faceId from the SoldierFace resources folder.
				soldier.transform.FindChild("Cylinder002").renderer.materials[1].mainTexture = (Texture2D)Resources.Load("SoldierFace/soldier_face" + soldiers[i].faceId, typeof(Texture2D));
				int nameLength = soldiers[i].name.Length;
				// Shifts the label left by 0.3 units per name character from +1.2. A 6-character
				// name gives -0.6. It is then moved left again by the current text width / 13.3,
				// which is measured before the name is written.
				Transform rankLabel = (Transform)UnityEngine.Object.Instantiate(this.rank, this.soldiersParent.position + new Vector3(nameLength * -0.3f + 1.2f, 5.7f, 0f), this.rank.transform.rotation);
				rankLabel.renderer.material.SetTexture("_MainTex", RankTextureFetcher.GetTexture(SoldierStorage.GetRank(soldiers[i].xp), false));
				rankLabel.parent = this.soldiersParent;
				rankLabel.Translate(-rankLabel.GetComponentInChildren<SpriteText>().GetWidth(rankLabel.GetComponentInChildren<SpriteText>().Text) / 13.3f, 0f, 0f);
				rankLabel.localPosition = new Vector3(rankLabel.localPosition.x, rankLabel.localPosition.y, -2f);
				// Names are shown only outside single missions and the tutorial. In those modes
				// the label keeps its rank texture but has empty text.
				if (!MenuProperties.isSingleMission && !MenuProperties.isNextMissionTutorial)
				{
					rankLabel.GetComponentInChildren<SpriteText>().Text = soldiers[i].name;
				}
				else
				{
					rankLabel.GetComponentInChildren<SpriteText>().Text = string.Empty;
				}
				foreach (AnimationState animationState in soldier.transform.animation)
				{
					animationState.speed = UnityEngine.Random.Range(0.4f, 1f);
				}
				if (this.randomIdleAnimationScript != null)
				{
					this.randomIdleAnimationScript.AddSoldier(soldier);
				}
			}
		}
		// Every specialist shares the fourth slot.
		this.soldiersParent = this.soldiersParent4;
		// Levels 4, 12 and 29 never show specialists.
		if (MenuProperties.nextLevel != 4 && MenuProperties.nextLevel != 12 && MenuProperties.nextLevel != 29)
		{
			int deltaForceCount = PlayerPurchasedStuff.GetItemCount(PlayerPurchasedStuff.ItemType.deltaForce);
			if (deltaForceCount > 0 && SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.deltaForce].isUse)
			{
				Transform specialist = this.CreateSpecialist(this.deltaForce, this.soldiersParent, totalSoldierCount, 1.2f, ref specialistCounter);
				Material[] materials = specialist.transform.FindChild("Cylinder002").renderer.materials;
				materials[0] = this.diffuseMaterials[2];
				specialist.transform.FindChild("Cylinder002").renderer.materials = materials;
			}
			int machineGunnerCount = PlayerPurchasedStuff.GetItemCount(PlayerPurchasedStuff.ItemType.machineGunner);
			if (machineGunnerCount > 0 && SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.machineGunner].isUse)
			{
				Transform specialist = this.CreateSpecialist(this.machineGunner, this.soldiersParent, totalSoldierCount, 1f, ref specialistCounter);
				Material[] materials = specialist.transform.FindChild("Cylinder002").renderer.materials;
				materials[0] = this.diffuseMaterials[8];
				specialist.transform.FindChild("Cylinder002").renderer.materials = materials;
				materials = specialist.transform.Find("root_bone/spine_bone/right_arm1_bone/right_arm2_bone/right_arm3_bone/Box001").renderer.materials;
				materials[0] = this.diffuseMaterials[7];
				specialist.transform.Find("root_bone/spine_bone/right_arm1_bone/right_arm2_bone/right_arm3_bone/Box001").renderer.materials = materials;
			}
			int gatlingGunnerCount = PlayerPurchasedStuff.GetItemCount(PlayerPurchasedStuff.ItemType.gatlingGunner);
			if (gatlingGunnerCount > 0 && SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.gatlingGunner].isUse)
			{
				Transform specialist = this.CreateSpecialist(this.gatlingGunner, this.soldiersParent, totalSoldierCount, 1f, ref specialistCounter);
				Vector3 localPosition = specialist.localPosition;
				Vector3 eulerAngles = specialist.localRotation.eulerAngles;
				localPosition.y = 0.2223251f;
				eulerAngles.x = 0f;
				specialist.localRotation = Quaternion.Euler(eulerAngles);
				specialist.localPosition = localPosition;
				Material[] materials = specialist.transform.FindChild("Cylinder002").renderer.materials;
				materials[0] = this.diffuseMaterials[10];
				specialist.transform.FindChild("Cylinder002").renderer.materials = materials;
				materials = specialist.transform.Find("root_bone/spine_bone/right_arm1_bone/right_arm2_bone/right_arm3_bone/gatling_gun").renderer.materials;
				materials[0] = this.diffuseMaterials[9];
				specialist.transform.Find("root_bone/spine_bone/right_arm1_bone/right_arm2_bone/right_arm3_bone/gatling_gun").renderer.materials = materials;
			}
			int medicCount = PlayerPurchasedStuff.GetItemCount(PlayerPurchasedStuff.ItemType.medic);
			if (medicCount > 0 && SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.medic].isUse)
			{
				Transform specialist = this.CreateSpecialist(this.medic, this.soldiersParent, totalSoldierCount, 1f, ref specialistCounter);
				Material[] materials = specialist.transform.FindChild("Cylinder002").renderer.materials;
				materials[0] = this.diffuseMaterials[3];
				specialist.transform.FindChild("Cylinder002").renderer.materials = materials;
			}
			int airborneCount = PlayerPurchasedStuff.GetItemCount(PlayerPurchasedStuff.ItemType.airborne);
			if (airborneCount > 0 && SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.airborne].isUse)
			{
				Transform specialist = this.CreateSpecialist(this.airborne, this.soldiersParent, totalSoldierCount, 1f, ref specialistCounter);
				Material[] materials = specialist.transform.FindChild("Cylinder002").renderer.materials;
				materials[0] = this.diffuseMaterials[4];
				specialist.transform.FindChild("Cylinder002").renderer.materials = materials;
			}
			int grenadierCount = PlayerPurchasedStuff.GetItemCount(PlayerPurchasedStuff.ItemType.grenadier);
			if (grenadierCount > 0 && SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.grenadier].isUse)
			{
				Transform specialist = this.CreateSpecialist(this.grenadier, this.soldiersParent, totalSoldierCount, 1f, ref specialistCounter);
				Material[] materials = specialist.transform.FindChild("Cylinder002").renderer.materials;
				materials[0] = this.diffuseMaterials[0];
				materials[1] = this.diffuseMaterials[1];
				specialist.transform.FindChild("Cylinder002").renderer.materials = materials;
			}
			int flamerCount = PlayerPurchasedStuff.GetItemCount(PlayerPurchasedStuff.ItemType.flamer);
			if (flamerCount > 0 && SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.flamer].isUse)
			{
				Transform specialist = this.CreateSpecialist(this.flamer, this.soldiersParent, totalSoldierCount, 1f, ref specialistCounter);
				Material[] materials = specialist.transform.FindChild("Cylinder002").renderer.materials;
				materials[0] = this.diffuseMaterials[5];
				specialist.transform.FindChild("Cylinder002").renderer.materials = materials;
				specialist.transform.Find("root_bone/spine_bone/right_arm1_bone/right_arm2_bone/right_arm3_bone/Box003").renderer.materials = materials;
			}
		}
		// Idles are assigned only after every model has been added to the script.
		if (this.randomIdleAnimationScript != null)
		{
			this.randomIdleAnimationScript.SetRandomIdles();
		}
		this.soldiersParent = null;
	}

	private IEnumerator WaitToMaterialUpdate(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		yield break;
	}

	/// <summary>
	/// Clears specialists when none of the seven types has been bought.
	/// </summary>
	private void CheckSpecial()
	{
		if (!SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.grenadier].isBuy && !SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.airborne].isBuy && !SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.medic].isBuy && !SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.machineGunner].isBuy && !SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.flamer].isBuy && !SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.deltaForce].isBuy && !SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.gatlingGunner].isBuy)
		{
			PlayerPurchasedStuff.clearSpecialsts();
		}
	}

	/// <summary>
	/// Update calls this every frame. A LevelEnd flag set to 1 opens the matching panel once and is
	/// then reset to -1.
	/// </summary>
	private void ShowStrengthen()
	{
		if (LevelEnd.gotoSpecial == 1)
		{
			this.ArmorButton();
			LevelEnd.gotoSpecial = -1;
		}
		if (LevelEnd.gotoEquip == 1)
		{
			this.GunButton();
			LevelEnd.gotoEquip = -1;
		}
	}

	/// <summary>
	/// A purchase flag of -1 shows its gift object. Under large billing the machine gift is always
	/// hidden and the legend follows its flag. Otherwise the legend is hidden and the machine
	/// follows its flag.
	/// </summary>
	public void SetGiftState()
	{
		if (MM.getGameLargeBilling())
		{
			this.specialBuyGelin.SetActive(MenuProperties.isBuySpecial == -1);
			this.specialBuyFlamer.SetActive(MenuProperties.isBuySpecialFlamer == -1);
			this.specialBuyMachine.SetActive(false);
			this.specialLegend.SetActive(MenuProperties.isBuySpecialLegend == -1);
		}
		else
		{
			this.specialBuyGelin.SetActive(MenuProperties.isBuySpecial == -1);
			this.specialBuyFlamer.SetActive(MenuProperties.isBuySpecialFlamer == -1);
			this.specialBuyMachine.SetActive(MenuProperties.isBuySpecialMachine == -1);
			this.specialLegend.SetActive(false);
		}
	}

	/// <summary>
	/// Counts are refreshed every frame, so purchases made elsewhere show up at once. Prices are
	/// refreshed only by UpdateItemAmount.
	/// </summary>
	private void Update()
	{
		if (this.ItemAmount_Grenade != null)
		{
			this.ItemAmount_Grenade.Text = string.Empty + PlayerInventory.getGrenadeAmount();
		}
		if (this.ItemAmount_Bazooka != null)
		{
			this.ItemAmount_Bazooka.Text = string.Empty + PlayerInventory.getBazookaAmount();
		}
		if (this.ItemAmount_Airstrike != null)
		{
			this.ItemAmount_Airstrike.Text = string.Empty + PlayerInventory.getAirStrikeAmount();
		}
		this.ShowStrengthen();
	}

	private void OnDestroy()
	{
	}

	/// <summary>
	/// Scans item ids 0 to 255, so isItemNew needs at least 256 entries and every id must resolve
	/// to a shop item. This only ever sets newSpecialist to true, never back to false.
	/// </summary>
	private void UpdateNewItems()
	{
		for (int i = 0; i < 256; i++)
		{
			if (MenuProperties.isItemNew[i])
			{
				if (ShopInventory.GetItem((ItemBase.ItemName)i).GetItemCategory() == ItemBase.ItemCategory.Specialist)
				{
					this.newSpecialist = true;
				}
			}
		}
	}

	public void onNewYearTs()
	{
		UnityEngine.Object.Instantiate(Resources.Load("Recommend/NewYearPrefab"), new Vector3(0f, 0f, 0f), Quaternion.identity);
	}

	/// <summary>
	/// An equipped specialist is re-added. Otherwise all specialists are cleared. Both paths
	/// rebuild the models.
	/// </summary>
	public void ResetSpecialistData()
	{
		PlayerPurchasedStuff.ItemType equipSpecialist = SpecialData.GetInstance().GetEquipSpecialist();
		if (equipSpecialist != PlayerPurchasedStuff.ItemType.none)
		{
			this.GetSpecialist(equipSpecialist);
		}
		else
		{
			this.UndateSpecial();
		}
	}

	/// <summary>
	/// The three Buy methods set selectItem and then run the shared purchase path.
	/// </summary>
	public void BuyGrenade()
	{
		this.selectItem = ItemBase.ItemName.Grenade;
		this.BuySelectItem();
	}

	public void BuyBazooka()
	{
		this.selectItem = ItemBase.ItemName.Bazooka;
		this.BuySelectItem();
	}

	public void BuyAirstrike()
	{
		this.selectItem = ItemBase.ItemName.AirStrike;
		this.BuySelectItem();
	}

	/// <summary>
	/// The statistics parameter is "0|price|level*10+stars|1|1". A price of 50 on level 3 with 1
	/// star gives "0|50|31|1|1".
	/// </summary>
	public void BuySelectItem()
	{
		ShopItem item = ShopInventory.GetItem(this.selectItem);
		int nextLevel = MenuProperties.nextLevel;
		int levelStars = LevelStatics.GetLevelStars();
		string purchParam = string.Concat(new object[]
		{
			"0|",
			item.GetPrice().medalPrice,
			"|",
			nextLevel * 10 + levelStars,
			"|1|1"
		});
		// When affordable, the item is bought, its medal price is taken from the dog tags, the
		// game is saved and the labels are refreshed. Any pending rebuy is then reset.
		if (item.CanPlayerAfford(0, DogTags.GetDogTags()))
		{
			ShopInventory.BuyItem(this.selectItem);
			DogTags.ReduceDogTags(item.GetPrice().medalPrice);
			SaveSystem.Save();
			this.UpdateItemAmount();
			Statistics.sendSuc(Statistics.Event_MainID_Buy, this.selectItem.ToString() + "_insquad", purchParam);
			ShopInventory.resetRebuy();
			if (MM.useTalkingdata())
			{
				TDGAItem.OnPurchase(item.GetItemNameAsString(), 1, item.GetPrice().medalPrice);
			}
		}
		else
		{
			// When not affordable, the shop stores this object and the method name, so it can call
			// BuySelectItem again later with the selectItem kept above.
			ShopInventory.setRebuyItem(this.selectItem, this, "BuySelectItem", purchParam, true, null, 0);
		}
	}

	/// <summary>
	/// Writes counts and medal prices into whichever labels are assigned.
	/// </summary>
	public void UpdateItemAmount()
	{
		if (this.ItemAmount_Grenade != null)
		{
			this.ItemAmount_Grenade.Text = string.Empty + PlayerInventory.getGrenadeAmount();
		}
		if (this.ItemAmount_Bazooka != null)
		{
			this.ItemAmount_Bazooka.Text = string.Empty + PlayerInventory.getBazookaAmount();
		}
		if (this.ItemAmount_Airstrike != null)
		{
			this.ItemAmount_Airstrike.Text = string.Empty + PlayerInventory.getAirStrikeAmount();
		}
		if (this.ItemPrice_Grenade != null)
		{
			this.ItemPrice_Grenade.Text = string.Empty + ShopInventory.GetItem(ItemBase.ItemName.Grenade).GetPrice().medalPrice;
		}
		if (this.ItemPrice_Bazooka != null)
		{
			this.ItemPrice_Bazooka.Text = string.Empty + ShopInventory.GetItem(ItemBase.ItemName.Bazooka).GetPrice().medalPrice;
		}
		if (this.ItemPrice_Airstrike != null)
		{
			this.ItemPrice_Airstrike.Text = string.Empty + ShopInventory.GetItem(ItemBase.ItemName.AirStrike).GetPrice().medalPrice;
		}
	}
}
