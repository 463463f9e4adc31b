/*
 * Tracks a seven-day purchase event through PlayerPrefs. Each day's status flag is kept in the
 * '#'-separated "lingqutag" string, mirrored in the static sevendaybuytag array. totalloginnum
 * counts distinct login days, and missfag marks earlier days that stayed at "0". Inside the window
 * set by AnalyTimeString, buyaward and LingQuButton write today's or a given day's flag. The Prop
 * methods grant purchase rewards, doubled or topped up when isVIP is set in Start. They then show
 * a popup, refresh the squad screen and save.
 */
using UnityEngine;
using LitJson;
using System;
public class Sevendaybuy : MonoBehaviour
{
    /// <summary>
    /// Per-day flags; the index is the day minus one. Values written here are "0" at first, "1" by
    /// LingQuButton, "2" by buyaward and "3" by missfag.
    /// </summary>
    public static string[] sevendaybuytag = new string[8];

    /// <summary>
    /// Event window bounds set by AnalyTimeString. buyaward and LingQuButton act only strictly
    /// between them.
    /// </summary>
    public static System.DateTime starttime;
    public static System.DateTime endtime;

    System.DateTime dt1;
    System.DateTime dt2;

    /// <summary>
    /// Computed in Start from MenuProperties.VipEndDate. The Prop methods double or add rewards
    /// when it is true.
    /// </summary>
    public static bool isVIP = false;

    /// <summary>
    /// Set just before the main-menu shop is opened from OpenShopGift.
    /// </summary>
    public static bool isseventfawardbtn=false;

    // Use this for initialization
    void Awake()
    {
        // The first run seeds seven "0" flags. The trailing '#' makes Split yield an extra, empty
        // element.
        if (PlayerPrefs.GetString("lingqutag") == string.Empty)
        {
            PlayerPrefs.SetString("lingqutag", "0#0#0#0#0#0#0#");
        }
        sevendaybuytag = PlayerPrefs.GetString("lingqutag").Split('#');
        // missfag needs the flags loaded first.
        missfag();
        Debug.Log("lingqutag:" + PlayerPrefs.GetString("lingqutag"));
        Debug.Log("unity:buyactivitytime" + PlayerPrefs.GetString("buyactivitytime"));
 

    }


    void Start()
    {
        // VipEndDate is read as ticks. Comparing Now with the end's Date means VIP holds until
        // midnight at the start of that day.
        DateTime dt2 = new System.DateTime(MenuProperties.VipEndDate);
        if (System.DateTime.Now <= dt2.Date)
        {

            isVIP = true;

        }
        else
        {
            isVIP = false;
        }
        Debug.Log("登陆次数：" + PlayerPrefs.GetInt("totalloginednum"));
    }

    public void exit()
    {
        Destroy(this.gameObject);
    }
    /// <summary>
    /// Counts distinct calendar days with a login. A missing stamp gets an old fallback value so
    /// the first call counts. Counting goes on while the stored count is 7 or less, so it tops out
    /// at 8: a count of 7 on a new day becomes 8, and after that neither the count nor the stamp
    /// changes.
    /// </summary>
    public static void totalloginnum()
    {
        if (PlayerPrefs.GetString("LastLogindata") == string.Empty)
        {
            PlayerPrefs.SetString("LastLogindata", "1999-01-01 00:00:00");
        }
        System.DateTime dt2 = System.DateTime.Parse(PlayerPrefs.GetString("LastLogindata"));
        Debug.Log("unity:buyactivitytime" + PlayerPrefs.GetString("buyactivitytime"));

        if (PlayerPrefs.GetInt("totalloginednum", 0) <= 7)
        {
            // Only date parts are compared, so several logins on one day add one.
            if (System.DateTime.Now.Date > dt2.Date)
            {
                PlayerPrefs.SetString("LastLogindata", System.DateTime.Now.ToString());
                PlayerPrefs.SetInt("totalloginednum", PlayerPrefs.GetInt("totalloginednum", 0) + 1);
                Debug.Log("上次登陆时间：" + PlayerPrefs.GetString("LastLogindata"));
                Debug.Log("登陆次数：" + PlayerPrefs.GetInt("totalloginednum"));      
            }
            else
            {
                Debug.Log("上次登陆时间：" + PlayerPrefs.GetString("LastLogindata"));
                Debug.Log("登陆次数：" + PlayerPrefs.GetInt("totalloginednum"));
            }
        }
    }
    /// <summary>
    /// Flags earlier days that are still "0" as "3". Example: with a login count of 4, slots 0, 1
    /// and 2 are changed if they hold "0", while slot 3, the current day, is left alone.
    /// </summary>
    void missfag()
    {
        for (int i = 1; i < sevendaybuytag.Length; i++)
        {
            if (i < PlayerPrefs.GetInt("totalloginednum") && sevendaybuytag[i - 1] == "0")
            {
                saveEverytag(i - 1, "3");
            }
        }
    }

