/*
 * Runs the in-app purchase flow as static state shared between a start call and later result
 * callbacks. StartPurchase records the product id and either pauses the game itself or presses the
 * scene's own pause or HQ button. It then spawns an IAPdebugBuy component through
 * PurchaseProducting. The outcome arrives through PurchaseSuccessful, purchaseCancelled or
 * purchaseFailed, which look the shop item up again from purchaseProduct, grant or roll back its
 * effects, clear the in-progress flag and report statistics. Because purchaseProduct is a single
 * field, the callbacks only ever settle the most recent StartPurchase. Init sets canStationary,
 * which decides how pausing is handled throughout.
 */
using System.Collections.Generic;
using UnityEngine;


public static class IAPagent
{
    /// <summary>
    /// Set only in StartPurchase's canStationary branch and cleared by each of the three result
    /// callbacks; while true, further StartPurchase calls are ignored.
    /// </summary>
    static bool isPurchaseHappening;
    static bool isInitDone;
    /// <summary>
    /// Only read here, through ArePurchasesAllowed; nothing in this class changes it.
    /// </summary>
    static bool canPlayerDoPurchases = true;
    static bool wasProductListReceivedSuccessfully = true;
    /// <summary>
    /// Product id of the last StartPurchase call; the callbacks resolve it with
    /// ShopInventory.GetItemViaDLC. It holds the placeholder until the first purchase starts.
    /// </summary>
    static string purchaseProduct = "EMPTY";

    /// <summary>
    /// When true, this class pauses the game around a purchase and unpauses it afterwards. When
    /// false, the in-game buttons do the pausing and isPurchaseHappening is never set.
    /// </summary>
    public static bool canStationary = true;

    public static void Init()
    {
            // Repeat calls return here, so the app id check runs once per session.
            if(isInitDone)
                return;

        // These two app ids switch to non-stationary mode; every other id keeps the default of
        // true.
        if(MM.getAppid().Equals("9171") || MM.getAppid().Equals("9176"))
            canStationary = false;
        else
            canStationary = true;

        isInitDone = true;
    }

    public static void StartPurchase(string itemId,string tips,bool isMoneyShort = false)
    {
        // Drops a second request while one is in flight; this guard only bites in stationary mode,
        // because only that mode sets the flag.
        if(isPurchaseHappening)
            return;

        if(canStationary==false)
        {
            //游戏内充值自动停止游戏
            if(!Application.loadedLevelName.Equals("MainMenuNew"))
            {
                // Outside the main menu, the clone name of the button object depends on the
                // mission type: zombie missions use their pause button and other missions use the
                // HQ button.
                if(MenuProperties.nextMissionIsZombie)
                    GameObject.Find("ZombieGameButtonsNew(Clone)").GetComponent<InGameButtonsNew>().ZombiePauseButtonClicked();
                else
                    GameObject.Find("InGameButtonsNew(Clone)").GetComponent<InGameButtonsNew>().HqButtonClicked();
            }
        }
        else
        {
            // The flag is raised before the game is paused and before the purchase object is made,
            // so an immediate callback finds the state already consistent.
            isPurchaseHappening=true;
            PauseGame.Pause();
        }

        // Must be stored before PurchaseProducting, which passes purchaseProduct to
        // IAPdebugBuy.Init.
        purchaseProduct=itemId;
        PurchaseProducting(tips,isMoneyShort);
    }

    public static bool IsPurchaseHappening()
    {
        return isPurchaseHappening;
    }

    public static bool DidProductListFetchSucceed()
    {
        return wasProductListReceivedSuccessfully;
    }

    public static bool ArePurchasesAllowed()
    {
        return canPlayerDoPurchases;
    }

    public static void RestorePurchasedPermanents()
    {
    }

