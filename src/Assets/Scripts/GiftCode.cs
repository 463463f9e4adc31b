/*
 * Boots the game's static state on startup and keeps receiving string messages from the server or
 * platform for the rest of the session, because Start marks the object to survive scene loads.
 * Each handler does one of three things with its string: caches it in PlayerPrefs, sets static
 * flags in GameSettings or MenuProperties, or forwards it through the static OnRecivedata event
 * with a numeric type code. Subscribers such as RechargeList switch on that code. Several handlers
 * fall back to the PlayerPrefs copy when the new value is empty, null or too short, so data from
 * earlier runs is used until fresh data arrives.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;
using System;

public class AndroidToU3DUIMsgCtrl : MonoBehaviour
{
    public static int buySpeical = 0;

    /// <summary>
    /// The int is a message code set by the handler that raised it. RechargeList reads 8–12, the
    /// zombie-rank handlers send 26–29, and ReceiveServerData passes through whatever number
    /// precedes the colon.
    /// </summary>
    public delegate void SeverCallback(string data, int type);

    /// <summary>
    /// The event is static, so each subscriber outlives any one scene unless it removes itself, as
    /// RechargeList does in OnDestroy. ReceiveServerData raises it only when it has a subscriber
    /// and the data is non-empty.
    /// </summary>
    public static event SeverCallback OnRecivedata;

    // Use this for initialization
    void Awake()
    {
        PlayerUpgrades.LoadUpgrades();
        TextManager.LoadLanguage(LanguageDetect.getLanguageFileFromAutoDetect());
        IAPagent.Init();
        NewButtonAgent.Init();
        PlayerPurchasedStuff.Start();

        if (GameSettings.IsLowiPhoneGeneration())
        {
            MenuProperties.videoRecording = false;
        }

        SaveSystem.Load();
        SaveSystem.LoadSoldiers();

        // Reads SpecialData before SpecialistBuy.InitSoldier so that the soldier setup on the next
        // line sees the loaded instance.
        SpecialData.instance = LocalDataManager.readData<SpecialData>(null);
        SpecialistBuy.InitSoldier();

        EquipmentTopBuy.AnalyPriceString(null);
        equipmenTopTry.ResetArmorCurrLevel();
        // An empty argument makes OnGetSkinPrice restore the price cached by an earlier run
        // instead of overwriting it.
        OnGetSkinPrice(String.Empty); 
    }

    void Start()
    {
        // Keeps this handler object alive across scene loads so later messages still find it and
        // the cached statics stay filled.
        DontDestroyOnLoad(gameObject);
        // Parses the cached seven-day activity time before any server value arrives;
        // OnGetSeventBuyactivityTime re-parses it when a new one comes in.
        Sevendaybuy.AnalyTimeString(PlayerPrefs.GetString("buyactivitytime"));
        // An empty tag resets ChannelTag to its default "true".
        OnGetChannelTag(string.Empty);

        OnGetAllEquipmentPrice(string.Empty);

        Sevendaybuy.totalloginnum();

        if (Application.isEditor)
        {
            // In the editor, an activity list with a single type-73 entry and a bullet list are
            // fed in, so the zombie-rank branch of onGetAllActivityList runs without a server.
            string a = "#73|2016-05-6 23:59:59|2016-02-25#";
            onGetAllActivityList(a);
            OnGetZombieUnlockBullet("1|2|3|4");
        }
    }

    
    /// <summary>
    /// Reset to "true" whenever OnGetChannelTag receives null or an empty string.
    /// </summary>
    public static string ChannelTag = "true";
    public static string AllActivityType = string.Empty;
    public static string ServerSkinPrice = string.Empty;

    /// <summary>
    /// A non-empty string replaces both the static and the PlayerPrefs copy. An empty or null one
    /// loads the stored copy, which PlayerPrefs returns as "" if nothing was ever saved.
    /// </summary>
    void OnGetSkinPrice(string prices)
    {
        if (!string.IsNullOrEmpty(prices))
        {
            ServerSkinPrice = prices;
            PlayerPrefs.SetString("ServerSkinPrice", prices);
        }
        else
        {
            ServerSkinPrice = PlayerPrefs.GetString("ServerSkinPrice");
        }
    }

    void OnGetAllEquipmentPrice(string prices)
    {
        PlayerUpgrades.ParseSeverEquipmentPrice(prices);
    }

    void OnGetZombieUnlockBullet(string data)
    {
        Debuger.LogError("  GetZombieUnlockBullet( " + data +" )" );

        // Only non-empty replies overwrite the stored bullet data, so an empty reply keeps the
        // previous run's value.
        if (!string.IsNullOrEmpty(data))
        {
            PlayerPrefs.SetString("ZombieUnlockBulletData", data);          //如果返回有用的数据则进行存储
        }
        
    }

    void OnUseSdkBuyItem(string data)
    {
        Debuger.LogError("  OnUseSdkBuyItem( " +data +")");

        // Only the exact lowercase text "true" turns SDK purchasing on; "True", "1" or any other
        // text turns it off.
        if (data.Equals("true"))
        {
            GameSettings.useSdkBuy = true;

        }
        else
        {
            GameSettings.useSdkBuy = false;
        }
    }

    void Update()
    {

    }

    void onGetTopTenDay(string data)
    {
        Debug.Log("U3D已经得到数据：" + data);
        // Code 8 is what RechargeList parses as the daily top list. Each handler below forwards
        // its raw string unchanged with its own fixed code.
        OnRecivedata(data, 8);
    }

    void onGetTopTenAll(string data)
    {
        Debug.Log("U3D已经得到数据：" + data);
        OnRecivedata(data, 9);
    }

    void onGetSelfRankDay(string data)
    {
        Debug.Log("U3D已经得到数据：" + data);
        OnRecivedata(data, 10);
    }

    void onGetSelfRankAll(string data)
    {
        Debug.Log("U3D已经得到数据：" + data);
        OnRecivedata(data, 11);
    }

    void onGetSelf15Rank(string data)
    {
        Debug.Log("U3D已经得到数据：" + data);
        OnRecivedata(data, 12);
    }

    void onGetDaily5Rank(string data)
    {
        Debug.Log("U3D已经得到数据：" + data);
        OnRecivedata(data, 21);
    }

    void onGetTotal5Rank(string data)
    {
        Debug.Log("U3D已经得到数据：" + data);
        OnRecivedata(data, 22);
    }

    void onGetSelfDailyRank(string data)
    {
        Debug.Log("U3D已经得到数据：" + data);
        OnRecivedata(data, 23);
    }

    void onGetSelfTotalRank(string data)
    {
        Debug.Log("U3D已经得到数据：" + data);
        OnRecivedata(data, 24);
    }

    void onGetSelfAyerRank(string data)
    {
        Debug.Log("U3D已经得到数据：" + data);
        OnRecivedata(data, 25);
    }


    //僵尸模式排行榜数据处理

    void onGetAllZombieScoreRank(string data)
    {
        // Codes 26–28 have no case in RechargeList's switch and end in its default branch there.
        Debug.Log("U3D获取所有僵尸积分排行数据 &&&&&&&&&&&："+data);
        OnRecivedata(data, 26);
    }
    void onGetZombieSubmitPoint(string data)
    {
        Debug.Log("U3D提交僵尸排行积分回调 &&&&&&&&&&&：" + data);
        OnRecivedata(data, 27);

    }
    void onGetZombieUpdateName(string data)
    {
        Debug.Log("U3D提交僵尸排行昵称回调 &&&&&&&&&&&：" + data);
        OnRecivedata(data, 28);

    }

    //取得活动列表
    void onGetAllActivityList(string list)
    {
        // Every flag is reset first, so an activity absent from this list ends up off. The zombie
        // rank stays hidden and counted as ended unless a type-73 entry is found below.
        GameSettings.ZombieRankActivitisEnd = true;
        GameSettings.ZombieRankActivitisAllHide = true;
        GameSettings.OnlineGift = true;
        GameSettings.RechargeList = false;
        GameSettings.ZombieRank = false;
        // Entries are '#'-separated and fields are '|'-separated. For "#73|A|B#", the split gives
        // "", "73|A|B" and "". The empty segments split to a single "" that matches no type, so
        // they are skipped.
        string[] splits = list.Split('#');
        for (int i = 0; i < splits.Length; i++)
        {
            string[] lists = splits[i].Split('|');
            if (lists[0].Equals("73"))
            {
                GameSettings.ZombieRank = true;
                GameSettings.ZombieRankActivitisAllHide = false;
                // Field 2 is kept verbatim as the start. Field 1 must be parseable by
                // DateTime.Parse, or an exception stops the loop, and it is stored re-formatted as
                // yyyy-MM-dd.
                GameSettings.ZombieRankStartTime = lists[2];
                GameSettings.ZombieRankEndTime = DateTime.Parse(lists[1]).ToString("yyyy-MM-dd");
                if (Application.isEditor)
                {
                    // A negative day difference means the end is still ahead, so the activity is
                    // marked running. In the editor the local clock is used; elsewhere
                    // MM.getSystemDate is used.
                    double datetotal = (DateTime.Now - DateTime.Parse(lists[1])).TotalDays;
                    if (datetotal < 0)
                    {
                        GameSettings.ZombieRankActivitisEnd = false;        //如果活动没有结束则刷新本地信息
                        if (PlayerPrefs.HasKey("ZombieWeeklyRank_Reward"))          //兼容老版本，需要刷新掉周排行获奖信息
                        {
                            PlayerPrefs.DeleteKey("ZombieWeeklyRank_Reward");
                        }
                    }
                }
                else
                {
                    double datetotal = (MM.getSystemDate() - DateTime.Parse(lists[1])).TotalDays;
                    if (datetotal < 0)
                    {
                        // An already-passed end leaves ZombieRankActivitisEnd true and keeps any
                        // stored reward key.
                        GameSettings.ZombieRankActivitisEnd = false;
                        if (PlayerPrefs.HasKey("ZombieWeeklyRank_Reward"))          //兼容老版本，需要刷新掉周排行获奖信息
                        {
                            PlayerPrefs.DeleteKey("ZombieWeeklyRank_Reward");
                        }
                    }

                }
            }
            else if (lists[0].Equals("69"))
            {
            }
        }
    }

    //领取每日10位排行奖励 回调
    void onGetZombieCheckAward(string data)
    {
        Debug.Log("U3D校验日排行奖励 &&&&&&&&&&&：" + data);
        // The expected reply is "status|rank". Only status "0" grants anything; any other status
        // just logs the failure. The rank must be an integer or int.Parse throws.
        string[] lis = data.Split('|');
        if (lis[0].Equals("0"))
        {
            Debug.LogError("1111111111111领奖成功"+lis[1]);
            OnRecivedata(data, 29);
            // Rank sets the tier: 1 gives 100 medals and 10 of each item; 2–3 give 50 and 5; 4–10
            // give 30 and 3; 11–100 give 10 and 1. For example, rank 7 yields 30 medals plus 3
            // grenades, 3 bazookas and 3 airstrikes. Rank 0, negative ranks or ranks above 100
            // leave all four at zero.
            int paimin = int.Parse(lis[1]);
            int money = 0;                          //领取的奖牌
            int grenadeFree = 0;
            int bazookaFree = 0;
            int airstrikeFree = 0;
            if (paimin == 1)
            {
                money = 100;
                grenadeFree = 10;
                bazookaFree =  10;
                airstrikeFree = 10;
            }
            else if (paimin > 1 && paimin <= 3)
            {
                money = 50;
                grenadeFree = 5;
                bazookaFree = 5;
                airstrikeFree = 5;
            }

            else if (paimin > 3 && paimin <= 10)
            {
                money = 30;
                grenadeFree = 3;
                bazookaFree = 3;
                airstrikeFree = 3;
            }
            else if (paimin > 10 && paimin <= 100)
            {
                money = 10;
                grenadeFree = 1;
                bazookaFree = 1;
                airstrikeFree = 1;
            }

            string text = string.Format(TextManager.GetText("PurchaseSuccess"), TextManager.GetText("REAL_MONEY_GIFT"));
            // The medal word is stripped from the localized success text, then one line per reward
            // with its count is appended. The popup appears even when every count is zero.
            text = text.Replace("奖牌", "") + "\n奖牌 X" + money + "\n手榴弹 X" + grenadeFree + "\n火箭筒 X" + bazookaFree + "\n空中支援 X" + airstrikeFree;

            PopupFactory.CreateCustomPopup("奖励", text, null, PopupController.PopupImage.Nothing);
            // Each grant is skipped when its count is zero, so an out-of-range rank adds nothing
            // but still saves and reports.
            if (money > 0)
                DogTags.AddDogTags(money);
            if (grenadeFree > 0)
                PlayerInventory.AddAmount(ItemBase.ItemName.Grenade, grenadeFree);
            if (bazookaFree > 0)
                PlayerInventory.AddAmount(ItemBase.ItemName.Bazooka, bazookaFree);
            if (airstrikeFree > 0)
                PlayerInventory.AddAmount(ItemBase.ItemName.AirStrike, airstrikeFree);
        
            // Saves before reporting, so the granted items persist even if the statistics call
            // fails.
            SaveSystem.Save();
            Statistics.sendSuc(Statistics.Event_MainID_ZombieMatch_GetPrize, Statistics.Event_SubID_ZombieMatch_Daily, "Rank="+paimin+"|DogTags="+ money+ "|Grenade="+ grenadeFree+ "|Bazooka="+ bazookaFree+ "|AirStrike="+ airstrikeFree); 
           //talkingdata 奖励回调
            if (MM.useTalkingdata())
            {
                TDGAVirtualCurrency.OnReward(money, "僵尸排行榜奖励");
                Dictionary<string, object> dict = new Dictionary<string, object>();
                dict.Add(TextManager.GetText("STATISTICS_ROLE_LEVEL"), "" + paimin);
                dict.Add(TextManager.GetText("MEDALS"), money);
                dict.Add(TextManager.GetText("GRENADE"), "" + grenadeFree);
                dict.Add(TextManager.GetText("BAZOOKA"), "" + bazookaFree);
                dict.Add(TextManager.GetText("AIRSTRIKE"), "" + airstrikeFree);
                TalkingDataGA.OnEvent("ZombieMatch_GetPrize_Daily", dict);
            }
        }
        else
        {
            Debug.LogError("服务器校验失败");
        }
    }

    void Getappmdk5key(string data)
    {
        // The value is stored uppercased under the key named by CreakPro.APPSelfMD5.
        PlayerPrefs.SetString(CreakPro.APPSelfMD5, data.ToUpper());
        Debug.Log("XXXXXXX U3D已经得到MD5值并存储到本地：" + PlayerPrefs.GetString(CreakPro.APPSelfMD5));
    }

    //2016-02-13活动调整需求
    void setShowFuli(string data)
    {
        //显示福利的开关  1显示  0不显示
        if (data != null)
        {
            // Only "0" and "1" change the switch and save. Any other text, or null, leaves it and
            // the save untouched.
            if (data.Equals("0"))
            {
                MenuProperties.bShowFuli = false;
                SaveSystem.Save();
            }
            else if (data.Equals("1"))
            {
                MenuProperties.bShowFuli = true;
                SaveSystem.Save();
            }
        }
    }
    void setAutoPay(string money)
    {
        // Codes map to amounts: "0"→6, "1"→18, "2"→30. Any other code keeps the previous amount,
        // but the save still runs.
        if (money.Equals("0"))
        {
            MenuProperties.AutoPayMoney = 6;
        }
        else if (money.Equals("1"))
        {
            MenuProperties.AutoPayMoney = 18;
        }
        else if (money.Equals("2"))
        {
            MenuProperties.AutoPayMoney = 30;
        }
        SaveSystem.Save();
    }
    void SetSpecialCharge(string charge)
    {
        SpecialistBuy.AnalyzeStr(charge);
    }

    void OnGetEquipmentPrice(string price)
    {
        // Every path ends by parsing the stored PlayerPrefs value. A new price string is stored
        // first only when it differs from the cache and is longer than 10 characters. For example,
        // "abc" is ignored and the cached prices are re-parsed.
        if (price == null)
        {
            EquipmentTopBuy.AnalyPriceString(PlayerPrefs.GetString("EquipmentPrice"));
        }
        else
        {
            if (price == PlayerPrefs.GetString("EquipmentPrice"))
            {
                EquipmentTopBuy.AnalyPriceString(PlayerPrefs.GetString("EquipmentPrice"));
            }
            else
            {
                if (price.Length > 10)
                {
                    PlayerPrefs.SetString("EquipmentPrice", price);
                    EquipmentTopBuy.AnalyPriceString(PlayerPrefs.GetString("EquipmentPrice"));
                }
                else
                {
                    EquipmentTopBuy.AnalyPriceString(PlayerPrefs.GetString("EquipmentPrice"));
                }
            }

        }
    }
    void ReceiveServerData(string data)
    {
        if (OnRecivedata != null && !string.IsNullOrEmpty(data))
        {
            Debug.Log("newLevel:" + data);
            // The format is "code:payload". "9:abc&10" raises the event with "abc&10" and 9. Only
            // the text between the first and second colon is forwarded, and text without a colon
            // or with a non-numeric code throws.
            string[] data_str = data.Split(':');
            int key = int.Parse(data_str[0]);
            OnRecivedata(data_str[1], key);
        }
    }

    void OnGetSeventBuyactivityTime(string time)
    {
        Debug.Log("unity:OnGetSeventBuyactivityTime" + time);
        // Same rule as OnGetEquipmentPrice: a new time string replaces the cached one only when it
        // differs and is longer than 10 characters.
        if (time == null)
        {
            Sevendaybuy.AnalyTimeString(PlayerPrefs.GetString("buyactivitytime"));
        }
        else
        {
            if (time == PlayerPrefs.GetString("buyactivitytime"))
            {
                Sevendaybuy.AnalyTimeString(PlayerPrefs.GetString("buyactivitytime"));
            }
            else
            {
                if (time.Length > 10)
                {
                    PlayerPrefs.SetString("buyactivitytime", time);
                    Sevendaybuy.AnalyTimeString(PlayerPrefs.GetString("buyactivitytime"));
                }
                else
                {
                    Sevendaybuy.AnalyTimeString(PlayerPrefs.GetString("buyactivitytime"));
                }
            }
        }
    }

    void OnGetChannelTag(string channelTag)
    {
        if (channelTag == null || channelTag == string.Empty)
        {
            ChannelTag = "true";
        }
        else { ChannelTag = channelTag; }
    }

    void OnGetAllActivityType(string str)
    {
        // Stored as received, including null or empty.
        AllActivityType = str;
    }
}