    /// <summary>
    /// day is 1-based. Outside the event window nothing is recorded.
    /// </summary>
    public static void LingQuButton(int day)
    {
        if (System.DateTime.Now > starttime && System.DateTime.Now < endtime)
        {
            Debug.Log("登陆天数<7:" + PlayerPrefs.GetInt("totalloginednum"));
            saveEverytag(day-1, "1");
        }
    }
    /// <summary>
    /// Expects "start#end", with each part parsed by DateTime.Parse in the current culture. Null or
    /// empty input uses the built-in window. The string must contain '#', since restore[1] is read.
    /// </summary>
    public static void AnalyTimeString(string time)
    {
        Debug.Log("awaketime");

        string defaultTime = "2016-04-22 00:00:00#2016-05-08 23:59:59";
        if (time == null || time == string.Empty)
        {
            time = defaultTime;
        }

        string[] restore = time.Split('#');
        if (restore.Length == 0)
        {
            return;
        }
        starttime = System.DateTime.Parse(restore[0]);
        endtime = System.DateTime.Parse(restore[1]);
        Debug.Log("starttime:" + starttime);
        Debug.Log("endtime:" + endtime);
    }

    /// <summary>
    /// day is 0-based here. Rewrites the whole pref from the array, appending '#' after every
    /// element, so the stored string always ends with '#'.
    /// </summary>
    public static void saveEverytag(int day, string tag)
    {
        sevendaybuytag[day] = tag;      
        string signs = string.Empty;
        for (int i = 0; i < sevendaybuytag.Length; i++)
        {
            signs += sevendaybuytag[i] + '#';

        }

        PlayerPrefs.SetString("lingqutag", signs);
        Debug.Log("领取标记:" + PlayerPrefs.GetString("lingqutag"));
    }
    /// <summary>
    /// Runs inside the event window while the login count is 7 or less. The count must be at least
    /// 1, since index count minus one is used. Unless today's slot is already "1", it is marked
    /// "2". The event dialog prefab is then loaded from Resources, but only when the top bar is in
    /// map-screen state and the real-money menu is not open.
    /// </summary>
    public static void buyaward()
    {

        if (System.DateTime.Now > starttime && System.DateTime.Now < endtime)
        {
            Debug.Log("在七天活动时间内:" + System.DateTime.Now);

            Debug.Log("登陆次数：" + PlayerPrefs.GetInt("totalloginednum"));
            if (PlayerPrefs.GetInt("totalloginednum") <= 7)
            {
                Debug.Log("登陆天数<7:" + PlayerPrefs.GetInt("totalloginednum"));
                if (sevendaybuytag[PlayerPrefs.GetInt("totalloginednum") - 1] != "1")
                {
                    saveEverytag(PlayerPrefs.GetInt("totalloginednum") - 1, "2");
                    if (GameObject.FindGameObjectWithTag("TopBar") != null && GameObject.FindGameObjectWithTag("TopBar").GetComponent<TopBarLogic>().GetState() == TopBarLogic.TopBarState.MapScreen && GameObject.Find("RealMoneyMenuNew(Clone)") == null)
                    {
                        Instantiate(Resources.Load("EventDlg/Sevendaybuy"));
                    }
                }
                else
                {
                    Debug.Log("当天已经领取过了：" + PlayerPrefs.GetString("lingqutag"));
                }
            }           
        }

    }