    /// <summary>
    /// Callback for a completed purchase: unpauses, records analytics and the running top-up total,
    /// applies the item's effect through the switch, then clears the flag, saves and reports.
    /// </summary>
    public static void PurchaseSuccessful()
    {
        string item=purchaseProduct;

        ShopItem ItemBuy=ShopInventory.GetItemViaDLC(item);

        // ReliveInGame is left paused here; its case hands control to LevelEndCheck.doContinue
        // instead. In non-stationary mode this class never paused the game, so it does not unpause
        // it.
        if(ItemBuy.GetItemName()!=ItemBase.ItemName.ReliveInGame && canStationary)
            PauseGame.Unpause();

        // Runs once, because the flag is set straight away; the event records the level at which
        // the first real-money purchase happened.
        if(false==MenuProperties.isFirstTimeRealMenuPurchased){
            MenuProperties.isFirstTimeRealMenuPurchased=true;
            Dictionary<string,string> dic=new Dictionary<string, string>();
            dic.Add("FIRST_TIME_PURCHASED","Level_"+MenuProperties.nextLevel);
            FlurryAgent.LogEventWithParameters("Real_Money_Menu_v2",dic);
        }
        Debug.Log(ItemBuy.ToString());

        float RMB=ItemBuy.GetPrice().RMBPrice;
        // Only items with a positive RMB price are sent to the server and added to the lifetime
        // total.
        if(RMB>0)
        {
            MM.SendDataToSever(13,RMB.ToString());
            // The total is stored as an int. For example, a stored 30 plus a 6.5 price gives 36.5,
            // which is saved as 36.
            float all_top_up=PlayerPrefs.GetInt("All_top_up",0);
            float add_All_top_up=all_top_up+RMB;
            Debug.Log(""+RMB+"  "+all_top_up+"   "+add_All_top_up);
            PlayerPrefs.SetInt("All_top_up",(int)add_All_top_up);
        }

        // Each item name selects its reward. Names without a case still go through the common tail
        // after the switch.
        switch(ItemBuy.GetItemName())
        {
        case ItemBase.ItemName.CpPackage1:
        case ItemBase.ItemName.CpPackage2:
        case ItemBase.ItemName.CpPackage3:
        case ItemBase.ItemName.CpPackage4:
        case ItemBase.ItemName.CpPackage5:
            // The item's cpPrice is used as the amount granted, and it is added to both the
            // current and the permanent command point totals.
            CommandPoints.AddCommandPoints(ShopInventory.GetItemViaDLC(item).GetPrice().cpPrice);
            CommandPoints.AddPermanentCommandPoints(ShopInventory.GetItemViaDLC(item).GetPrice().cpPrice);
            break;
        case ItemBase.ItemName.MedalsPackage1:
        case ItemBase.ItemName.MedalsPackage2:
        case ItemBase.ItemName.MedalsPackage3:
        case ItemBase.ItemName.MedalsPackage4:
        case ItemBase.ItemName.MedalsPackage5:
            // The medalPrice is the number of dog tags granted, added to both the current and the
            // permanent count.
            int tempDogtags=ShopInventory.GetItemViaDLC(item).GetPrice().medalPrice;
            DogTags.AddDogTags(tempDogtags);
            DogTags.AddPermanentDogTags(tempDogtags);
            if(MM.useTalkingdata())
                TDGAVirtualCurrency.OnReward(tempDogtags,"充值");
            break;
        case ItemBase.ItemName.RookiePack:
        // These packs grant command points and dog tags together, using both price fields.
        case ItemBase.ItemName.ValuePack:

            CommandPoints.AddCommandPoints(ShopInventory.GetItemViaDLC(item).GetPrice().cpPrice);
            CommandPoints.AddPermanentCommandPoints(ShopInventory.GetItemViaDLC(item).GetPrice().cpPrice);

            int tempDogtags2=ShopInventory.GetItemViaDLC(item).GetPrice().medalPrice;
            DogTags.AddDogTags(tempDogtags2);
            DogTags.AddPermanentDogTags(tempDogtags2);
            if(MM.useTalkingdata())
                TDGAVirtualCurrency.OnReward(tempDogtags2,"充值");

            break;

            //===========VIP===补充===
        case ItemBase.ItemName.Vip:
           // A repeat VIP purchase extends from the saved end date, stored as DateTime ticks. It
           // depends on the first-purchase branch having written VipEndDate.
           if(PlayerInventory.DoesPlayerHaveItem(ItemBase.ItemName.Vip))
            {
                string EndDate = PlayerPrefs.GetString("VipEndDate");
                long end=long.Parse(EndDate);

                // For example, an end date of the 10th plus VIP_Days of 30 moves the end to the
                // 40th day counted from the same start.
                MenuProperties.VipEndDate=new System.DateTime(end).AddDays(GameSettings.VIP_Days).Ticks;

                PlayerPrefs.SetString("VipEndDate",MenuProperties.VipEndDate.ToString());
                VIPManager.Refresh();
            }
            else
            {
                // A first VIP purchase starts its period from now and also grants the bonus level
                // capacity, XPx2 and CPx2.
                MenuProperties.VipEndDate=System.DateTime.Now.AddDays(GameSettings.VIP_Days).Ticks;
                PlayerPrefs.SetString("VipEndDate",MenuProperties.VipEndDate.ToString());
                VIPManager.Refresh();

                // MaxNum and RemainNum rise by the same amount, so the extra capacity can be used
                // at once.
                BonusLevelManager.bonusLevelData.MaxNum+=BonusLevelManager.AddMaxUpper;
                BonusLevelManager.bonusLevelData.RemainNum+=BonusLevelManager.AddMaxUpper;

                PlayerInventory.IncreaseAmountByOne(ItemBase.ItemName.Vip);
                PlayerInventory.IncreaseAmountByOne(ItemBase.ItemName.XPx2);
                ShopInventory.SetToSoldOut(ItemBase.ItemName.XPx2);
                PlayerPurchasedStuff.AddItem(PlayerPurchasedStuff.ItemType.xp2);
                PlayerInventory.IncreaseAmountByOne(ItemBase.ItemName.CPx2);
                ShopInventory.SetToSoldOut(ItemBase.ItemName.CPx2);
                PlayerPurchasedStuff.AddItem(PlayerPurchasedStuff.ItemType.cp2);
            }
            
            break;

        case ItemBase.ItemName.CPx2:
            PlayerInventory.IncreaseAmountByOne(ItemBase.ItemName.CPx2);
            ShopInventory.SetToSoldOut(ItemBase.ItemName.CPx2);
            PlayerPurchasedStuff.AddItem(PlayerPurchasedStuff.ItemType.cp2);

            break;

        case ItemBase.ItemName.XPx2:
            PlayerInventory.IncreaseAmountByOne(ItemBase.ItemName.XPx2);
            ShopInventory.SetToSoldOut(ItemBase.ItemName.XPx2);
            PlayerPurchasedStuff.AddItem(PlayerPurchasedStuff.ItemType.xp2);
            break;

        case ItemBase.ItemName.UnlockSpecialists:
            PlayerInventory.IncreaseAmountByOne(ItemBase.ItemName.UnlockSpecialists);
            ShopInventory.SetToSoldOut(ItemBase.ItemName.UnlockSpecialists);
            BuyNotificator.UnlockSpecialists();
            break;

        case ItemBase.ItemName.ZombieUnlock:
            PlayerInventory.IncreaseAmountByOne(ItemBase.ItemName.ZombieUnlock);
            ShopInventory.SetToSoldOut(ItemBase.ItemName.ZombieUnlock);

            // If the debrief screen is open, it is told about the unlock so it can update.
            GameObject Ig=GameObject.Find("InGameDebrief(Clone)") as GameObject;
            if(Ig!=null)
            {
                Ig.GetComponent<InGameDebrief>().onBuySuc();
            }


            // The map only refreshes its zombie UI when nextLevel is a non-zero multiple of 8; for
            // example, 16 qualifies and 0 does not.
            if(MenuProperties.nextLevel!=0 && MenuProperties.nextLevel%8==0)
            {
                GameObject map=GameObject.Find("MapScreen/UI");
                if(map!=null)
                {
                    map.GetComponent<MapScreenLogic>().CheckZombieUI();
                }
            }


            break;

        case ItemBase.ItemName.SpecialPresent:
            CommandPoints.AddCommandPoints(ShopInventory.GetItemViaDLC(item).GetPrice().cpPrice);
            CommandPoints.AddPermanentCommandPoints(ShopInventory.GetItemViaDLC(item).GetPrice().cpPrice);
            PlayerInventory.IncreaseAmountByOne(ItemBase.ItemName.SpecialPresent);
            ShopInventory.SetToSoldOut(ItemBase.ItemName.SpecialPresent);
            PlayerPurchasedStuff.AddItem(PlayerPurchasedStuff.ItemType.SpecialPresent);

            SpecialPresentManager.Refresh();
            break;

        case ItemBase.ItemName.FuliPack:
            CommandPoints.AddCommandPoints(ShopInventory.GetItemViaDLC(item).GetPrice().cpPrice);
            CommandPoints.AddPermanentCommandPoints(ShopInventory.GetItemViaDLC(item).GetPrice().cpPrice);
            PlayerInventory.IncreaseAmountByOne(ItemBase.ItemName.FuliPack);
            ShopInventory.SetToSoldOut(ItemBase.ItemName.FuliPack);
            PlayerPurchasedStuff.AddItem(PlayerPurchasedStuff.ItemType.FuliPack);

            SpecialPresentManager.Refresh();
            break;

        case ItemBase.ItemName.ReliveInGame:
            // Revive resumes the level through the object tagged LevelEnd, if the scene has one.
            GameObject levelendCheck=GameObject.FindGameObjectWithTag("LevelEnd");

            if(levelendCheck!=null)
            {
                levelendCheck.GetComponent<LevelEndCheck>().doContinue(true);
            }
            break;

        case ItemBase.ItemName.ItemPack:
            // Adds 30 of each consumable and refreshes the squad's displayed amounts when a squad
            // exists.
            PlayerInventory.AddAmount(ItemBase.ItemName.Grenade,30);
            PlayerInventory.AddAmount(ItemBase.ItemName.AirStrike,30);
            PlayerInventory.AddAmount(ItemBase.ItemName.Bazooka,30);
            if(SquadLogic.GetInstance()!=null)
                SquadLogic.GetInstance().UpdateItemAmount();
            break;

        case ItemBase.ItemName.SpecialistPack_Flamer:
            // Unlocks the specialist permanently. If the shop menu is open it refreshes that menu;
            // otherwise the squad continues into the game.
            SpecialData.GetInstance().BuySpecialForever(PlayerPurchasedStuff.ItemType.flamer);

            GameObject WeChat2=GameObject.Find("RealMoneyMenuNewWeChat(Clone)");
            if(WeChat2!=null)
                WeChat2.GetComponent<RealMoneyMenuNewWeChat>().UpdateShopItem();
            else
                if(SquadLogic.GetInstance()!=null)
                    SquadLogic.GetInstance().GotoGame();
            break;

        case ItemBase.ItemName.SpecialistPack_MachineGunner:
            SpecialData.GetInstance().BuySpecialForever(PlayerPurchasedStuff.ItemType.machineGunner);
            GameObject WeChat1=GameObject.Find("RealMoneyMenuNewWeChat(Clone)");
            if(WeChat1!=null)
                WeChat1.GetComponent<RealMoneyMenuNewWeChat>().UpdateShopItem();
            else
                if(SquadLogic.GetInstance()!=null)
                    SquadLogic.GetInstance().GotoGame();
            break;

        case ItemBase.ItemName.Grenades_Sdk:
            Debug.LogError("Grenades_Sdk");
            // The three SDK consumables grant fixed amounts (12 grenades, 8 bazookas, 5
            // airstrikes) and unpause only if the game is still paused.
            PlayerInventory.AddAmount(ItemBase.ItemName.Grenade,12);
            if(PauseGame.IsPaused())
                PauseGame.Unpause();
            break;
        case ItemBase.ItemName.Bazooka_Sdk:
            Debug.LogError("Bazooka_Sdk");
            PlayerInventory.AddAmount(ItemBase.ItemName.Bazooka,8);
            if(PauseGame.IsPaused())
                PauseGame.Unpause();
            break;
        case ItemBase.ItemName.AirStrike_Sdk:
            Debug.LogError("AirStrike_Sdk");
            PlayerInventory.AddAmount(ItemBase.ItemName.AirStrike,5);
            if(PauseGame.IsPaused())
                PauseGame.Unpause();
            break;

        case ItemBase.ItemName.LegendPackage:
                        // The legend package unlocks two specialists and two uniforms, equips one
                        // of them, and adds 68 of each consumable. It then closes its promo popup
                        // and resets isBuySpecialLegend.
                        SpecialData.GetInstance().BuySpecialForever(PlayerPurchasedStuff.ItemType.deltaForce);
                        SpecialData.GetInstance().BuySpecialForever(PlayerPurchasedStuff.ItemType.gatlingGunner);
                        UniformsScript.GetSpecifiedUniforms(Uniforms.UniformTypes.UNIFORM07);
                        UniformsScript.GetSpecifiedUniforms(Uniforms.UniformTypes.UNIFORM17);
                        Uniforms.SetUniform(Uniforms.UniformTypes.UNIFORM17);
            
                        PlayerInventory.AddAmount(ItemBase.ItemName.Grenade,68);
                        PlayerInventory.AddAmount(ItemBase.ItemName.Bazooka,68);
                        PlayerInventory.AddAmount(ItemBase.ItemName.AirStrike,68);
                        if(GameObject.Find ("SpecialistTuisongLegend(Clone)")!=null){
                            GameObject.Find ("SpecialistTuisongLegend(Clone)").GetComponent<SpecialTuisong> ().Close ();
                        }
                        MenuProperties.isBuySpecialLegend=0;
            if(SquadLogic.GetInstance()!=null)
                SquadLogic.GetInstance().SetGiftState();
            MM.showToast("恭喜获得传奇礼包奖励!");
                        break;
        }

        // Common tail for every item: the flag is cleared before saving, so the saved state
        // reflects the finished purchase.
        PlayPurchaseSuccesfulAudio();
        isPurchaseHappening=false;

        SaveSystem.Save();

        // The price is sent multiplied by 100; for example, a 6 RMB item is reported as "600".
        Statistics.sendMessage(Statistics.Event_MainID_Pay,ItemBuy.GetItemName().ToString(),(""+ItemBuy.GetPrice().RMBPrice*100),Statistics.Success,""+MenuProperties.LoginCount);

        ShopInventory.StatisticsAutoPay(true, ItemBuy);

        ShopInventory.doRebuyItem(true);
    }

