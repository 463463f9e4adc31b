/*
 * Runs a daily sign-in dialog whose progress lives in PlayerPrefs: a claim count under the
 * Loginednum key and the last claim time under the Loginetime key. Start compares today's local
 * date with the stored one and shows either the claim button with its red marker or the claimed
 * button. LogingTag lights one Yilingqu mark per claim. LingQuButton calls SevenDaysAward, which
 * for counts 0 to 6 grants a fixed reward, bumps the count and saves. From the seventh claim on it
 * starts WaitForSeverTime, which polls MM.getSystemDate and lets CheckSeverDate grant a chest only
 * when the server and local dates agree.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System;



public class EventDlgLogic : MonoBehaviour
{
    public delegate void SeverCallback(string data, int type);

    public static event SeverCallback OnRecivedata;

    /// <summary>
    /// Day marks indexed by claim order. LogingTag activates index i while i is below the stored
    /// count, and Start indexes slot 7, so the array needs at least eight entries.
    /// </summary>
    public Transform[] Yilingqu;
    /// <summary>
    /// Inspector reward amounts per day. SevenDaysAward passes FirstNum through FifthNum to the
    /// grant calls for the matching day.
    /// </summary>
    [Header("第一天 奖励数量")]
    public int FirstNum;
    public int SecondNum;
    public int ThirdNum;
    public int FourthNum;
    public int FifthNum;
    public int SixthNum;
    public int SeventhNum;
    public int SeventhPlusNum;
    /// <summary>
    /// Working copy of the claim count. SevenDaysAward reloads it from PlayerPrefs and
    /// CheckSeverDate increments it before writing it back, so it must be loaded before
    /// CheckSeverDate runs.
    /// </summary>
    public int LoginedCount;


    /// <summary>
    /// LingquButtom and YiLingquButtom are toggled as a pair, one active at a time, and red always
    /// follows LingquButtom.
    /// </summary>
    public Transform LingquButtom;
    public Transform YiLingquButtom;
    public Transform red;
    /// <summary>
    /// Waiting indicator shown while the server time is being polled.
    /// </summary>
    public Transform WaitLog;
    /// <summary>
    /// Prefab instantiated at the dialog position when a claim after the seventh is accepted.
    /// </summary>
    public Transform BaoXiang;

    bool isgetSevertime;
    /// <summary>
    /// Set by CheckSeverDate and cleared when there is no network. For claims past the seventh,
    /// LingQuButton reads it to choose which button to show.
    /// </summary>
    bool isallowsigned;



    int[] DailyLogintag = new int[8];

    string Loginednum = "Loginednum";
    string Loginetime = "Loginetime";
    // Use this for initialization
    void Start()
    {
       
        // Marks reflect the stored count before any claim in this session.
        LogingTag();
        WaitLog.gameObject.SetActive(false);
        
		Debug.Log ("获取服务器时间成功:" + MM.getSystemDate());
		Debug.Log ("本地时间:" + DateTime.Now);
		// An empty Loginetime means nothing has been claimed yet, so the claim button is offered.
		if (PlayerPrefs.GetString (Loginetime) == string.Empty) {
			Debug.Log ("初次安装");
			LingquButtom.gameObject.SetActive (true);
			YiLingquButtom.gameObject.SetActive (false);
			red.gameObject.SetActive (true);
		} else {
			Debug.Log ("Loginetime:" + PlayerPrefs.GetString (Loginetime));
			// Only the date parts are compared, so a claim stored late yesterday still allows a
			// claim after midnight. A stored date equal to or after today counts as already
			// claimed.
			if (System.DateTime.Now.Date <= System.DateTime.Parse (PlayerPrefs.GetString (Loginetime)).Date) {
				Debug.Log ("已经签到过");
				LingquButtom.gameObject.SetActive (false);
				YiLingquButtom.gameObject.SetActive (true);
				red.gameObject.SetActive (false);
			} else {
				Debug.Log ("新的一天，可以签到");
				LingquButtom.gameObject.SetActive (true);
				YiLingquButtom.gameObject.SetActive (false);
				red.gameObject.SetActive (true);
				// With eight or more claims LogingTag has lit all eight marks. On a new day the
				// last one is hidden again so that slot shows as unclaimed for today.
				if (PlayerPrefs.GetInt (Loginednum) >= 8) {
					Yilingqu [7].transform.gameObject.SetActive (false);
				}
			}
		}
    }
   
    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Removes the whole dialog object; nothing is saved here.
    /// </summary>
    void CloseButton()
    {
        Destroy(gameObject);
    }
    /// <summary>
    /// Example: a stored count of 3 activates marks 0, 1 and 2 and hides 3 to 7. Any count of 8 or
    /// more activates all eight.
    /// </summary>
    void LogingTag()
    {

        for (int i = 0; i < 8; i++)
        {
            if (i < PlayerPrefs.GetInt(Loginednum))
            {
                Yilingqu[i].transform.gameObject.SetActive(true);
            }
            else
            {
                Yilingqu[i].transform.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Polls MM.getSystemDate, which is compared against a zero DateTime as the no-time value. With
    /// network it checks at 0, 1.5 and 3 seconds. On the first non-zero value it stores it in
    /// Severdate and hands over to CheckSeverDate. After three misses it waits a final 1.5 seconds,
    /// hides the indicator and grants nothing.
    /// </summary>
    IEnumerator WaitForSeverTime(float time)
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            
            Debug.Log("3秒开始");
            WaitLog.gameObject.SetActive(true);
            // Reset so that a value from an earlier claim cannot pass the check in CheckSeverDate.
            Severdate = new System.DateTime(0);
            for (int i = 0; i <= 2; i++)
            {

                if (MM.getSystemDate() > new System.DateTime(0))
                {
                    Debug.Log("获取服务器时间成功:" + MM.getSystemDate());
                    Severdate = MM.getSystemDate();
                    WaitLog.gameObject.SetActive(false);
                    CheckSeverDate();
                    yield break;
                }
                yield return new WaitForSeconds(1.5f);
            }
            WaitLog.gameObject.SetActive(false);
            
        }
        else
        {
            // With no network reachability the claim is refused, and a two-button popup offers a
            // network check.
            isallowsigned = false;
            PopupFactory.CreateTwoButton(PopupController.PopupImage.Nothing, TextManager.GetText("POPUP_CHECKNET_TITLE"), TextManager.GetText("POPUP_CHECKNET_BODY"),
                                TextManager.GetText("NO"), TextManager.GetText("YES"), PopupController.ButtonActionType.Close, PopupController.ButtonActionType.CheckNet);

        }

    }
    /// <summary>
    /// Zero ticks marks "no server time yet" for this field.
    /// </summary>
    DateTime Severdate = new System.DateTime(0);
    /// <summary>
    /// Grants a post-seven-day claim only when the server's date equals the device's local date, so
    /// the claim depends on the device clock matching the server day.
    /// </summary>
    void CheckSeverDate()
    {
        if (Severdate != new System.DateTime(0))
        {
			Debug.Log("localDate:" + System.DateTime.Now.Date); 
			Debug.Log("Severdate:" + Severdate);
            if (System.DateTime.Now.Date == Severdate.Date)
            {
                isallowsigned = true;
                GameObject gife = Instantiate(BaoXiang, transform.position, Quaternion.identity) as GameObject;
                LogingTag();
                // LoginedCount was reloaded from PlayerPrefs in SevenDaysAward, so this writes the
                // stored count plus one, e.g. 7 becomes 8. Only the date is stored, which Start's
                // day comparison then treats as today being claimed.
                PlayerPrefs.SetInt(Loginednum, LoginedCount += 1);
                PlayerPrefs.SetString(Loginetime, System.DateTime.Now.Date.ToString());
                SaveSystem.Save();
                // The second refresh shows the mark for the new count; the earlier call used the
                // old count.
                LogingTag();
				Debug.Log("允许签到");
            }
            else
            {
                isallowsigned = false;

                // On a date mismatch it shows a popup built from the GETAWARD_TIP and
                // GETAWARD_SETTIME texts, with PopupCall as its callback.
                PopupFactory.CreateCustomPopupAward(PopupController.PopupImage.Nothing, TextManager.GetText("GETAWARD_TIP"), TextManager.GetText("GETAWARD_SETTIME"), PopupCall);
                Debug.Log("不允许签到");

            }
        }
        else
        {
        }
    }

    /// <summary>
    /// The count is read before SevenDaysAward changes it. Below seven the reward is granted
    /// synchronously, so the claimed state is shown at once. From seven on, the result depends on
    /// isallowsigned. CheckSeverDate sets it before StartCoroutine returns only when the first poll
    /// already has a server time; otherwise the value left from earlier decides.
    /// </summary>
    public void LingQuButton()
    {
        int claimed = PlayerPrefs.GetInt(Loginednum);
        SevenDaysAward();

        if (claimed < 7)
        {
			Debug.Log("七天内登陆");
            LingquButtom.gameObject.SetActive(false);
            YiLingquButtom.gameObject.SetActive(true);
            red.gameObject.SetActive(false);
        }
        else if (isallowsigned)
        {
			Debug.Log("七天后签到");
            LingquButtom.gameObject.SetActive(false);
            YiLingquButtom.gameObject.SetActive(true);
            red.gameObject.SetActive(false);
        }
        else
        {
            LingquButtom.gameObject.SetActive(true);
            YiLingquButtom.gameObject.SetActive(false);
            red.gameObject.SetActive(true);
        }
    }
    public void PopupCall(PopupResult result)
    {
        // no action required
        if (result == PopupResult.OK)
        {
        }
    }

    /// <summary>
    /// Branches on the stored count. Each case from 0 to 6 grants that day's reward, shows its
    /// popup, stores count plus one with the current time, saves and refreshes the marks. Example:
    /// a stored count of 2 adds ThirdNum command points and writes 3. Any other count, including 7
    /// and above, defers to the server-time check.
    /// </summary>
    void SevenDaysAward()
    {
        LoginedCount = PlayerPrefs.GetInt(Loginednum);

        switch (LoginedCount)
        {
            case 0:
                CommandPoints.AddCommandPoints(FirstNum);
                CommandPoints.AddPermanentCommandPoints(FirstNum);
                PopupFactory.CreateCustomPopupAward(PopupController.PopupImage.CommandPointAward, TextManager.GetText("GETAWARD_TITLE"), "X2000", PopupCall);
                PlayerPrefs.SetInt(Loginednum, LoginedCount += 1);
                Debug.Log("LoginedCount" + LoginedCount);
                PlayerPrefs.SetString(Loginetime, System.DateTime.Now.ToString());
                SaveSystem.Save();
                LogingTag();

                break;
            case 1:
                PlayerInventory.AddAmount(ItemBase.ItemName.Grenade, SecondNum);
                PopupFactory.CreateCustomPopupAward(PopupController.PopupImage.GrenadeAward, TextManager.GetText("GETAWARD_TITLE"), "  X2", PopupCall);
                PlayerPrefs.SetInt(Loginednum, LoginedCount += 1);
                Debug.Log("LoginedCount" + LoginedCount);
                PlayerPrefs.SetString(Loginetime, System.DateTime.Now.ToString());
                SaveSystem.Save();
                LogingTag();
                break;
            case 2:
                CommandPoints.AddCommandPoints(ThirdNum);
                CommandPoints.AddPermanentCommandPoints(ThirdNum);
                PopupFactory.CreateCustomPopupAward(PopupController.PopupImage.CommandPointAward, TextManager.GetText("GETAWARD_TITLE"), "X5000", PopupCall);
                PlayerPrefs.SetInt(Loginednum, LoginedCount += 1);
                PlayerPrefs.SetString(Loginetime, System.DateTime.Now.ToString());
                SaveSystem.Save();
                LogingTag();
                break;
            case 3:
                PlayerInventory.AddAmount(ItemBase.ItemName.Bazooka, FourthNum);
                PlayerPrefs.SetInt(Loginednum, LoginedCount += 1);
                PopupFactory.CreateCustomPopupAward(PopupController.PopupImage.BazookaAward, TextManager.GetText("GETAWARD_TITLE"), "  X2", PopupCall);
                PlayerPrefs.SetString(Loginetime, System.DateTime.Now.ToString());
                SaveSystem.Save();
                LogingTag();
                break;
            case 4:
                PlayerInventory.AddAmount(ItemBase.ItemName.AirStrike, FifthNum);
                PlayerPrefs.SetInt(Loginednum, LoginedCount += 1);
                PopupFactory.CreateCustomPopupAward(PopupController.PopupImage.AirStrikeAward, TextManager.GetText("GETAWARD_TITLE"), "  X2", PopupCall);
                PlayerPrefs.SetString(Loginetime, System.DateTime.Now.ToString());
                SaveSystem.Save();
                LogingTag();
                break;
            case 5:
                SpecialistsLogic.UnLockSpecified();
                PlayerPrefs.SetInt(Loginednum, LoginedCount += 1);
                PopupFactory.CreateCustomPopupAward(PopupController.PopupImage.SpecialistAward, TextManager.GetText("GETAWARD_TITLE"), "  X1", PopupCall);
                PlayerPrefs.SetString(Loginetime, System.DateTime.Now.ToString());
                SaveSystem.Save();
                LogingTag();
                break;
            case 6:
                UniformsScript.GetSpecifiedUniforms(Uniforms.UniformTypes.UNIFORM02);
                Uniforms.SetUniform(Uniforms.UniformTypes.UNIFORM02);
                PlayerPrefs.SetInt(Loginednum, LoginedCount += 1);
                PopupFactory.CreateCustomPopupAward(PopupController.PopupImage.UNIFORM02Award, TextManager.GetText("GETAWARD_TITLE"), "  X1", PopupCall);
                PlayerPrefs.SetString(Loginetime, System.DateTime.Now.ToString());
                SaveSystem.Save();
                LogingTag();
                break;
            default:
                StartCoroutine(WaitForSeverTime(3f));
                break;

        }

        // Refreshes the squad screen's item counts if it is open, since the rewards above may
        // change inventory.
        GameObject SquadObject = GameObject.Find("SquadUI");

        if (SquadObject != null)
        {
            SquadObject.GetComponent<SquadLogic>().UpdateItemAmount();

        }
    }
    /// <summary>
    /// Switches the activity dialog's tab strip back to the sign-in tab.
    /// </summary>
    public void Clear()
    {
        transform.FindChild("ActivityContainer/VerticalTableBtn").GetComponent<VerticalTableManager>().SwitchTab(TabPanelType.SignInTab);
    }
    /// <summary>
    /// Random.Range with integer bounds excludes the upper one, so roll is 1 to 278 and every value
    /// falls in exactly one band. The bands are 4 for dog tags, 27 for an air strike, 40 for a
    /// bazooka, 40 for 3000 command points, 67 for two grenades and 100 for 2000 command points.
    /// Example: roll 150 gives two grenades, and dog tags come up about 1.4 percent of the time.
    /// </summary>
    public void SevenPlusAward()
    {
        int roll;
        roll = UnityEngine.Random.Range(1, 279);
        if (roll >= 1 && roll <= 4)
        {
            DogTags.AddDogTags(GameSettings.LoginPrize);
            DogTags.AddPermanentDogTags(GameSettings.LoginPrize);
            PopupFactory.CreateCustomPopupAward(PopupController.PopupImage.MedalAward, TextManager.GetText("GETAWARD_TITLE"), "  X" + GameSettings.LoginPrize , PopupCall);
            // The dog-tag reward is also reported to analytics, but only when MM.useTalkingdata
            // returns true.
            if (MM.useTalkingdata())
            {
                TDGAVirtualCurrency.OnReward(GameSettings.LoginPrize, "签到奖励");
            }
        }
        else if (roll >= 5 && roll <= 31)
        {
            PlayerInventory.AddAmount(ItemBase.ItemName.AirStrike, 1);
            PopupFactory.CreateCustomPopupAward(PopupController.PopupImage.AirStrikeAward, TextManager.GetText("GETAWARD_TITLE"), "  X1", PopupCall);
        }
        else if (roll >= 32 && roll <= 71)
        {
            PlayerInventory.AddAmount(ItemBase.ItemName.Bazooka, 1);
            PopupFactory.CreateCustomPopupAward(PopupController.PopupImage.BazookaAward, TextManager.GetText("GETAWARD_TITLE"), "  X1", PopupCall);
        }
        else if (roll >= 72 && roll <= 111)
        {
            CommandPoints.AddCommandPoints(3000);
            CommandPoints.AddPermanentCommandPoints(3000);		
            PopupFactory.CreateCustomPopupAward(PopupController.PopupImage.CommandPointAward, TextManager.GetText("GETAWARD_TITLE"), "X3000", PopupCall);
        }
        else if (roll >= 112 && roll <= 178)
        {
            PlayerInventory.AddAmount(ItemBase.ItemName.Grenade, 2);
            PopupFactory.CreateCustomPopupAward(PopupController.PopupImage.GrenadeAward, TextManager.GetText("GETAWARD_TITLE"), "  X2", PopupCall);
        }
        else if (roll >= 179 && roll <= 278)
        {
            CommandPoints.AddCommandPoints(2000);
            CommandPoints.AddPermanentCommandPoints(2000);
            PopupFactory.CreateCustomPopupAward(PopupController.PopupImage.CommandPointAward, TextManager.GetText("GETAWARD_TITLE"), "X2000", PopupCall);
        }
    }
}