    /// <summary>
    /// Grants giftnum grenades, bazookas and air strikes each, doubled for VIP, so giftnum 10 gives
    /// 20 of each. Only 10, 20 and 30 add item lines to the popup text; other values grant items
    /// but show just the header.
    /// </summary>
    public static void PropGift(int giftnum)
    {
        if (isVIP)
        {
            PlayerInventory.AddAmount(ItemBase.ItemName.Grenade, giftnum * 2);
            PlayerInventory.AddAmount(ItemBase.ItemName.Bazooka, giftnum * 2);
            PlayerInventory.AddAmount(ItemBase.ItemName.AirStrike, giftnum * 2);
        }
        else
        {
            PlayerInventory.AddAmount(ItemBase.ItemName.Grenade, giftnum);
            PlayerInventory.AddAmount(ItemBase.ItemName.Bazooka, giftnum);
            PlayerInventory.AddAmount(ItemBase.ItemName.AirStrike, giftnum);
        }
         // Builds the header from the localized template and removes one fixed word from it.
         String ptext = String.Format(TextManager.GetText("PurchaseSuccess"), TextManager.GetText("REAL_MONEY_GIFT"));
			ptext = ptext.Replace("奖牌", string.Empty);
        switch (giftnum)
        {

            case 10:
                if (isVIP)
                {
                    ptext += "\nVIP翻倍\n火箭筒20枚\n手榴弹20个\n空中支援20个";
                }
                else
                {
                    ptext += "\n火箭筒10枚\n手榴弹10个\n空中支援10个";
                }
                break;
            case 20:
                if (isVIP)
                {

                    ptext += "\nVIP翻倍\n火箭筒40枚\n手榴弹40个\n空中支援40个";

                }
                else
                {

                    ptext += "\n火箭筒20枚\n手榴弹20个\n空中支援20个";

                }
                break;
            case 30:
                if (isVIP)
                {

                    ptext += "\nVIP翻倍\n火箭筒60枚\n手榴弹60个\n空中支援60个";

                }
                else
                {

                    ptext += "\n火箭筒30枚\n手榴弹30个\n空中支援30个";

                }

                break;
        }

        PopupFactory.CreateCustomPopup(TextManager.GetText("GETAWARD_TITLE"), ptext, null, PopupController.PopupImage.Nothing);
        if (SquadLogic.GetInstance() != null)
        {
            SquadLogic.GetInstance().UpdateItemAmount();
        }
        SaveSystem.Save();
    }