    public static void purchaseCancelled()
    {
        // Unpauses unless the product id, with its package prefix removed, is a substring of the
        // list of SDK consumable names; those purchases leave the pause as it is.
        if(canStationary&&!"Grenades_Sdk;Bazooka_Sdk;AirStrike_Sdk".Contains(GetPurchaseProduct().Replace("com.zalrizo.tinytroopers2.",string.Empty)))
            PauseGame.Unpause();

        isPurchaseHappening=false;
        // The item is looked up again from purchaseProduct, which still holds the cancelled id.
        ShopItem ItemBuy=ShopInventory.GetItemViaDLC(purchaseProduct);
        onPayFailed(ItemBuy);
        Statistics.sendFail(Statistics.Event_MainID_PayCancel,ItemBuy.GetItemName().ToString(),(""));
        ShopInventory.StatisticsAutoPay(false,ItemBuy);
        ShopInventory.doRebuyItem(false);
        // resetRebuy runs after doRebuyItem(false) on both the cancel and failure paths, but not
        // after a success.
        ShopInventory.resetRebuy();
    }
    public static string GetPurchaseProduct()
    {
        return purchaseProduct;
    }

    public static void purchaseFailed()
    {
        // Cleared first, so a new StartPurchase is accepted even if a later step in this method
        // throws.
        isPurchaseHappening=false;

        if(canStationary&&!"Grenades_Sdk;Bazooka_Sdk;AirStrike_Sdk".Contains(GetPurchaseProduct().Replace("com.zalrizo.tinytroopers2.",string.Empty)))
            PauseGame.Unpause();

        PlayPurchaseFailedAudio();

        ShopItem ItemBuy=ShopInventory.GetItemViaDLC(purchaseProduct);

        onPayFailed(ItemBuy);

        Statistics.sendMessage(Statistics.Event_MainID_Pay,ItemBuy.GetItemName().ToString(),(""+ItemBuy.GetPrice().RMBPrice*100),Statistics.Failed,""+MenuProperties.LoginCount);
        ShopInventory.StatisticsAutoPay(false,ItemBuy);
        ShopInventory.doRebuyItem(false);
        ShopInventory.resetRebuy();
    }

