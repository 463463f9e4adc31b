/*
 * Handles the buttons of a recommendation popup. Six Buy methods start a store purchase through
 * IAPagent and close at once, while BuySuperProp and BuyNewYear spend DogTags, grant items and
 * save. When DogTags fall short, the method hands its own name to ShopInventory.setRebuyItem and
 * the dialog stays open. close reports a cancel to MMSDK.BuySDKEvent when no purchase is under
 * way, then destroys RecommendDlg's GameObject.
 */
using UnityEngine;

public class RecommendLogic : MonoBehaviour {
    public static RecommendLogic Instance;
    public Transform RecommendDlg;
    
    /// <summary>
    /// Awake sets Instance, so the last component to wake is the one other code reaches.
    /// </summary>
    void Awake()
    {
        Instance = this;
    }

	// Update is called once per frame
	void Update () {
	
	}
    public void BuyValue()
    {
        // Uses the pack's DLC link and pay-tip text; the other store Buy methods follow the same
        // pattern.
        IAPagent.StartPurchase(ShopInventory.GetItem(ItemBase.ItemName.ValuePack).GetDLClink(),
                                ShopInventory.getPayTips(ItemBase.ItemName.ValuePack));
        close();
    }
    public void BuySpecialPresent()
    {
        IAPagent.StartPurchase(ShopInventory.GetItem(ItemBase.ItemName.SpecialPresent).GetDLClink(),
                                ShopInventory.getPayTips(ItemBase.ItemName.SpecialPresent));
        close();
    }

    public void BuyRookie()
    {
        IAPagent.StartPurchase(ShopInventory.GetItem(ItemBase.ItemName.RookiePack).GetDLClink(),
                                ShopInventory.getPayTips(ItemBase.ItemName.RookiePack));
        close();
    }

