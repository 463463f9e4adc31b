/*
 * Drives a shop panel for seven specialist soldier types, each rented for one, seven or thirty
 * days or bought permanently. Each frame it reads the SpecialistData entry for sp.selectedItem
 * from the SpecialData singleton and refreshes the prices, the equip and uninstall buttons, the
 * ownership labels and the remaining-days text. Rental length comes from GetTime, which counts
 * whole days to abortTime. A count above 5000 is treated as permanent and a negative count as
 * expired, which InitSoldier uses at Awake to revoke and unequip lapsed rentals. AnalyzeStr fills
 * prices from a '|' and '#' delimited string and saves them, and the buy and equip handlers change
 * state and then save through LocalDataManager and SaveSystem.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;


public class SpecialistBuy : MonoBehaviour
{
    public SpecialistsLogic sp;

    private SpriteText oneText, sevenText, thirtyText, foreverText;

    /// <summary>
    /// Rental tier chosen by the last buy handler: 0 for one day, 1 for seven, 2 for thirty and 3
    /// for permanent. It is static, so it is shared by every instance and readable without a
    /// reference to this component.
    /// </summary>
    public static int dayIndex;

    public Transform[] specialSoldier;

    private GameObject equip;

    private GameObject uninstall;

    private SpriteText ishave;
    private SpriteText time;
    private SpriteText alwayhave;

    Color redColor = new Color(255, 0, 0);
    Color yellowColor = new Color(255, 255, 0);
    Color whiteColor = new Color(255, 255, 255);

    GameObject oneDay;
    GameObject sevenDay;
    GameObject thirtyDay;
    GameObject foreverDay;


    public Dictionary<int, bool> spIsBuy = new Dictionary<int, bool>(7);

    public static string specialInfo = "hehe";
    /// <summary>
    /// Order matters here. FindObj must run before Update uses the cached UI references, and
    /// InitSoldier revokes expired rentals before the first frame shows their state.
    /// </summary>
    void Awake()
    {
        FindObj();

        OpenAllSpecial();
        InitSoldier();
    }


    private int UpdateCount = 0;
    /// <summary>
    /// Runs every frame with no change check. sp.selectedItem must be a key of spDic, or each of
    /// these calls throws KeyNotFoundException.
    /// </summary>
    void Update()
    {
        ShowPrice();

        ShowState();

        ShowTime();
    }

    /// <summary>
    /// Paths are resolved from transform.root, so the root of this hierarchy must hold OneDay,
    /// SevenDay, ThirtyDay, ForeverDay and BuySection/RightSide. A missing node makes Find return
    /// null, and the following GetComponent or gameObject access then throws.
    /// </summary>
    void FindObj()
    {
        oneText = transform.root.Find("OneDay/price").GetComponent<SpriteText>();
        sevenText = transform.root.Find("SevenDay/price").GetComponent<SpriteText>();
        thirtyText = transform.root.Find("ThirtyDay/price").GetComponent<SpriteText>();
        foreverText = transform.root.Find("ForeverDay/price").GetComponent<SpriteText>();

        equip = transform.root.Find("BuySection/RightSide/Equip").gameObject;
        uninstall = transform.root.Find("BuySection/RightSide/Uninstall").gameObject;

        ishave = transform.root.Find("BuySection/RightSide/ishave").GetComponent<SpriteText>();

        time = transform.root.Find("BuySection/RightSide/time").GetComponent<SpriteText>();

        alwayhave = transform.root.Find("BuySection/RightSide/alwayhave").GetComponent<SpriteText>();

        // Starts in the not-owned layout: no equip or uninstall button, no remaining-time text,
        // and the not-owned label shown. ShowState replaces this on the first Update.
        equip.SetActive(false);
        uninstall.SetActive(false);
        time.transform.gameObject.SetActive(false);
        ishave.transform.gameObject.SetActive(true);

        oneDay = transform.root.Find("OneDay").gameObject;
        sevenDay = transform.root.Find("SevenDay").gameObject;
        thirtyDay = transform.root.Find("ThirtyDay").gameObject;
        foreverDay = transform.root.Find("ForeverDay").gameObject;
    }

    void ShowPrice()
    {
        oneText.Text = SpecialData.GetInstance().spDic[sp.selectedItem].oneDayPrice.ToString() + "";
        sevenText.Text = SpecialData.GetInstance().spDic[sp.selectedItem].sevenDayPrice.ToString() + "";
        thirtyText.Text = SpecialData.GetInstance().spDic[sp.selectedItem].thirtyDayPrice.ToString() + "";
        foreverText.Text = SpecialData.GetInstance().spDic[sp.selectedItem].foreverDayPrice.ToString() + "";

    }

    /// <summary>
    /// GetTime returns whole days truncated toward zero, so the text adds one. With abortTime 36
    /// hours away, GetTime gives 1, and the label shows 2 days in red because 1 &lt;= 1.
    /// </summary>
    void ShowTime()
    {
        if (GetTime(sp.selectedItem) <= 1)
        {
            time.Color = redColor;
        }
        else
        {
            time.Color = whiteColor;
        }

        // Below 5000 days the item counts as a rental, so the four purchase tiles stay visible for
        // extending it. At 5000 or more it is treated as permanent, and both the tiles and the
        // text are hidden.
        if (GetTime(sp.selectedItem) < 5000)
        {
            time.Text = "当前剩余租期" + (GetTime(sp.selectedItem) + 1) + "天";

            oneDay.SetActive(true);
            sevenDay.SetActive(true);
            thirtyDay.SetActive(true);
            foreverDay.SetActive(true);
        }
        else
        {
            time.Text = string.Empty;

            oneDay.SetActive(false);
            sevenDay.SetActive(false);
            thirtyDay.SetActive(false);
            foreverDay.SetActive(false);
        }

    }

    /// <summary>
    /// Equip shows only for an owned item that is not equipped, and Uninstall only for an owned
    /// item that is equipped. An item that is not owned shows neither button.
    /// </summary>
    void ShowState()
    {
        equip.SetActive(SpecialData.GetInstance().spDic[sp.selectedItem].isBuy == true && SpecialData.GetInstance().spDic[sp.selectedItem].isUse == false);

        uninstall.SetActive(SpecialData.GetInstance().spDic[sp.selectedItem].isBuy == true && SpecialData.GetInstance().spDic[sp.selectedItem].isUse == true);

        if (SpecialData.GetInstance().spDic[sp.selectedItem].isBuy == false)
        {
            time.transform.gameObject.SetActive(false);
            ishave.transform.gameObject.SetActive(true);
            alwayhave.transform.gameObject.SetActive(false);
        }
        else
        {
            time.transform.gameObject.SetActive(true);

            // Over 5000 remaining days shows the permanent-ownership label in place of the
            // not-owned one. Exactly 5000 shows neither label.
            if (GetTime(sp.selectedItem) > 5000)
            {
                alwayhave.transform.gameObject.SetActive(true);
                ishave.transform.gameObject.SetActive(false);

            }
            else
            {
                ishave.transform.gameObject.SetActive(false);
                alwayhave.transform.gameObject.SetActive(false);
            }
        }


    }


    /// <summary>
    /// The buy handlers differ only in the tier stored in dayIndex. It is assigned before
    /// sp.BuySelectedMedals runs, so the static value already holds the new tier during that call.
    /// The resulting state is then written with Save.
    /// </summary>
    void OneDayBuy()
    {
        dayIndex = 0;

        Debug.Log("购买一天");

        sp.BuySelectedMedals();

        Save();
    }


    void SevenDayBuy()
    {
        dayIndex = 1;

        Debug.Log("购买七天");

        sp.BuySelectedMedals();
        Save();
    }

    void ThirtyDayBuy()
    {
        dayIndex = 2;

        Debug.Log("购买三十天");

        sp.BuySelectedMedals();
        Save();
    }

    void ForeverDayBuy()
    {
        dayIndex = 3;
        Debug.Log("购买永久");

        sp.BuySelectedMedals();
        Save();

    }

    //开启所有兵种
    void OpenAllSpecial()
    {
        // Registers the UnlockSpecialists item with ShopInventory on every Awake, then persists
        // through SaveSystem. This store is separate from the LocalDataManager store used by Save.
        ShopInventory.BuyItem(ItemBase.ItemName.UnlockSpecialists);
        SaveSystem.Save();

    }

    //装备兵种
    void employSpecialSoldier()
    {
        // Writes both stores: SaveSystem after the equip change, then the SpecialData file via
        // Save.
        employSpecial(sp.selectedItem);
        SaveSystem.Save();

        Save();
    }

    /// <summary>
    /// Clearing isUse on all seven types before setting it on the chosen one keeps at most one of
    /// them equipped. A type not yet bought changes nothing and only logs.
    /// </summary>
    void employSpecial(PlayerPurchasedStuff.ItemType type)
    {
        if (SpecialData.GetInstance().spDic[type].isBuy)
        {
            SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.grenadier].isUse = false;
            SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.airborne].isUse = false;
            SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.medic].isUse = false;
            SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.machineGunner].isUse = false;
            SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.flamer].isUse = false;
            SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.deltaForce].isUse = false;
            SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.gatlingGunner].isUse = false;
            SpecialData.GetInstance().spDic[type].isUse = true;

            sp.EmploySoldier();
        }
        else
        {
            Debug.Log("还没有解锁");

        }
    }

    //更新兵种
    void UpdateSpecialSoldier()
    {
        // Unequips all seven types before sp.UpdateSoldier. This method saves nothing itself, so
        // the cleared flags reach storage only through a later Save or SaveSystem.Save.
        SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.grenadier].isUse = false;
        SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.airborne].isUse = false;
        SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.medic].isUse = false;
        SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.machineGunner].isUse = false;
        SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.flamer].isUse = false;
        SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.deltaForce].isUse = false;
        SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.gatlingGunner].isUse = false;

        sp.UpdateSoldier();
    }


    //保存
    public static void Save()
    {
        // Writes the whole SpecialData singleton, prices and ownership flags together, through
        // LocalDataManager with a null second argument. AnalyzeStr ends with the same call.
        LocalDataManager.saveData<SpecialData>(SpecialData.GetInstance(), null);
    }

    //初始化
    public static void InitSoldier()
    {
        //手雷
        if (GetTime(PlayerPurchasedStuff.ItemType.grenadier) < 0)
        {
            // A rental counts as expired only once GetTime is negative. Because TimeSpan.Days
            // truncates toward zero, abortTime must be at least a full day in the past: 12 hours
            // past gives 0, and 30 hours past gives -1.
            SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.grenadier].isBuy = false;

            // An expired item that was equipped is also unequipped, and clearSpecialsts is called.
            // An expired item that was not equipped only loses isBuy.
            if (SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.grenadier].isUse == true)
            {
                SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.grenadier].isUse = false;
                PlayerPurchasedStuff.clearSpecialsts();
            }
        }

        //飞行员
        if (GetTime(PlayerPurchasedStuff.ItemType.airborne) < 0)
        {
            // The same expiry check repeats for each of the seven types in turn, and each can call
            // clearSpecialsts on its own.
            SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.airborne].isBuy = false;

            if (SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.airborne].isUse == true)
            {
                SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.airborne].isUse = false;
                PlayerPurchasedStuff.clearSpecialsts();
            }
        }

        //医护
        if (GetTime(PlayerPurchasedStuff.ItemType.medic) < 0)
        {
            SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.medic].isBuy = false;

            if (SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.medic].isUse == true)
            {
                SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.medic].isUse = false;
                PlayerPurchasedStuff.clearSpecialsts();
            }
        }

        //机枪
        if (GetTime(PlayerPurchasedStuff.ItemType.machineGunner) < 0)
        {
            SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.machineGunner].isBuy = false;

            if (SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.machineGunner].isUse == true)
            {
                SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.machineGunner].isUse = false;
                PlayerPurchasedStuff.clearSpecialsts();
            }
        }

        //喷火
        if (GetTime(PlayerPurchasedStuff.ItemType.flamer) < 0)
        {
            SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.flamer].isBuy = false;

            if (SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.flamer].isUse == true)
            {
                SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.flamer].isUse = false;
                PlayerPurchasedStuff.clearSpecialsts();
            }
        }

        //三角
        if (GetTime(PlayerPurchasedStuff.ItemType.deltaForce) < 0)
        {
            SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.deltaForce].isBuy = false;

            if (SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.deltaForce].isUse == true)
            {
                SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.deltaForce].isUse = false;
                PlayerPurchasedStuff.clearSpecialsts();
            }
        }

        //加特林
        if (GetTime(PlayerPurchasedStuff.ItemType.gatlingGunner) < 0)
        {
            SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.gatlingGunner].isBuy = false;

            if (SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.gatlingGunner].isUse == true)
            {
                SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.gatlingGunner].isUse = false;
                PlayerPurchasedStuff.clearSpecialsts();
            }
        }


        //机枪
        if (GetTime(PlayerPurchasedStuff.ItemType.machineGunner) > 5000)
        {
            // More than 5000 remaining days marks the entry permanent. The machine gunner and
            // flamer also set their own flags on SpecialData, while the gatling gunner sets only
            // isForver. Nothing here resets isForver to false.
            SpecialData.GetInstance().isMachineBuy = true;
            SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.machineGunner].isForver = true;
        }

        //喷火
        if (GetTime(PlayerPurchasedStuff.ItemType.flamer) > 5000)
        {
            SpecialData.GetInstance().isFlamerBuy = true;
            SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.flamer].isForver = true;
        }

        //加特林
        if (GetTime(PlayerPurchasedStuff.ItemType.gatlingGunner) > 5000)
        {

            SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.gatlingGunner].isForver = true;
        }

        // Persists through SaveSystem only; the LocalDataManager copy written by Save is not
        // updated here.
        SaveSystem.Save();
    }

    //获取剩余时间
    public static int GetTime(PlayerPurchasedStuff.ItemType type)
    {
        TimeSpan time;

        // When MM.getSystemDate returns any date other than 1970-01-01, that date plus one second
        // is the reference time. Otherwise the device clock, DateTime.Now, is used.
        if (MM.getSystemDate() != Convert.ToDateTime("1970-1-1"))
        {
            time = SpecialData.GetInstance().spDic[type].abortTime - MM.getSystemDate().AddSeconds(1);
        }
        else if (SpecialData.GetInstance().spDic[type].employTime > DateTime.Now)
        {
            // In the fallback, with an employTime still in the future, the span is employTime
            // minus itself, which is zero, so the result is 0 days.
            time = SpecialData.GetInstance().spDic[type].employTime - SpecialData.GetInstance().spDic[type].employTime;
        }
        else
        {
            time = SpecialData.GetInstance().spDic[type].abortTime - DateTime.Now;
        }

        // Days is the whole-day part truncated toward zero. An abortTime 47 hours ahead yields 1,
        // and one 10 hours behind yields 0.
        return time.Days;
    }


    //解析得到的数据存储到本地
    public static void AnalyzeStr(string str)
    {
        //读取本地数据
        SpecialData.instance = LocalDataManager.readData<SpecialData>(null);

        // Fallback price table of seven '|' separated entries, one per type in the order
        // grenadier, airborne, medic, machineGunner, flamer, deltaForce, gatlingGunner. Each entry
        // has an unread first field, then the one-day, seven-day, thirty-day and permanent prices.
        string strTemp = "1#8#10#30#50|2#8#10#30#50|3#10#15#50#60|4#10#15#50#60|5#15#20#50#60|6#20#30#70#100|7#30#40#150#200";

        // 如果获取的数据为空（可能是联网异常，则读取本地默认数据）
        if (str == null)
        {
            // Only a null input triggers the fallback table.
            str = strTemp;
        }
        Debug.Log("str===" + str);

        //存储数据到本地
        string[] specialistEntries = str.Split('|');
        // Parsing throws when an entry has fewer than five fields or a price that is not a number,
        // and when there are fewer than seven entries, at the first missing index. Prices assigned
        // before the throw stay in memory, but nothing is saved.
        if (specialistEntries.Length == 0)
        {
            return;
        }
        //手榴弹
        string[] grenadierPrices = specialistEntries[0].Split('#');
        if (grenadierPrices.Length == 0)
        {
            return;
        }
        // 解析数据
        //手榴弹
        SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.grenadier].oneDayPrice = int.Parse(grenadierPrices[1]);
        SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.grenadier].sevenDayPrice = int.Parse(grenadierPrices[2]);
        SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.grenadier].thirtyDayPrice = int.Parse(grenadierPrices[3]);
        SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.grenadier].foreverDayPrice = int.Parse(grenadierPrices[4]);



        //飞行员
        string[] airbornePrices = specialistEntries[1].Split('#');
        if (airbornePrices.Length == 0)
        {
            return;
        }

        SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.airborne].oneDayPrice = int.Parse(airbornePrices[1]);
        SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.airborne].sevenDayPrice = int.Parse(airbornePrices[2]);
        SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.airborne].thirtyDayPrice = int.Parse(airbornePrices[3]);
        SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.airborne].foreverDayPrice = int.Parse(airbornePrices[4]);




        //医护
        string[] medicPrices = specialistEntries[2].Split('#');
        if (medicPrices.Length == 0)
        {
            return;
        }

        // The position of an entry, not its first field, selects the type. For example, the third
        // entry "3#10#15#50#60" sets the medic prices to 10, 15, 50 and 60.
        SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.medic].oneDayPrice = int.Parse(medicPrices[1]);
        SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.medic].sevenDayPrice = int.Parse(medicPrices[2]);
        SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.medic].thirtyDayPrice = int.Parse(medicPrices[3]);
        SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.medic].foreverDayPrice = int.Parse(medicPrices[4]);




        //机枪
        string[] machineGunnerPrices = specialistEntries[3].Split('#');
        if (machineGunnerPrices.Length == 0)
        {
            return;
        }

        SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.machineGunner].oneDayPrice = int.Parse(machineGunnerPrices[1]);
        SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.machineGunner].sevenDayPrice = int.Parse(machineGunnerPrices[2]);
        SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.machineGunner].thirtyDayPrice = int.Parse(machineGunnerPrices[3]);
        SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.machineGunner].foreverDayPrice = int.Parse(machineGunnerPrices[4]);



        //喷火
        string[] flamerPrices = specialistEntries[4].Split('#');
        if (flamerPrices.Length == 0)
        {
            return;
        }

        SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.flamer].oneDayPrice = int.Parse(flamerPrices[1]);
        SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.flamer].sevenDayPrice = int.Parse(flamerPrices[2]);
        SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.flamer].thirtyDayPrice = int.Parse(flamerPrices[3]);
        SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.flamer].foreverDayPrice = int.Parse(flamerPrices[4]);



        //三角
        string[] deltaForcePrices = specialistEntries[5].Split('#');
        if (deltaForcePrices.Length == 0)
        {
            return;
        }

        SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.deltaForce].oneDayPrice = int.Parse(deltaForcePrices[1]);
        SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.deltaForce].sevenDayPrice = int.Parse(deltaForcePrices[2]);
        SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.deltaForce].thirtyDayPrice = int.Parse(deltaForcePrices[3]);
        SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.deltaForce].foreverDayPrice = int.Parse(deltaForcePrices[4]);


        //加特林
        string[] gatlingGunnerPrices = specialistEntries[6].Split('#');
        if (gatlingGunnerPrices.Length == 0)
        {
            return;
        }

        SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.gatlingGunner].oneDayPrice = int.Parse(gatlingGunnerPrices[1]);
        SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.gatlingGunner].sevenDayPrice = int.Parse(gatlingGunnerPrices[2]);
        SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.gatlingGunner].thirtyDayPrice = int.Parse(gatlingGunnerPrices[3]);
        SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.gatlingGunner].foreverDayPrice = int.Parse(gatlingGunnerPrices[4]);

        // 写入本地数据

        LocalDataManager.saveData<SpecialData>(SpecialData.GetInstance(), null);

    }


    //特殊属性
    [Serializable]
    public class SpecialistData
    {
        //购买的价格
        public int oneDayPrice;
        public int sevenDayPrice;
        public int thirtyDayPrice;
        public int foreverDayPrice;

        //是否已经购买
        public bool isBuy;

        //雇佣时间
        public DateTime employTime;

        //记录截至时间
        public DateTime abortTime;

        //是否装备
        public bool isUse;

        //是否是永久
        public bool isForver;


        /// <summary>
        /// Arguments follow field order. abortTime is the end date that GetTime counts down to, and
        /// GetTime reads employTime only in its fallback branch.
        /// </summary>
        public SpecialistData(int oneDayPrice, int sevenDayPrice, int thirtyDayPrice, int foreverDayPrice, bool isbuy, DateTime employtime, DateTime abortTime, bool isUse, bool isForver)
        {
            this.oneDayPrice = oneDayPrice;
            this.sevenDayPrice = sevenDayPrice;
            this.thirtyDayPrice = thirtyDayPrice;
            this.foreverDayPrice = foreverDayPrice;

            this.isBuy = isbuy;
            this.employTime = employtime;
            this.abortTime = abortTime;
            this.isUse = isUse;

            this.isForver = isForver;

        }

    }
}