    /// <summary>
    /// Shared rollback for cancel and failure. A failed revive ends the level as a loss. Failed
    /// specialist packs still continue into the game when the shop menu is not open, matching the
    /// success path; ItemPack and other names do nothing.
    /// </summary>
    static void onPayFailed(ShopItem ItemBuy)
    {
        switch(ItemBuy.GetItemName())
        {
        case ItemBase.ItemName.ReliveInGame:
            GameObject levelendCheck=GameObject.FindGameObjectWithTag("LevelEnd");

            if(levelendCheck!=null)
            {
                levelendCheck.GetComponent<LevelEndCheck>().doGameFail();
            }
            break;

        case ItemBase.ItemName.ItemPack:
            break;

        case ItemBase.ItemName.SpecialistPack_Flamer:
            GameObject WeChat2=GameObject.Find("RealMoneyMenuNewWeChat(Clone)");
            if(WeChat2==null)
                if(SquadLogic.GetInstance()!=null)
                    SquadLogic.GetInstance().GotoGame();
            break;

        case ItemBase.ItemName.SpecialistPack_MachineGunner:
            GameObject WeChat1=GameObject.Find("RealMoneyMenuNewWeChat(Clone)");
            if(WeChat1==null)
                if(SquadLogic.GetInstance()!=null)
                    SquadLogic.GetInstance().GotoGame();
            break;
        }


    }