    public void BuySuperProp()
    {
        ShopItem item = ShopInventory.GetItem(ItemBase.ItemName.ItemPack);
        // Only the DogTags balance is checked; success deducts the medal price and grants 8 each
        // of Grenade, AirStrike and Bazooka.
        if (item.CanPlayerAfford(0, DogTags.GetDogTags()))
        {
            DogTags.ReduceDogTags(item.GetPrice().medalPrice);
            PlayerInventory.AddAmount(ItemBase.ItemName.Grenade, 8);
            PlayerInventory.AddAmount(ItemBase.ItemName.AirStrike, 8);
            PlayerInventory.AddAmount(ItemBase.ItemName.Bazooka, 8);
            SaveSystem.Save();
            close();
        }
        else
        {
            // Mission code is level * 10 + stars: nextLevel 12 with 3 stars gives 123, so a price
            // of 50 yields remarks 0|50|123|1|1.
            int curlevel = MenuProperties.nextLevel;
            int curStars = LevelStatics.GetLevelStars();
            string remarks = "0" + "|" + item.GetPrice().medalPrice + "|" + (curlevel * 10 + curStars) + "|1" + "|1";      // defaultUseMedal|defaultPrice|curMission|effect|isTab
            ShopInventory.setRebuyItem(item.GetItemName(), this, "BuySuperProp", remarks);
        }
        // Statistics go out on both the success and the shortfall path.
        string mission = "" + (MenuProperties.nextLevel * 10 + LevelStatics.GetLevelStars());
        // YES when the loaded scene is not MainMenuNew; it also ends the TalkingData event name.
        string curScreen = Application.loadedLevelName != "MainMenuNew" ? "YES" : "NO";
        Statistics.sendSuc(Statistics.Event_MainID_BtnClick, ItemBase.ItemName.ItemPack.ToString(), mission + "|" + curScreen);
        if (MM.useTalkingdata())
        {
            var key = TextManager.GetText("STATISTICS_MISSION");
            var dic = new System.Collections.Generic.Dictionary<string, object>();
            dic.Add(key, mission);
            TalkingDataGA.OnEvent(ItemBase.ItemName.ItemPack.ToString() + "_InGame_" + curScreen, dic);
        }
    }
    public void BuyNewYear()
    {
        // Owning either the pack or its uniform counts as already bought: the icon is reset and
        // the dialog closed, with no charge.
        if (PlayerInventory.DoesPlayerHave(ItemBase.ItemName.NewYearPack) || PlayerInventory.DoesPlayerHave(ItemBase.ItemName.Uniform17))
        {
            //已经购买
            NewYearIconManager.reset();
            close();
            return;
        }
        int medal = ShopInventory.GetItem(ItemBase.ItemName.NewYearPack).GetPrice().medalPrice;
        // A balance equal to the price is enough.
        if (DogTags.GetDogTags() < medal)
        {
            ShopInventory.setRebuyItem(ItemBase.ItemName.NewYearPack, this, "BuyNewYear");
        }
        else
        {
            // Both the pack and the uniform are recorded as bought, which the ownership check
            // above finds on a later call.
            DogTags.ReduceDogTags(medal);
            ShopInventory.BuyItem(ItemBase.ItemName.NewYearPack);
            ShopInventory.BuyItem(ItemBase.ItemName.Uniform17);
            //CommandPoints
            CommandPoints.AddCommandPoints(GameSettings.NewYear_Cp);
            CommandPoints.AddPermanentCommandPoints(GameSettings.NewYear_Cp);
            //PlayerProp
            PlayerInventory.AddAmount(ItemBase.ItemName.Grenade, GameSettings.NewYear_GrenadeNum);
            PlayerInventory.AddAmount(ItemBase.ItemName.Bazooka, GameSettings.NewYear_BazookaNum);
            PlayerInventory.AddAmount(ItemBase.ItemName.AirStrike, GameSettings.NewYear_AirstrikeNum);
            //uniform
            Uniforms.SetUniform(Uniforms.UniformTypes.UNIFORM17);
            //save it
            SaveSystem.Save();
            // GameObject.Find returns null when no SquadUI is in the scene, so the uniform refresh
            // is skipped there.
            GameObject squadUI = GameObject.Find("SquadUI");
            if (squadUI != null)
            {
                squadUI.GetComponent<SquadLogic>().UpdateUniforms();
            }
            if (MM.useTalkingdata())
            {
                var dic = new System.Collections.Generic.Dictionary<string, object>();
                dic.Add("狮王礼包", 1);
                TalkingDataGA.OnEvent("狮王礼包", dic);
            }
            NewYearIconManager.reset();
            close();
        } 
    }

    public void BuyFuli()
    {
        IAPagent.StartPurchase(ShopInventory.GetItem(ItemBase.ItemName.FuliPack).GetDLClink(),
                                ShopInventory.getPayTips(ItemBase.ItemName.FuliPack));
        close();
    }

    public void BuyZombieUnlock()
    {
        IAPagent.StartPurchase(ShopInventory.GetItem(ItemBase.ItemName.ZombieUnlock).GetDLClink(),
                                ShopInventory.getPayTips(ItemBase.ItemName.ZombieUnlock));
        close();
    }

    public void close()
    {
        // Passes IAPagent's current purchase product with the cancel; skipped when nothing
        // subscribes to BuySDKEvent.
        if (!IAPagent.IsPurchaseHappening() && MMSDK.BuySDKEvent != null)
        {
            MMSDK.BuySDKEvent(PopupResult.Cancel, IAPagent.GetPurchaseProduct());
        }
        if (RecommendDlg != null)
        {
            Destroy(RecommendDlg.gameObject);
        }
    }
    public void buyVIP()
    {
        IAPagent.StartPurchase(ShopInventory.GetItem(ItemBase.ItemName.Vip).GetDLClink(),
                                ShopInventory.getPayTips(ItemBase.ItemName.Vip));
        close();
        
    }
}