    /// <summary>
    /// Day 4 concerns Uniform08 and day 6 Uniform06; other days grant nothing but still show the
    /// popup and save. If the uniform is already owned, dog tags replace it: 100 or 300, doubled
    /// for VIP. Otherwise the uniform is bought, and VIP adds the same amount of dog tags on top.
    /// </summary>
    public static void PropSkin(int day)
    {
		String ptext = String.Format(TextManager.GetText("PurchaseSuccess"), TextManager.GetText("REAL_MONEY_GIFT"));
		ptext = ptext.Replace("奖牌", string.Empty);
        if (day == 4)
        {

            if (isVIP)
            {
                if (ShopInventory.IsItemBought(ItemBase.ItemName.Uniform08))
                {
                    DogTags.AddDogTags(200);
                    ptext += "\nVIP双倍\n200奖牌";
                }
                else
                {
                    ShopInventory.BuyItem(ItemBase.ItemName.Uniform08);
                    DogTags.AddDogTags(100);
                    ptext += "\nVIP双倍\n城市迷彩服\n100奖牌";
                }

            }
            else
            {
                if (ShopInventory.IsItemBought(ItemBase.ItemName.Uniform08))
                {
                    DogTags.AddDogTags(100);
                    ptext += "\n您已拥有，给予等价奖牌\n100奖牌";
                }
                else
                {
                    ShopInventory.BuyItem(ItemBase.ItemName.Uniform08);
                    ptext += "\n城市迷彩服";
                }
            }
        }
        else if (day == 6)
        {

            if (isVIP)
            {
                if (ShopInventory.IsItemBought(ItemBase.ItemName.Uniform06))
                {
                    DogTags.AddDogTags(600);
                    ptext += "\nVIP双倍\n600奖牌";
                }
                else
                {
                    ShopInventory.BuyItem(ItemBase.ItemName.Uniform06);
                    DogTags.AddDogTags(300);
                    ptext += "\nVIP双倍\n三角洲战斗服\n300奖牌";
                }
            }
            else
            {
                if (ShopInventory.IsItemBought(ItemBase.ItemName.Uniform06))
                {
                    DogTags.AddDogTags(300);
                    ptext += "\n您已拥有，给予等价奖牌\n300奖牌";
                }
                else
                {

                    ShopInventory.BuyItem(ItemBase.ItemName.Uniform06);
                    ptext += "\n三角洲战斗服";
                }
            }
          
        }
        PopupFactory.CreateCustomPopup(TextManager.GetText("GETAWARD_TITLE"), ptext, null, PopupController.PopupImage.Nothing);
        if (SquadLogic.GetInstance() != null)
        {
            SquadLogic.GetInstance().UpdateItemAmount();
        }
        SaveSystem.Save();
    }
    /// <summary>
    /// Same pattern for permanent specialists: day 2 is the medic, valued at 150 dog tags, and day
    /// 7 is deltaForce, valued at 400. The isForver flag of the spDic entry decides between
    /// granting the specialist and paying dog tags. VIP doubles the payout or adds it alongside the
    /// specialist. The dictionary must hold an entry for the type.
    /// </summary>
    public static void PropSpecialForever(int day)
    {
		String ptext = String.Format(TextManager.GetText("PurchaseSuccess"), TextManager.GetText("REAL_MONEY_GIFT"));
		ptext = ptext.Replace("奖牌", string.Empty);
        if (day == 2)
        {

            if (isVIP)
            {
                if (SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.medic].isForver)
                {
                    DogTags.AddDogTags(300);
                    ptext += "\nVIP双倍\n300奖牌";

                }
                else
                {
                    SpecialData.GetInstance().BuySpecialForever(PlayerPurchasedStuff.ItemType.medic);
                    DogTags.AddDogTags(150);
                    ptext += "\nVIP双倍\n永久医疗兵\n150奖牌";
                }
            }
            else
            {
                if (SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.medic].isForver)
                {
                    DogTags.AddDogTags(150);
                    ptext += "\n您已拥有，给予等价奖牌\n150奖牌";

                }
                else
                {
                    SpecialData.GetInstance().BuySpecialForever(PlayerPurchasedStuff.ItemType.medic);
                    ptext += "\n永久医疗兵";
                }
            }
        }
        else if (day == 7)
        {
            if (isVIP)
            {
                if (SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.deltaForce].isForver)
                {
                    DogTags.AddDogTags(800);
                    ptext += "\nVIP双倍\n800奖牌";
                }
                else
                {
                    SpecialData.GetInstance().BuySpecialForever(PlayerPurchasedStuff.ItemType.deltaForce);
                    DogTags.AddDogTags(400);
                    ptext += "\nVIP双倍\n永久三角洲特种部队\n400奖牌";
                }
            }
            else
            {
                if (SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.deltaForce].isForver)
                {

                    DogTags.AddDogTags(400);
                    ptext += "\n您已拥有，给予等价奖牌\n400奖牌";
                }
                else
                {
                    SpecialData.GetInstance().BuySpecialForever(PlayerPurchasedStuff.ItemType.deltaForce);
                    ptext += "\n永久三角洲特种部队";
                }
            }
        }
        PopupFactory.CreateCustomPopup(TextManager.GetText("GETAWARD_TITLE"), ptext, null, PopupController.PopupImage.Nothing);
        if (SquadLogic.GetInstance() != null)
        {
            SquadLogic.GetInstance().UpdateItemAmount();
        }
        SaveSystem.Save();
    }
    /// <summary>
    /// Points the real-money shop at its specials page before opening it.
    /// </summary>
    public void OpenShopGift()
    {
        MenuProperties.realMoneyPageToShow = RealMoneyMenuNew.RealMoneyState.SpecialsPage;

        if (Application.loadedLevelName == GameSettings.mainMenuSceneName)
        {
            if(GameObject.Find("TopBar")!=null)
            {
                // Destroy takes effect at the end of the frame, so the lines after it still run.
                Destroy(this.gameObject);
                isseventfawardbtn = true;
                GameObject.Find("TopBar").GetComponent<TopBarLogic>().ShopButton();
            }
           


        }
        else
        {
            // Outside the main menu, the in-game menu's real-money screen is opened instead,
            // provided the InGameButtons object exists.
            GameObject InGameButtons = GameObject.FindGameObjectWithTag("InGameButtons");
            if (InGameButtons != null)
            {
                InGameButtons.transform.Find("InGameMenu").GetComponent<InGameMenuNew>().OpenRealMoney();
            }
        }
    }
}