    public static void productListRequestFailed(string error)
    {
    }

    public static void restoreTransactionsFailed(string error)
    {
        Debug.Log("restoreTransactionsFailed: "+error);
    }

    public static void restoreTransactionsFinished()
    {
        Debug.Log("restoreTransactionsFinished");
    }

    static void PlayPurchaseSuccesfulAudio()
    {
    }

    static void PlayPurchaseFailedAudio()
    {
    }

    /// <summary>
    /// Formats the item's RMB price followed by the currency character; for example, a price of 6
    /// gives "6元".
    /// </summary>
    public static string GetPrice(ItemBase.ItemName itemToCheck)
    {
        string formattedPrice="---";
        string tempProductId=ShopInventory.GetItem(itemToCheck).GetDLClink();
        ShopItem.ShopPrice tempPrice=ShopInventory.GetItem(itemToCheck).GetPrice();
        formattedPrice=tempPrice.RMBPrice.ToString();
        return formattedPrice+"元";
    }


    /// <summary>
    /// Makes sure an MMSDK object exists, then attaches an IAPdebugBuy that is initialised with the
    /// current product, tips text and the money-short flag.
    /// </summary>
    static void PurchaseProducting(string tips,bool isMoneyShort)
    {
        GameObject mm_go=GameObject.Find("MMSDK") as GameObject;
        if(!(mm_go))
        {
            mm_go = new GameObject("MMSDK");
            mm_go.AddComponent<MMSDK>();
        }

        GameObject PurchaseProducting=GameObject.Find("PurchaseProducting") as GameObject;

        if(canStationary)
        {
            // In stationary mode an existing PurchaseProducting object is reused as it is, and no
            // new Init call is made.
            if(!(PurchaseProducting))
            {
                PurchaseProducting=new GameObject("PurchaseProducting");
                PurchaseProducting.AddComponent<IAPdebugBuy>().Init(purchaseProduct,tips,isMoneyShort);
            }
        }
        else
        {
            if(PurchaseProducting)
            {
                // In non-stationary mode the old component is replaced. Unity's Destroy takes
                // effect at the end of the frame, so the new component sits alongside the old one
                // until then.
                Object.Destroy(PurchaseProducting.GetComponent<IAPdebugBuy>());
                PurchaseProducting.AddComponent<IAPdebugBuy>().Init(purchaseProduct,tips,isMoneyShort);
            }
            else
            {
                PurchaseProducting = new GameObject("PurchaseProducting");
                PurchaseProducting.AddComponent<IAPdebugBuy>().Init(purchaseProduct,tips,isMoneyShort);
            }
        }
    }

}
