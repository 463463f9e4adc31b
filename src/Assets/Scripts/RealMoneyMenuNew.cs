/*
 * Runs the real-money store menu. On Start it picks the two featured main-page offers, fills every
 * label with localized text, currency amounts and store prices, and marks items already owned;
 * after a short real-time delay it slides itself into view. Its four pages are shown and hidden by
 * moving their transforms by fixed offsets, and currentState records which page is up so that
 * ChangeStateTo can hide exactly that page before showing the next. Button handlers call
 * StartPurchase, which hands the item to IAPagent. Update watches IAPagent for a running purchase
 * and, once it ends, refreshes the bought marker of lastTriedPurchase and the CP and medal
 * counters. Close refreshes the counters in the in-game menus, slides the store away and destroys
 * it after the slide.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Hide and show calls for the root and for each page must stay paired, because every call shifts a
/// transform by 300 units from wherever it currently is.
/// </summary>
public class RealMoneyMenuNew : MonoBehaviour {
	/// <summary>
	/// MainPage is the enum's default value, so a new menu starts with currentState on the main
	/// page, which Start never moves out of view.
	/// </summary>
	public enum RealMoneyState {
		MainPage,
		CpPage,
		MedalsPage,
		SpecialsPage
	}

	/// <summary>
	/// The four page roots; ChangeStateTo moves each one in and out of view by its matching hidePos
	/// offset.
	/// </summary>
	public Transform mainPage;
	public Transform cpPage;
	public Transform medalsPage;
	public Transform specialsPage;

	/// <summary>
	/// Busy indicator that Update toggles while IAPagent reports a purchase in progress; Start
	/// deactivates it.
	/// </summary>
	public Transform purchaseAnimationGo;

	/// <summary>
	/// Labels filled from TextManager keys by LocalizeTexts or FillRandomMainPageEntries; the first
	/// and second block labels belong to the two featured offers on the main page.
	/// </summary>
	[Header("App Text")] 
	public Transform storeTopic;
	public Transform firstBlockTopic;
	public Transform firstBlockDescription;
	public Transform firstBlockGetIt;
	public Transform secondBlockTopic;
	public Transform secondBlockDescription;
	public Transform secondBlockGetIt;
	public Transform commandPointsMainPage;
	public Transform medalsMainPage;
	public Transform specialsMainPage;
	public Transform commandPointsCpPage;
	public Transform cpPack1;
	public Transform cpPack2;
	public Transform cpPack3;
	public Transform cpPack4;
	public Transform cpPack5;
	public Transform medalsMedalsPage;
	public Transform medalsPack1;
	public Transform medalsPack2;
	public Transform medalsPack3;
	public Transform medalsPack4;
	public Transform medalsPack5;
	public Transform specialsSpecialsPage;
	public Transform rookiePackSpecialsPage;
	public Transform valuePackSpecialsPage;
	public Transform specialistUnlockSpecialsPage;
	public Transform specialistUnlockDescriptionSpecialsPage;
	public Transform cpDoubleDescriptionSpecialsPage;
	public Transform VIPDoubleDescriptionSpecialsPage;
	public Transform xpDoubleDescriptionSpecialsPage;
	public Transform zombieUnlockSpecialsPage;

	public Transform zombieUnlockDescriptionSpecialsPage;
	
	/// <summary>
	/// Labels for command point and medal amounts, filled by AdjustCPandMedals either from shop
	/// item prices or from fixed GameSettings values.
	/// </summary>
	[Header("App Game Values")] 
	public Transform firstBlockPackCp;
	public Transform secondBlockPackCp;
	public Transform cpPackCp1;
	public Transform cpPackCp2;
	public Transform cpPackCp3;
	public Transform cpPackCp4;
	public Transform cpPackCp5;
	public Transform rookiePackCpSpecialsPage;
	public Transform valuePackCpSpecialsPage;
	public Transform firstBlockMedals;
	public Transform secondBlockMedals;
	public Transform medalsPackMedals1;
	public Transform medalsPackMedals2;
	public Transform medalsPackMedals3;
	public Transform medalsPackMedals4;
	public Transform medalsPackMedals5;
	public Transform rookiePackMedalsSpecialsPage;
	public Transform valuePackMedalsSpecialsPage;

	/// <summary>
	/// Labels for store prices, filled by AdjustRealPrices from IAPagent, or with priceErrorString
	/// when the product list fetch failed.
	/// </summary>
	[Header("App Price")] 
	public Transform firstBlockPrice;
	public Transform secondBlockPrice;
	public Transform cpPackPrice1;
	public Transform cpPackPrice2;
	public Transform cpPackPrice3;
	public Transform cpPackPrice4;
	public Transform cpPackPrice5;
	public Transform medalsPackPrice1;
	public Transform medalsPackPrice2;
	public Transform medalsPackPrice3;
	public Transform medalsPackPrice4;
	public Transform medalsPackPrice5;
	public Transform rookiePackPriceSpecialsPage;
	public Transform valuePackPriceSpecialsPage;
	public Transform specialistPriceSpecialsPage;
	public Transform cpDoublePriceSpecialsPage;
	public Transform xpDoublePriceSpecialsPage;
	public Transform vipDoublePriceSpecialsPage;
	public Transform zombieUnlockPriceSpecialsPage;

	/// <summary>
	/// Owned markers, made visible by CheckForBoughtIcon when ShopInventory reports the item
	/// bought; the parent of each specials-page marker holds the UIActionBtn that is then disabled.
	/// </summary>
	[Header("App Purchased")] 
	public Transform firstBlockPurchased;
	public Transform secondBlockPurchased;
	public Transform specialistPurchasedSpecialsPage;
	public Transform cpDoublePurchasedSpecialsPage;
	public Transform xpDoublePurchasedSpecialsPage;
	public Transform vipDoublePurchasedSpecialsPage;
	public Transform zombieUnlockPurchasedSpecialsPage;

	/// <summary>
	/// The two transforms are the featured-offer icon quads; FillRandomMainPageEntries swaps the
	/// materials below onto them and resizes them per item.
	/// </summary>
	[Header("Icons")] 
	public Transform firstBlockIcon;
	public Transform secondBlockIcon;
	public Material rookiePackMaterial;
	public Material valuePackMaterial;
	public Material CPx2Material;
	public Material XPx2Material;
	public Material VipMaterial;
	public Material specialistUnlockMaterial;

	public Material zombieUnlockMaterial;

	/// <summary>
	/// Player balance labels refreshed by UpdateCPandMedals at start and after each finished
	/// purchase.
	/// </summary>
	public Transform cpCount;
	public Transform medalCount;

	/// <summary>
	/// Page currently in front; only ChangeStateTo changes it.
	/// </summary>
	RealMoneyState currentState;

	/// <summary>
	/// Set on every frame a purchase is running, so that the first frame after it ends runs the
	/// bought-icon and balance refresh exactly once.
	/// </summary>
	bool shouldWeDoAfterPurchaseCheck;
	/// <summary>
	/// Item from the last StartPurchase call that passed both checks; the post-purchase refresh
	/// rechecks only this item.
	/// </summary>
	ItemBase.ItemName lastTriedPurchase;

	/// <summary>
	/// Object tagged Features, looked up in Start; when it is null the map hide and show calls do
	/// nothing.
	/// </summary>
	GameObject features;
	/// <summary>
	/// Guards the purchase animation so it is activated or deactivated only when its state changes,
	/// not on every frame.
	/// </summary>
	bool showingPurchaseAnimation;

	/// <summary>
	/// Dark grey applied to a GetIt label whose item is already bought.
	/// </summary>
	Color disableColor = new Color(0.2f, 0.2f, 0.2f, 1.0f);

	/// <summary>
	/// Slide durations in seconds for the iTween moves; Close waits menuHideTime plus 0.1 s, which
	/// is 0.45 s, before destroying the menu.
	/// </summary>
	float menuHideTime = 0.35f;
	float menuShowTime = 0.35f;

	/// <summary>
	/// Featured offers for the two main-page blocks; Start overwrites both in
	/// FillRandomMainPageEntries before the price, amount and bought checks read them.
	/// </summary>
	ItemBase.ItemName firstItem = ItemBase.ItemName.Armor1;
	ItemBase.ItemName secondItem = ItemBase.ItemName.Armor1;

	/// <summary>
	/// Shown in every price label when IAPagent could not fetch the product list.
	/// </summary>
	string priceErrorString = "---";
    /// <summary>
    /// Replaced in Awake by the UIScrollList components found under this object; the first two are
    /// trimmed when ShowLarge is false.
    /// </summary>
    public UIScrollList[] lists;
    /// <summary>
    /// Stays true when the query in Awake throws, so the lists are left at full length.
    /// </summary>
    private bool ShowLarge = true;

	/// <summary>
	/// Added to hide and subtracted to show, so hiding moves a transform 300 units down and showing
	/// moves it 300 units back up; hidePos is for the whole menu and the others are for the
	/// matching page.
	/// </summary>
	Vector3 hidePos = new Vector3(0, -300 ,0);
	Vector3 hidePosMain = new Vector3(0, -300, 0);
	Vector3 hidePosCp = new Vector3(0, -300 ,0);
	Vector3 hidePosMedal = new Vector3(0, -300, 0);
	Vector3 hidePosSpecials = new Vector3(0, -300, 0); 

    /// <summary>
    /// Collects the scroll lists. When MM.getGameLargeBilling returns false, it cuts the first two
    /// lists down to their first three scene items, deactivates the rest and tightens the spacing.
    /// This needs at least two lists, each holding at least three scene items.
    /// </summary>
    private void Awake()
    {
        lists = this.transform.GetComponentsInChildren<UIScrollList>();
        
        if (lists != null)
        {
            try
            {
                // Any exception here leaves ShowLarge at its default of true.
                ShowLarge = MM.getGameLargeBilling();
            }
            catch
            {
                Debug.LogError("************************      ");
            }
            if (!ShowLarge)
            {
                lists[0].itemSpacing = 15f;
                lists[0].extraEndSpacing = 13f;
                // The old array is kept so that items past the first three can still be
                // deactivated after sceneItems is replaced; with five items, for example, indexes
                // 3 and 4 are hidden.
                GameObject[] cloneButtonListTemp = lists[0].sceneItems;
                lists[0].sceneItems = new GameObject[3];

                lists[0].sceneItems[0] = cloneButtonListTemp[0];
                lists[0].sceneItems[1] = cloneButtonListTemp[1];
                lists[0].sceneItems[2] = cloneButtonListTemp[2];
                for (int i = 3; i < cloneButtonListTemp.Length; i++)
                {
                    cloneButtonListTemp[i].SetActive(false);
                }

                lists[1].itemSpacing = 15f;
                lists[1].extraEndSpacing = 13f;
                cloneButtonListTemp = lists[1].sceneItems;
                lists[1].sceneItems = new GameObject[3];

                lists[1].sceneItems[0] = cloneButtonListTemp[0];
                lists[1].sceneItems[1] = cloneButtonListTemp[1];
                lists[1].sceneItems[2] = cloneButtonListTemp[2];
                for (int i = 3; i < cloneButtonListTemp.Length; i++)
                {
                    cloneButtonListTemp[i].SetActive(false);
                }
            }
        }
    }

	/// <summary>
	/// Order matters here: FillRandomMainPageEntries sets firstItem and secondItem, which
	/// AdjustCPandMedals, AdjustRealPrices and CheckForBoughtIcons then read.
	/// </summary>
	void Start() {
		//adding event
		if (!MenuProperties.isFirstTimeRealMenuShown) {
			MenuProperties.isFirstTimeRealMenuShown = true;
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			parameters.Add("FIRST_TIME_SHOWN", "Level_" + MenuProperties.nextLevel);
			FlurryAgent.LogEventWithParameters("Real_Money_Menu_v2", parameters);
		}

		//initialize the stuff
		FillRandomMainPageEntries();
		LocalizeTexts();
		AdjustCPandMedals();
		AdjustRealPrices();
		UpdateCPandMedals();
		CheckForBoughtIcons();

		//initialize the pages
		HideCpPage(false);
		// Together with the CP page just above, the medals and specials pages are moved out of
		// view without animation; the main page stays put because currentState starts as MainPage.
		HideMedalsPage(false);
		HideSpecialsPage(false);

		// Drops the whole menu 300 units out of view and reactivates the map; ShowAfterStart lifts
		// the menu back a moment later.
		HideAllElements(false);

		features = GameObject.FindGameObjectWithTag("Features");
		// Keeps the busy animation hidden until Update sees a purchase running.
		purchaseAnimationGo.gameObject.SetActiveRecursively(false);

		StartCoroutine(ShowAfterStart());
	}
	
	void Update() {
		if (Input.GetKeyDown(KeyCode.R)) {
			PlayerInventory.DecreaseAmountByOne(ItemBase.ItemName.CPx2);
			ShopInventory.SetToMax(ItemBase.ItemName.CPx2);
			PlayerPurchasedStuff.UseItem(PlayerPurchasedStuff.ItemType.cp2);
			Debug.LogError("测试取消 CPx2 购买");
		}
		// While IAPagent reports a purchase, only the busy animation runs and Escape is ignored.
		// The flag set here makes the first idle frame afterwards refresh the marker for
		// lastTriedPurchase and the balances.
		if (IAPagent.IsPurchaseHappening()) {
			ShowPurchaseAnimation();
			shouldWeDoAfterPurchaseCheck = true;
		}
		else{
			if (Input.GetKeyDown(KeyCode.Escape)) {
				BackAction();
			}

			// Called on every idle frame; the showingPurchaseAnimation guard makes it do nothing
			// unless the animation is up.
			HidePurchaseAnimation();

			if (shouldWeDoAfterPurchaseCheck) {
				CheckForBoughtIcon(lastTriedPurchase);
				UpdateCPandMedals();
				shouldWeDoAfterPurchaseCheck = false;
			}
		}
	}

	void HidePurchaseAnimation() {
		if (showingPurchaseAnimation) {
			purchaseAnimationGo.gameObject.SetActiveRecursively(false);
			showingPurchaseAnimation = false;
		}
	}

	/// <summary>
	/// Also requires IAPagent.canStationary; when that is false the purchase runs without the
	/// animation and the flag stays false.
	/// </summary>
	void ShowPurchaseAnimation() {
		if (!showingPurchaseAnimation && IAPagent.canStationary) {
			purchaseAnimationGo.gameObject.SetActiveRecursively(true);
			showingPurchaseAnimation = true;
		}
	}

	/// <summary>
	/// Waits 0.1 s of real time, which passes even when Time.timeScale is zero, then brings the
	/// menu up without animation.
	/// </summary>
	IEnumerator ShowAfterStart() {
		float endTime = Time.realtimeSinceStartup + 0.1f;
		while(Time.realtimeSinceStartup < endTime) {
			yield return 0;
		}

		ShowAllElements(false);
	}

	/// <summary>
	/// Lifts the whole menu by hidePos and hides the map. When animated, the requested sub-page is
	/// opened by ShowSubSectionIfNeeded once the tween completes. When instant, the switch to
	/// MenuProperties.realMoneyPageToShow happens at once, without the purchase and product list
	/// checks.
	/// </summary>
	void ShowAllElements(bool useAnimation) {
		if (useAnimation) {
			iTween.MoveTo(gameObject, iTween.Hash("position", transform.position - hidePos, "time", menuShowTime, "ignoretimescale", true, "oncomplete", "ShowSubSectionIfNeeded", "oncompletetarget", transform.gameObject));
		}
		else {
			transform.position -= hidePos;

			// Opens a requested sub-page right away, and ChangeStateTo still slides it in with
			// animation.
			if (MenuProperties.realMoneyPageToShow != RealMoneyState.MainPage) {
				ChangeStateTo(MenuProperties.realMoneyPageToShow);
			}
		}

		HideIngameMapStuff();
	}

	/// <summary>
	/// Completion callback of the animated show. A blocked store or a failed product list gets a
	/// popup instead of the requested sub-page.
	/// </summary>
	void ShowSubSectionIfNeeded() {
		if (!IAPagent.ArePurchasesAllowed()) {
			StartCoroutine(ShowPurchasesNotAllowedPopup());
			return;
		}
		if (!IAPagent.DidProductListFetchSucceed()) {
			StartCoroutine(ShowProductListFailedPopup());
			return;
		}

		// Only a request other than MainPage needs a page change, because the main page is already
		// in view.
		if (MenuProperties.realMoneyPageToShow != RealMoneyState.MainPage) {
			StartCoroutine(ShowSubSection());
		}
	}

	/// <summary>
	/// The 0.2 s delay is measured in real time, so it still elapses when Time.timeScale is zero.
	/// </summary>
	IEnumerator ShowSubSection() {
		float endTime = Time.realtimeSinceStartup + 0.2f;
		while(Time.realtimeSinceStartup < endTime) {
			yield return 0;
		}

		ChangeStateTo(MenuProperties.realMoneyPageToShow);
	}

	/// <summary>
	/// Both popups wait 0.2 s of real time, then show a single-button popup with a localized title,
	/// message and OK label.
	/// </summary>
	IEnumerator ShowPurchasesNotAllowedPopup() {
		float endTime = Time.realtimeSinceStartup + 0.2f;
		while (Time.realtimeSinceStartup < endTime) {
			yield return 0;
		}

		PopupFactory.CreateSingleButton(
			PopupController.PopupImage.Basic,
			TextManager.GetText("REAL_MONEY_STORE"),
			TextManager.GetText("IAP_PURCHASE_NOT_ALLOWED"),
			TextManager.GetText("OK")
		);
	}

	IEnumerator ShowProductListFailedPopup() {
		float endTime = Time.realtimeSinceStartup + 0.2f;
		while (Time.realtimeSinceStartup < endTime) {
			yield return 0;
		}

		PopupFactory.CreateSingleButton(
			PopupController.PopupImage.Basic,
			TextManager.GetText("REAL_MONEY_STORE"),
			TextManager.GetText("IAP_CANNOT_FETCH_PRODUCT_LIST"),
			TextManager.GetText("OK")
		);
	}

	/// <summary>
	/// Reverse of ShowAllElements: drops the menu by hidePos and reactivates the map at once, not
	/// when the tween ends.
	/// </summary>
	void HideAllElements(bool useAnimation) {
		if (useAnimation) {
			iTween.MoveTo(gameObject, iTween.Hash("position", transform.position + hidePos, "time", menuHideTime, "ignoretimescale", true));	
		}
		else {
			transform.position += hidePos;
		}

		ShowIngameMapStuff();
	}

	/// <summary>
	/// Each page Show and Hide method computes its target from the page position at call time, so
	/// an unpaired call leaves the page 300 units off; two hides in a row, for example, put it 600
	/// units down.
	/// </summary>
	void ShowMainPage(bool useAnimation) {
		if (useAnimation) {
			iTween.MoveTo(mainPage.gameObject, iTween.Hash("position", mainPage.position - hidePosMain, "time", menuShowTime,  "ignoretimescale", true));
		}
		else {
			mainPage.position -= hidePosMain;
		}
	}

	void HideIngameMapStuff() {
		if (features != null) {
			features.transform.GetComponent<Map>().SetMapInactive();
		}
	}

	void ShowIngameMapStuff() {
		if (features != null) {
			features.transform.GetComponent<Map>().SetMapActive();
		}
	}

	void HideMainPage(bool useAnimation) {
		if (useAnimation) {
			iTween.MoveTo(mainPage.gameObject, iTween.Hash("position", mainPage.position + hidePosMain, "time", menuHideTime, "ignoretimescale", true));
		}
		else {
			mainPage.position += hidePosMain;
		}
	}

	void ShowCpPage(bool useAnimation) {
		if (useAnimation) {
			iTween.MoveTo(cpPage.gameObject, iTween.Hash("position", cpPage.position - hidePosCp, "time", menuShowTime, "ignoretimescale", true));
		}
		else {
			cpPage.position -= hidePosCp;
		}
	}

	void HideCpPage(bool useAnimation) {
		if (useAnimation) {
			iTween.MoveTo(cpPage.gameObject, iTween.Hash("position", cpPage.position + hidePosCp, "time", menuHideTime, "ignoretimescale", true));
		}
		else {
			cpPage.position += hidePosCp;
		}
	}

	void ShowMedalsPage(bool useAnimation) {
		if (useAnimation) {
			iTween.MoveTo(medalsPage.gameObject, iTween.Hash("position", medalsPage.position - hidePosMedal, "time", menuShowTime, "ignoretimescale", true));
		}
		else {
			medalsPage.position -= hidePosMedal;
		}
	}

	void HideMedalsPage(bool useAnimation) {
		if (useAnimation) {
			iTween.MoveTo(medalsPage.gameObject, iTween.Hash("position", medalsPage.position + hidePosMedal, "time", menuHideTime, "ignoretimescale", true));
		}
		else {
			medalsPage.position += hidePosMedal;
		}
	}

	void ShowSpecialsPage(bool useAnimation) {
		if (useAnimation) {
			iTween.MoveTo(specialsPage.gameObject, iTween.Hash("position", specialsPage.position - hidePosSpecials, "time", menuShowTime, "ignoretimescale", true));
		}
		else {
			specialsPage.position -= hidePosSpecials;
		}
	}

	void HideSpecialsPage(bool useAnimation) {
		if (useAnimation) {
			iTween.MoveTo(specialsPage.gameObject, iTween.Hash("position", specialsPage.position + hidePosSpecials, "time", menuHideTime, "ignoretimescale", true));
		}
		else {
			specialsPage.position += hidePosSpecials;
		}
	}

	/// <summary>
	/// Hides the page named by currentState, shows the page for newState, then records newState;
	/// both moves are animated. Moving a page anywhere else after Start would leave currentState
	/// out of step with what is on screen.
	/// </summary>
	void ChangeStateTo(RealMoneyState newState) {
		switch (currentState) {
			case RealMoneyState.CpPage:
				HideCpPage(true);
				break;
			case RealMoneyState.MainPage:
				HideMainPage(true);
				break;
			case RealMoneyState.MedalsPage:
				HideMedalsPage(true);
				break;
			case RealMoneyState.SpecialsPage:
				HideSpecialsPage(true);
				break;
			default: break;
		}

		switch (newState) {
			case RealMoneyState.CpPage:
				ShowCpPage(true);
				break;
			case RealMoneyState.MainPage:
				ShowMainPage(true);
				break;
			case RealMoneyState.MedalsPage:
				ShowMedalsPage(true);
				break;
			case RealMoneyState.SpecialsPage:
				ShowSpecialsPage(true);
				break;
			default: break;
		}

		currentState = newState;
	}

	/// <summary>
	/// Both checks run first, and a failed check shows its popup and returns. lastTriedPurchase is
	/// updated only for purchases that are actually handed to IAPagent, using the name the shop
	/// item itself reports. The RMB price in the log is read before the checks.
	/// </summary>
	public void StartPurchase(ItemBase.ItemName itemToBuy) {
		Debug.Log("Buy Item :   " + itemToBuy + "  RMB : " + ShopInventory.GetItem(itemToBuy).GetPrice().RMBPrice);
		if (!IAPagent.ArePurchasesAllowed()) {
			StartCoroutine(ShowPurchasesNotAllowedPopup());
			return;
		}
		if (!IAPagent.DidProductListFetchSucceed()) {
			StartCoroutine(ShowProductListFailedPopup());
			return;
		}
		lastTriedPurchase = ShopInventory.GetItem(itemToBuy).GetItemName();
		// Passes the item's DLC link and the pay tips looked up for lastTriedPurchase.
		IAPagent.StartPurchase(ShopInventory.GetItem(itemToBuy).GetDLClink(),ShopInventory.getPayTips(lastTriedPurchase),false);
	}

	/// <summary>
	/// Delegates entirely to IAPagent.RestorePurchasedPermanents.
	/// </summary>
	public void StartRestore() {
		IAPagent.RestorePurchasedPermanents();
	}

	/// <summary>
	/// RookiePack is always a candidate; ZombieUnlock and Vip are candidates only while the player
	/// lacks them. One candidate is picked at random for the first block, and the second block is
	/// always ValuePack. A player owning Vip but not ZombieUnlock, for example, gets RookiePack and
	/// ZombieUnlock, and Random.Range(0, 2) returns 0 or 1.
	/// </summary>
	void FillRandomMainPageEntries() {
		List<ItemBase.ItemName> possibleItems = new List<ItemBase.ItemName>();
		possibleItems.Add(ItemBase.ItemName.RookiePack);

		if (!PlayerInventory.DoesPlayerHave(ItemBase.ItemName.ZombieUnlock)) {
			possibleItems.Add(ItemBase.ItemName.ZombieUnlock);
		}

		if (!PlayerInventory.DoesPlayerHave(ItemBase.ItemName.Vip)) {
			possibleItems.Add(ItemBase.ItemName.Vip);
		}

		secondItem = ItemBase.ItemName.ValuePack;

		// Count is at least 1 because RookiePack is always added.
		if (possibleItems.Count == 1) {
			firstItem = possibleItems[0];
		}
		else {
			// The int overload of Random.Range excludes its upper bound, so every index from 0 to
			// Count - 1 can come up.
			int randomItem = UnityEngine.Random.Range(0, possibleItems.Count);
			firstItem = possibleItems[randomItem];
		}

		// Pack offers hide the description and the owned marker and keep their CP and medal
		// amounts. Unlock offers fill a description and hide the CP and medal labels together with
		// the first child of each.
		switch (firstItem) {
			case ItemBase.ItemName.RookiePack:
				firstBlockTopic.GetComponent<SpriteText>().Text = TextManager.GetText("REAL_MONEY_ROOKIE").ToUpper();
				firstBlockDescription.renderer.enabled = false;
				firstBlockIcon.renderer.material = rookiePackMaterial;
				firstBlockIcon.localScale = new Vector3(12.8f, 10.07874f, 1.0f);
				firstBlockPurchased.renderer.enabled = false;
				break;
			case ItemBase.ItemName.ValuePack:
				firstBlockTopic.GetComponent<SpriteText>().Text = TextManager.GetText("REAL_MONEY_VALUE").ToUpper();
				firstBlockDescription.renderer.enabled = false;
				firstBlockIcon.renderer.material = valuePackMaterial;
				firstBlockIcon.localScale = new Vector3(12.8f, 12.8f, 1.0f);
				firstBlockPurchased.renderer.enabled = false;
				break;
			case ItemBase.ItemName.UnlockSpecialists:
				firstBlockTopic.GetComponent<SpriteText>().Text = TextManager.GetText("REAL_MONEY_TOPIC_UNLOCK").ToUpper();
				firstBlockDescription.GetComponent<SpriteText>().Text = TextManager.GetText("REAL_MONEY_TAG_UNLOCK").ToUpper();
				firstBlockIcon.renderer.material = specialistUnlockMaterial;
				firstBlockIcon.localScale = new Vector3(12.8f, 8.101266f, 1.0f);
				firstBlockPackCp.renderer.enabled = false;
				firstBlockPackCp.GetChild(0).renderer.enabled = false;
				firstBlockMedals.renderer.enabled = false;
				firstBlockMedals.GetChild(0).renderer.enabled = false;
				break;
			case ItemBase.ItemName.ZombieUnlock:
				firstBlockTopic.GetComponent<SpriteText>().Text = TextManager.GetText("REAL_MONEY_ZUNLOCK").ToUpper();
				firstBlockDescription.GetComponent<SpriteText>().Text = TextManager.GetText("REAL_MONEY_DESCRIPTION_ZUNLOCK").ToUpper();
				firstBlockIcon.renderer.material = zombieUnlockMaterial;
				// ZombieUnlock and Vip also reposition the icon; the other cases leave it where
				// the scene placed it.
				firstBlockIcon.localPosition = new Vector3(40.7f, 0.3f, 0f);
				firstBlockIcon.localScale = new Vector3(13.5f, 12.4f, 1.0f);
				firstBlockPackCp.renderer.enabled = false;
				firstBlockPackCp.GetChild(0).renderer.enabled = false;
				firstBlockMedals.renderer.enabled = false;
				firstBlockMedals.GetChild(0).renderer.enabled = false;
				break;
			case ItemBase.ItemName.Vip:
				firstBlockTopic.GetComponent<SpriteText>().Text = TextManager.GetText("REAL_MONEY_VIP_DOUBLER").ToUpper();
				firstBlockDescription.GetComponent<SpriteText>().Text = TextManager.GetText("REAL_MONEY_DESCRIPTION_VIP").ToUpper();
				firstBlockIcon.renderer.material = VipMaterial;
				firstBlockIcon.localPosition = new Vector3(41.5f, 7.22f, 1f);
				firstBlockIcon.localScale = new Vector3(12.6f, 14.8f, 1.0f);
				firstBlockPackCp.renderer.enabled = false;
				firstBlockPackCp.GetChild(0).renderer.enabled = false;
				firstBlockMedals.renderer.enabled = false;
				firstBlockMedals.GetChild(0).renderer.enabled = false;
				break;
		}

		// The second block follows the same layout rules for its chosen item.
		switch (secondItem) {
			case ItemBase.ItemName.RookiePack:
				secondBlockTopic.GetComponent<SpriteText>().Text = TextManager.GetText("REAL_MONEY_ROOKIE").ToUpper();
				secondBlockDescription.renderer.enabled = false;
				secondBlockIcon.renderer.material = rookiePackMaterial;
				secondBlockIcon.localScale = new Vector3(12.8f, 10.07874f, 1.0f);
				secondBlockPurchased.renderer.enabled = false;
				break;
			case ItemBase.ItemName.ValuePack:
				secondBlockTopic.GetComponent<SpriteText>().Text = TextManager.GetText("REAL_MONEY_VALUE").ToUpper();
				secondBlockDescription.renderer.enabled = false;
				secondBlockIcon.renderer.material = valuePackMaterial;
				secondBlockIcon.localScale = new Vector3(12.8f, 12.8f, 1.0f);
				secondBlockPurchased.renderer.enabled = false;
				break;
			case ItemBase.ItemName.UnlockSpecialists:
				secondBlockTopic.GetComponent<SpriteText>().Text = TextManager.GetText("REAL_MONEY_TOPIC_UNLOCK").ToUpper();
				secondBlockDescription.GetComponent<SpriteText>().Text = TextManager.GetText("REAL_MONEY_TAG_UNLOCK").ToUpper();
				secondBlockIcon.renderer.material = specialistUnlockMaterial;
				secondBlockIcon.localScale = new Vector3(12.8f, 8.101266f, 1.0f);
				secondBlockPackCp.renderer.enabled = false;
				secondBlockPackCp.GetChild(0).renderer.enabled = false;
				secondBlockMedals.renderer.enabled = false;
				secondBlockMedals.GetChild(0).renderer.enabled = false;
				break;
			case ItemBase.ItemName.ZombieUnlock:
				secondBlockTopic.GetComponent<SpriteText>().Text = TextManager.GetText("REAL_MONEY_ZUNLOCK").ToUpper();
				secondBlockDescription.GetComponent<SpriteText>().Text = TextManager.GetText("REAL_MONEY_DESCRIPTION_ZUNLOCK").ToUpper();
				secondBlockIcon.renderer.material = zombieUnlockMaterial;
				secondBlockIcon.localScale = new Vector3(12.8f, 12.8f, 1.0f);
				secondBlockPackCp.renderer.enabled = false;
				secondBlockPackCp.GetChild(0).renderer.enabled = false;
				secondBlockMedals.renderer.enabled = false;
				secondBlockMedals.GetChild(0).renderer.enabled = false;
				break;
			case ItemBase.ItemName.Vip:
				firstBlockTopic.GetComponent<SpriteText>().Text = TextManager.GetText("REAL_MONEY_VIP_DOUBLER").ToUpper();
				firstBlockDescription.GetComponent<SpriteText>().Text = TextManager.GetText("REAL_MONEY_DESCRIPTION_VIP").ToUpper();
				firstBlockIcon.renderer.material = VipMaterial;
				firstBlockIcon.localScale = new Vector3(12.8f, 5.663717f, 1.0f);
				firstBlockPackCp.renderer.enabled = false;
				firstBlockPackCp.GetChild(0).renderer.enabled = false;
				firstBlockMedals.renderer.enabled = false;
				firstBlockMedals.GetChild(0).renderer.enabled = false;
				break;
		}
	}

	/// <summary>
	/// Fills the fixed labels from TextManager keys, upper-cased; the topics and descriptions of
	/// the featured blocks are set in FillRandomMainPageEntries instead.
	/// </summary>
	void LocalizeTexts() {
		storeTopic.GetComponent<SpriteText>().Text = TextManager.GetText("REAL_MONEY_STORE").ToUpper();

		firstBlockGetIt.GetComponent<SpriteText>().Text = TextManager.GetText("SHOP_GETIT").ToUpper();
		secondBlockGetIt.GetComponent<SpriteText>().Text = TextManager.GetText("SHOP_GETIT").ToUpper();
		commandPointsMainPage.GetComponent<SpriteText>().Text = TextManager.GetText("REAL_MONEY_CP").ToUpper();
		medalsMainPage.GetComponent<SpriteText>().Text = TextManager.GetText("REAL_MONEY_MEDALS").ToUpper();
		specialsMainPage.GetComponent<SpriteText>().Text = TextManager.GetText("REAL_MONEY_SPECIALS").ToUpper();

		commandPointsCpPage.GetComponent<SpriteText>().Text = TextManager.GetText("REAL_MONEY_CP").ToUpper();
		cpPack1.GetComponent<SpriteText>().Text = TextManager.GetText("REAL_MONEY_CP1").ToUpper();
		cpPack2.GetComponent<SpriteText>().Text = TextManager.GetText("REAL_MONEY_CP2").ToUpper();
		cpPack3.GetComponent<SpriteText>().Text = TextManager.GetText("REAL_MONEY_CP3").ToUpper();
		cpPack4.GetComponent<SpriteText>().Text = TextManager.GetText("REAL_MONEY_CP4").ToUpper();
		cpPack5.GetComponent<SpriteText>().Text = TextManager.GetText("REAL_MONEY_CP5").ToUpper();

		medalsMedalsPage.GetComponent<SpriteText>().Text = TextManager.GetText("REAL_MONEY_MEDALS").ToUpper();
		medalsPack1.GetComponent<SpriteText>().Text = TextManager.GetText("REAL_MONEY_MEDAL1").ToUpper();
		medalsPack2.GetComponent<SpriteText>().Text = TextManager.GetText("REAL_MONEY_MEDAL2").ToUpper();
		medalsPack3.GetComponent<SpriteText>().Text = TextManager.GetText("REAL_MONEY_MEDAL3").ToUpper();
		medalsPack4.GetComponent<SpriteText>().Text = TextManager.GetText("REAL_MONEY_MEDAL4").ToUpper();
		medalsPack5.GetComponent<SpriteText>().Text = TextManager.GetText("REAL_MONEY_MEDAL5").ToUpper();

		specialsSpecialsPage.GetComponent<SpriteText>().Text = TextManager.GetText("REAL_MONEY_SPECIALS").ToUpper();
		rookiePackSpecialsPage.GetComponent<SpriteText>().Text = TextManager.GetText("REAL_MONEY_ROOKIE").ToUpper();
		valuePackSpecialsPage.GetComponent<SpriteText>().Text = TextManager.GetText("REAL_MONEY_VALUE").ToUpper();
		specialistUnlockSpecialsPage.GetComponent<SpriteText>().Text = TextManager.GetText("REAL_MONEY_TOPIC_UNLOCK").ToUpper();
		specialistUnlockDescriptionSpecialsPage.GetComponent<SpriteText>().Text = TextManager.GetText("REAL_MONEY_DESCRIPTION_UNLOCK").ToUpper();
		cpDoubleDescriptionSpecialsPage.GetComponent<SpriteText>().Text = TextManager.GetText("REAL_MONEY_DESCRIPTION_CP_DOUBLER").ToUpper();
		VIPDoubleDescriptionSpecialsPage.GetComponent<SpriteText>().Text = TextManager.GetText("REAL_MONEY_DESCRIPTION_VIP").ToUpper();
		xpDoubleDescriptionSpecialsPage.GetComponent<SpriteText>().Text = TextManager.GetText("REAL_MONEY_DESCRIPTION_EXP_DOUBLER").ToUpper();
		zombieUnlockSpecialsPage.GetComponent<SpriteText>().Text = TextManager.GetText("REAL_MONEY_ZUNLOCK").ToUpper();
		zombieUnlockDescriptionSpecialsPage.GetComponent<SpriteText>().Text = TextManager.GetText("REAL_MONEY_DESCRIPTION_ZUNLOCK").ToUpper();
	}

	/// <summary>
	/// CP amounts are formatted through GetSpaceToCPAmount, and medal amounts use plain ToString.
	/// The featured blocks and the rookie and value rows read cpPrice and medalPrice from
	/// ShopInventory, while the five CP and five medal pack rows read fixed GameSettings values.
	/// </summary>
	void AdjustCPandMedals() {
		firstBlockPackCp.GetComponent<SpriteText>().Text = ShopInventory.GetItem(firstItem).GetPrice().cpPrice.ToString().GetSpaceToCPAmount();
		secondBlockPackCp.GetComponent<SpriteText>().Text = ShopInventory.GetItem(secondItem).GetPrice().cpPrice.ToString().GetSpaceToCPAmount();

		cpPackCp1.GetComponent<SpriteText>().Text = GameSettings.realMoneyMenuCommandPoints1.ToString().GetSpaceToCPAmount();
		cpPackCp2.GetComponent<SpriteText>().Text = GameSettings.realMoneyMenuCommandPoints2.ToString().GetSpaceToCPAmount();
		cpPackCp3.GetComponent<SpriteText>().Text = GameSettings.realMoneyMenuCommandPoints3.ToString().GetSpaceToCPAmount();
		cpPackCp4.GetComponent<SpriteText>().Text = GameSettings.realMoneyMenuCommandPoints4.ToString().GetSpaceToCPAmount();
		cpPackCp5.GetComponent<SpriteText>().Text = GameSettings.realMoneyMenuCommandPoints5.ToString().GetSpaceToCPAmount();

		rookiePackCpSpecialsPage.GetComponent<SpriteText>().Text = ShopInventory.GetItem(ItemBase.ItemName.RookiePack).GetPrice().cpPrice.ToString().GetSpaceToCPAmount();
		valuePackCpSpecialsPage.GetComponent<SpriteText>().Text = ShopInventory.GetItem(ItemBase.ItemName.ValuePack).GetPrice().cpPrice.ToString().GetSpaceToCPAmount();

		firstBlockMedals.GetComponent<SpriteText>().Text = ShopInventory.GetItem(firstItem).GetPrice().medalPrice.ToString();
		secondBlockMedals.GetComponent<SpriteText>().Text = ShopInventory.GetItem(secondItem).GetPrice().medalPrice.ToString();

		medalsPackMedals1.GetComponent<SpriteText>().Text = GameSettings.realMoneyMenuMedals1.ToString();
		medalsPackMedals2.GetComponent<SpriteText>().Text = GameSettings.realMoneyMenuMedals2.ToString();
		medalsPackMedals3.GetComponent<SpriteText>().Text = GameSettings.realMoneyMenuMedals3.ToString();
		medalsPackMedals4.GetComponent<SpriteText>().Text = GameSettings.realMoneyMenuMedals4.ToString();
		medalsPackMedals5.GetComponent<SpriteText>().Text = GameSettings.realMoneyMenuMedals5.ToString();

		rookiePackMedalsSpecialsPage.GetComponent<SpriteText>().Text = ShopInventory.GetItem(ItemBase.ItemName.RookiePack).GetPrice().medalPrice.ToString();
		valuePackMedalsSpecialsPage.GetComponent<SpriteText>().Text = ShopInventory.GetItem(ItemBase.ItemName.ValuePack).GetPrice().medalPrice.ToString();
	}

	/// <summary>
	/// Either every price label gets priceErrorString, or each gets the IAPagent.GetPrice text for
	/// its item.
	/// </summary>
	void AdjustRealPrices() {
		if (!IAPagent.DidProductListFetchSucceed()) {
			firstBlockPrice.GetComponent<SpriteText>().Text = priceErrorString;
			secondBlockPrice.GetComponent<SpriteText>().Text = priceErrorString;

			cpPackPrice1.GetComponent<SpriteText>().Text = priceErrorString;
			cpPackPrice2.GetComponent<SpriteText>().Text = priceErrorString;
			cpPackPrice3.GetComponent<SpriteText>().Text = priceErrorString;
			cpPackPrice4.GetComponent<SpriteText>().Text = priceErrorString;
			cpPackPrice5.GetComponent<SpriteText>().Text = priceErrorString;

			medalsPackPrice1.GetComponent<SpriteText>().Text = priceErrorString;
			medalsPackPrice2.GetComponent<SpriteText>().Text = priceErrorString;
			medalsPackPrice3.GetComponent<SpriteText>().Text = priceErrorString;
			medalsPackPrice4.GetComponent<SpriteText>().Text = priceErrorString;
			medalsPackPrice5.GetComponent<SpriteText>().Text = priceErrorString;

			rookiePackPriceSpecialsPage.GetComponent<SpriteText>().Text = priceErrorString;
			valuePackPriceSpecialsPage.GetComponent<SpriteText>().Text = priceErrorString;
			specialistPriceSpecialsPage.GetComponent<SpriteText>().Text = priceErrorString;
			cpDoublePriceSpecialsPage.GetComponent<SpriteText>().Text = priceErrorString;
			xpDoublePriceSpecialsPage.GetComponent<SpriteText>().Text = priceErrorString;
			zombieUnlockPriceSpecialsPage.GetComponent<SpriteText>().Text = priceErrorString;
		}
		else {
			firstBlockPrice.GetComponent<SpriteText>().Text = IAPagent.GetPrice(firstItem);
			secondBlockPrice.GetComponent<SpriteText>().Text = IAPagent.GetPrice(secondItem);

			cpPackPrice1.GetComponent<SpriteText>().Text = IAPagent.GetPrice(ItemBase.ItemName.CpPackage1);
			cpPackPrice2.GetComponent<SpriteText>().Text = IAPagent.GetPrice(ItemBase.ItemName.CpPackage2);
			cpPackPrice3.GetComponent<SpriteText>().Text = IAPagent.GetPrice(ItemBase.ItemName.CpPackage3);
			cpPackPrice4.GetComponent<SpriteText>().Text = IAPagent.GetPrice(ItemBase.ItemName.CpPackage4);
			cpPackPrice5.GetComponent<SpriteText>().Text = IAPagent.GetPrice(ItemBase.ItemName.CpPackage5);

			medalsPackPrice1.GetComponent<SpriteText>().Text = IAPagent.GetPrice(ItemBase.ItemName.MedalsPackage1);
			medalsPackPrice2.GetComponent<SpriteText>().Text = IAPagent.GetPrice(ItemBase.ItemName.MedalsPackage2);
			medalsPackPrice3.GetComponent<SpriteText>().Text = IAPagent.GetPrice(ItemBase.ItemName.MedalsPackage3);
			medalsPackPrice4.GetComponent<SpriteText>().Text = IAPagent.GetPrice(ItemBase.ItemName.MedalsPackage4);
			medalsPackPrice5.GetComponent<SpriteText>().Text = IAPagent.GetPrice(ItemBase.ItemName.MedalsPackage5);

			rookiePackPriceSpecialsPage.GetComponent<SpriteText>().Text = IAPagent.GetPrice(ItemBase.ItemName.RookiePack);
			valuePackPriceSpecialsPage.GetComponent<SpriteText>().Text = IAPagent.GetPrice(ItemBase.ItemName.ValuePack);
			specialistPriceSpecialsPage.GetComponent<SpriteText>().Text = IAPagent.GetPrice(ItemBase.ItemName.UnlockSpecialists);
			cpDoublePriceSpecialsPage.GetComponent<SpriteText>().Text = IAPagent.GetPrice(ItemBase.ItemName.CPx2);
			xpDoublePriceSpecialsPage.GetComponent<SpriteText>().Text = IAPagent.GetPrice(ItemBase.ItemName.XPx2);
			vipDoublePriceSpecialsPage.GetComponent<SpriteText>().Text = IAPagent.GetPrice(ItemBase.ItemName.Vip);
			zombieUnlockPriceSpecialsPage.GetComponent<SpriteText>().Text = IAPagent.GetPrice(ItemBase.ItemName.ZombieUnlock);
		}
	}

	/// <summary>
	/// Command points come from CommandPoints and medals from DogTags.GetDogTags.
	/// </summary>
	void UpdateCPandMedals() {
		cpCount.GetComponent<SpriteText>().Text = CommandPoints.GetCommandPoints().ToString().GetSpaceToCPAmount();
		medalCount.GetComponent<SpriteText>().Text = DogTags.GetDogTags().ToString();
	}

	/// <summary>
	/// Updates every place itemToCheck appears: any featured block holding it and its specials-page
	/// row. The owned marker follows isBought both ways, but a bought item's button is only
	/// disabled here and never re-enabled.
	/// </summary>
	void CheckForBoughtIcon(ItemBase.ItemName itemToCheck) {
		bool isBought = ShopInventory.IsItemBought(itemToCheck);

		if (firstItem == itemToCheck) {
			firstBlockPurchased.renderer.enabled = isBought;
			if (isBought) {
				firstBlockGetIt.GetComponent<SpriteText>().Color = disableColor;
				firstBlockGetIt.parent.GetComponent<UIActionBtn>().SetControlState(UIButton.CONTROL_STATE.DISABLED);
			}
		}

		// Both checks can match when both blocks hold the same item.
		if (secondItem == itemToCheck) {
			secondBlockPurchased.renderer.enabled = isBought;
			if (isBought) {
				secondBlockGetIt.GetComponent<SpriteText>().Color = disableColor;
				secondBlockGetIt.parent.GetComponent<UIActionBtn>().SetControlState(UIButton.CONTROL_STATE.DISABLED);
			}
		}

		// Items without a specials-page marker, such as RookiePack or ValuePack, match no case, so
		// only the featured-block checks apply to them.
		switch(itemToCheck) {
			case ItemBase.ItemName.CPx2:
				cpDoublePurchasedSpecialsPage.renderer.enabled = isBought;
				if (isBought) {
					cpDoublePurchasedSpecialsPage.parent.GetComponent<UIActionBtn>().SetControlState(UIButton.CONTROL_STATE.DISABLED);
				}
				break;
			case ItemBase.ItemName.XPx2:
				xpDoublePurchasedSpecialsPage.renderer.enabled = isBought;
				if (isBought) {
					xpDoublePurchasedSpecialsPage.parent.GetComponent<UIActionBtn>().SetControlState(UIButton.CONTROL_STATE.DISABLED);
				}
				break;
			case ItemBase.ItemName.Vip:
				vipDoublePurchasedSpecialsPage.renderer.enabled = isBought;
				if (isBought) {
					vipDoublePurchasedSpecialsPage.parent.GetComponent<UIActionBtn>().SetControlState(UIButton.CONTROL_STATE.DISABLED);
				}
				break;
			case ItemBase.ItemName.UnlockSpecialists:
				specialistPurchasedSpecialsPage.renderer.enabled = isBought;
				if (isBought) {
					specialistPurchasedSpecialsPage.parent.GetComponent<UIActionBtn>().SetControlState(UIButton.CONTROL_STATE.DISABLED);
				}
				break;
			case ItemBase.ItemName.ZombieUnlock:
				// ZombieUnlock also counts as done when all four zombie worlds, 0 to 3, are open
				// through stars or single purchases, even if ShopInventory does not report it
				// bought.
				bool isAllUnlock = IsZombieLevelOpen(0) && IsZombieLevelOpen(1) && IsZombieLevelOpen(2) && IsZombieLevelOpen(3) ;
				Debug.Log("IsZombieLevelOpen()> 1 = " + IsZombieLevelOpen(0) + ";2 = " + IsZombieLevelOpen(1) + ";3 = " + IsZombieLevelOpen(2)
				          + ";4 = " + IsZombieLevelOpen(3));
				// Both the marker and the disabled button use the combined condition, so either
				// route removes the purchase option.
				zombieUnlockPurchasedSpecialsPage.renderer.enabled = isBought || isAllUnlock;
				if (isBought || isAllUnlock) {
					zombieUnlockPurchasedSpecialsPage.parent.GetComponent<UIActionBtn>().SetControlState(UIButton.CONTROL_STATE.DISABLED);
				}
				break;	
		}
	}

	/// <summary>
	/// A world's zombie level is open when ZombieUnlock is owned, when the stars earned in that
	/// world reach GetZombieBulletCount, or when that world's single ZombieLevel item is owned.
	/// World 1, for example, needs 14 stars across levels 8 to 15.
	/// </summary>
	public bool IsZombieLevelOpen(int world) {
		int starCountToUnlockZombie = GetZombieBulletCount(world);

		// Owning ZombieUnlock opens every world, whatever its star count.
		if (PlayerInventory.GetAmount(ItemBase.ItemName.ZombieUnlock) > 0) {
			return true;
		}
		if (GetBulletAmountInWorld(world) >= starCountToUnlockZombie) {
			return true;
		}

		switch(world) {
			case 0:
				if (PlayerInventory.GetAmount(ItemBase.ItemName.ZombieLevel1) > 0) {
					return true;
				}
				break;
			case 1:
				if (PlayerInventory.GetAmount(ItemBase.ItemName.ZombieLevel2) > 0) {
					return true;
				}
				break;
			case 2:
				if (PlayerInventory.GetAmount(ItemBase.ItemName.ZombieLevel3) > 0) {
					return true;
				}
				break;
			case 3:
				if (PlayerInventory.GetAmount(ItemBase.ItemName.ZombieLevel4) > 0) {
					return true;
				}
				break;
		}

		return false;
	}

	/// <summary>
	/// Star thresholds are 3, 14, 21 and 21 for worlds 0 to 3; any other world gets 99.
	/// </summary>
	int GetZombieBulletCount(int world) {
		int starCountToUnlockZombie = 99;
		
		switch(world) {
			case 0:
				starCountToUnlockZombie = 3;
				break;
			case 1:
				starCountToUnlockZombie = 14;
				break;
			case 2:
				starCountToUnlockZombie = 21;
				break;
			case 3:
				starCountToUnlockZombie = 21;
				break;
		}

		return starCountToUnlockZombie;
	}

	/// <summary>
	/// World w spans levels 8w to 8w + 7; world 2, for example, sums the stars of levels 16 through
	/// 23.
	/// </summary>
	int GetBulletAmountInWorld(int world) {
		int levelAtWorldStart = (world * 8);
		int levelAtWorldEnd = (world * 8) + 8;

		int starCount = 0;
		for (int i = levelAtWorldStart; i < levelAtWorldEnd; i++) {
			starCount += MenuProperties.GetLevelStars(i);
		}

		return starCount;
	}

	/// <summary>
	/// Checks only the items that have a specials-page marker; a featured block holding Vip or
	/// ZombieUnlock is updated by the same calls.
	/// </summary>
	void CheckForBoughtIcons() {
		CheckForBoughtIcon(ItemBase.ItemName.CPx2);
		CheckForBoughtIcon(ItemBase.ItemName.XPx2);
		CheckForBoughtIcon(ItemBase.ItemName.Vip);
		CheckForBoughtIcon(ItemBase.ItemName.UnlockSpecialists);
		CheckForBoughtIcon(ItemBase.ItemName.ZombieUnlock);
	}

	/// <summary>
	/// Resets realMoneyPageToShow so the next menu opens on the main page, then slides this one
	/// out. It is destroyed 0.45 s of real time later, just after the 0.35 s slide ends.
	/// </summary>
	public void Close() {
		UpdateCPandMedalsOfInGameMenus();

		MenuProperties.realMoneyPageToShow = RealMoneyState.MainPage;
		HideAllElements(true);
		// The wait is 0.1 s longer than the slide, so the tween finishes before the object is
		// destroyed.
		StartCoroutine(RemoveAfterDelay(menuHideTime + 0.1f));
	}

	/// <summary>
	/// Pushes the new balances into whichever in-game menus exist under the object tagged
	/// InGameButtons, skipping any that are missing.
	/// </summary>
	void UpdateCPandMedalsOfInGameMenus() {
		GameObject inGameMenu = GameObject.FindGameObjectWithTag("InGameButtons");
		if (inGameMenu != null) {
			InGameMapMenu mapMenu = inGameMenu.GetComponentInChildren<InGameMapMenu>();
			if (mapMenu != null) {
				mapMenu.UpdateCPamount();
				mapMenu.UpdateMedalamount();
			}

			InGameMenuNew inGameMenuNew = inGameMenu.GetComponentInChildren<InGameMenuNew>();
			if(inGameMenuNew != null){
				inGameMenuNew.UpdateCPamount();
				inGameMenuNew.UpdateMedalamount();
			}
		}
	}

	/// <summary>
	/// Destroys the whole menu object once delay seconds of real time have passed.
	/// </summary>
	IEnumerator RemoveAfterDelay(float delay) {
		float endTime = Time.realtimeSinceStartup + delay;
		while (Time.realtimeSinceStartup < endTime) {
			yield return 0;
		}

		Destroy(gameObject);
	}

	/// <summary>
	/// Sends a button-click statistic, then switches pages; MedalForward and SpecialsForward do the
	/// same for their own pages.
	/// </summary>
	public void CpForward() {
		Statistics.sendSuc(Statistics.Event_MainID_BtnClick, Statistics.Event_SubID_Shop_CP,string.Empty);
		ChangeStateTo(RealMoneyState.CpPage);
	}

	public void MedalForward() {
		Statistics.sendSuc(Statistics.Event_MainID_BtnClick, Statistics.Event_SubID_Shop_Medals,string.Empty);
		ChangeStateTo(RealMoneyState.MedalsPage);
	}

	public void SpecialsForward() {
		Statistics.sendSuc(Statistics.Event_MainID_BtnClick, Statistics.Event_SubID_Shop_Pack, string.Empty);
		ChangeStateTo(RealMoneyState.SpecialsPage);
	}

	/// <summary>
	/// Escape in Update also routes here: a sub-page goes back to the main page, and the main page
	/// closes the menu.
	/// </summary>
	public void BackAction() {
		switch (currentState) {
			case RealMoneyState.CpPage:
			case RealMoneyState.MedalsPage:
			case RealMoneyState.SpecialsPage:
				ChangeStateTo(RealMoneyState.MainPage);
				break;
			case RealMoneyState.MainPage:
				Close();
				break;
		}
	}

	/// <summary>
	/// Buys the item FillRandomMainPageEntries placed in the first featured block and logs
	/// analytics with the item name. When MM.useTalkingdata returns true, a TalkingData event is
	/// also sent, with its event name and key taken as localized text from TextManager.
	/// </summary>
	public void RookieButton(){
		Statistics.sendSuc(Statistics.Event_MainID_BtnClick, Statistics.Event_SubID_Shop_FirstTS, firstItem.ToString());
		StartPurchase(firstItem);
		if (MM.useTalkingdata())
		{
			Dictionary<string, object> data = new Dictionary<string, object>();
			data.Add(TextManager.GetText("STATISTICS_TS"), firstItem.ToString());
			TalkingDataGA.OnEvent(TextManager.GetText("STATISTICS_CLICK_FIRST_TS"), data);
		}
	}

	/// <summary>
	/// Does the same for the second featured block, which holds secondItem.
	/// </summary>
	public void SpecialistButton() {
		Statistics.sendSuc(Statistics.Event_MainID_BtnClick, Statistics.Event_SubID_Shop_SecondTS, secondItem.ToString());
		StartPurchase(secondItem);
		if (MM.useTalkingdata())
		{
			Dictionary<string, object> data = new Dictionary<string, object>();
			data.Add(TextManager.GetText("STATISTICS_TS"), secondItem.ToString());
			TalkingDataGA.OnEvent(TextManager.GetText("STATISTICS_CLICK_SECOND_TS"), data);
		}
	}
}
