/*
 * Drives the recharge leaderboard panel. Awake binds the ten name and amount labels by their
 * ranktext order, subscribes to AndroidToU3DUIMsgCtrl.OnRecivedata, blanks the board and starts a
 * date check that requests data with MM.GetSeverRankDate. Replies come back through the event, and
 * OnGetrankdata routes them by code. Codes 8 and 9 fill the top lists, 10 and 11 fill the player's
 * own row, and 12 fills ChargeRankAward.getServerRank. The day and total buttons clear and
 * re-request their list, and do nothing once the activity period has passed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class Rankinfo
{
    /// <summary>
    /// Kept as text; an order of "-1" is shown with the not-ranked label instead of a number.
    /// </summary>
    public string order;
    public string ID;
    public string money;

}
public class RechargeList : MonoBehaviour
{
    public Transform dayrankebtn;
    public Transform allranlbtn;
    public Transform EndActivebtn;
    private UIActionBtn dayrankebtnUI;
    private UIActionBtn allranlbtnUI;
    private Rankinfo SelfRankDay;
    private Rankinfo SelfRankAll;
    public Transform[] PlayerInfo;
    /// <summary>
    /// Set by the date check once the server date is past the cutoff; both ranking buttons then
    /// ignore presses.
    /// </summary>
    public bool IsNotActiveTime = false;
    Dictionary<int, Rankinfo> RankToptenDay = new Dictionary<int, Rankinfo>();
    Dictionary<int, Rankinfo> RankToptenAll = new Dictionary<int, Rankinfo>();

    /// <summary>
    /// Slot index is a label's order minus one, so orders must be 1–10. Every slot must be bound
    /// before ShowSeverDate_Clear runs.
    /// </summary>
    Transform[] IDs = new Transform[10];
    Transform[] Moneys = new Transform[10];

    void Awake()
    {
        // Labels are bound first because ShowSeverDate_Clear at the end of Awake writes into them.
        // The button components are fetched before StartCoroutine because the coroutine uses them
        // before its first yield.
        OrganizeAllRankText();
        AndroidToU3DUIMsgCtrl.OnRecivedata += OnGetrankdata;
        dayrankebtnUI = dayrankebtn.GetComponent<UIActionBtn>();
        allranlbtnUI = allranlbtn.GetComponent<UIActionBtn>();
        EndActivebtn.gameObject.SetActive(false);
        StartCoroutine(CheckActiveIsEnabel());
        ShowSeverDate_Clear();
    }

    void OnDestroy()
    {
        // The event is static, so without removal it would keep calling into this destroyed panel.
        AndroidToU3DUIMsgCtrl.OnRecivedata -= OnGetrankdata;
    }
    
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    IEnumerator CheckActiveIsEnabel()
    {
        // Fixed cutoff date compared with the server date below.
        DateTime Severdate = new DateTime(2016, 2, 15);
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {

        }
        else
        {
            Debug.Log("服务器时间：" + MM.getSystemDate());
            
            Debug.Log("目标时间" + Severdate);

            for (int i = 0; i <= 2; i++)
            {
                // Past the cutoff, the panel switches to ended mode: it hides the day button,
                // shows the end button and requests the total list (9) and own total rank (11).
                // Otherwise it defaults to the day view with 8 and 10. Both modes also request 12.
                // Each branch leaves the coroutine immediately.
                if (MM.getSystemDate() > Severdate)
                {
                    IsNotActiveTime = true;
                    allranlbtnUI.SetControlState(UIButton.CONTROL_STATE.DISABLED);
                    dayrankebtnUI.SetControlState(UIButton.CONTROL_STATE.NORMAL);
                    MM.GetSeverRankDate(12);
                    MM.GetSeverRankDate(9);
                    MM.GetSeverRankDate(11);
                    EndActivebtn.gameObject.SetActive(true);
                    dayrankebtn.gameObject.SetActive(false);
                    yield break;
                }
                allranlbtnUI.SetControlState(UIButton.CONTROL_STATE.NORMAL);
                dayrankebtnUI.SetControlState(UIButton.CONTROL_STATE.DISABLED);
                MM.GetSeverRankDate(12);
                MM.GetSeverRankDate(8);
                MM.GetSeverRankDate(10);
                EndActivebtn.gameObject.SetActive(false);
                dayrankebtn.gameObject.SetActive(true);
                yield break;
            }
            yield return new WaitForSeconds(1.5f);
        }
    }

    void OnGetrankdata(string data, int type)
    {
        Debug.Log("U3D事件传递数据成功:" + type + ":" + data);
        // Codes 8 and 9 replace top-list entries and redraw; 10 and 11 store one own entry and
        // redraw the player row; 12 fills award ranks. Any other code, including 26–29 from the
        // zombie handlers, is only logged.
        switch (type)
        {
            case 8:
                AnalyRankDate(data, type);
                ShowSeverDateDay();
                break;
            case 9:
                Debug.Log("接收前十排行");
                AnalyRankDate(data, type);
                ShowSeverDateAll();
                break;
            case 10:
                AnalySelfRankdate(data, type);
                ShowPlayerRankInfo(type);
                break;
            case 11:
                AnalySelfRankdate(data, type);
                ShowPlayerRankInfo(type);
                break;
            case 12:
                AnalySelf15DayRank(data, type);
                break;

            default:
                Debug.Log("错误的通信信息ID");
                break;
        }
    }
    void AnalySelf15DayRank(string data, int type)
    {
        // Off Android, the built-in string "-1;1;1" is parsed, giving ranks -1, 1 and 1. Each ';'
        // part must be an integer, and getServerRank must have at least as many slots as there are
        // parts.
        string redata = "-1;1;1";
        
        if(Application.platform == RuntimePlatform.Android)
        {
            redata = data;
        }

        if (redata != null)
        {
            string[] info = redata.Split(';');

            for (int i = 0; i < info.Length; i++)
            {
                ChargeRankAward.getServerRank[i] = int.Parse(info[i]);
                Debug.Log("ChargeRankAward:" + ChargeRankAward.getServerRank[i]);
            }
        }

    }
    void AnalySelfRankdate(string data, int type)
    {
        string redata = "11&大神&1000";
        if (Application.platform == RuntimePlatform.Android)
        {
            redata = data;
        }
        if (redata != null)
        {
            // The expected format is "order&name&amount", e.g. "11&name&1000" gives order "11";
            // fewer than three fields throws.
            string[] info = redata.Split('&');
 
            Rankinfo entry = new Rankinfo();

            entry.order = info[0];
            entry.ID = info[1];
            entry.money = info[2];
            if (type == 10)
            {
                SelfRankDay = entry;

            }
            else if (type == 11)
            {
                SelfRankAll = entry;
            }
        }
        
    }
    void AnalyRankDate(string data, int type)
    {
        string redata = "大神&1000#小鸟&11135#二笔&2323#发撒大大大&555#达大厦&5656#创新创效&50#的无尽空间&50";
        if (Application.platform == RuntimePlatform.Android)
        {
            redata = data;
        }

        if (redata != null)
        {
            // Entries are "name&amount" separated by '#', and entry i goes to key i. The built-in
            // list has seven entries, so keys 0–6 and label slots 1–7 are filled. Keys are
            // overwritten rather than cleared here; only the buttons clear the dictionary, so a
            // shorter reply keeps older higher keys.
            string[] infos = redata.Split('#');
            for (int i = 0; i < infos.Length; i++)
            {
                string[] info = infos[i].Split('&');
                Rankinfo entry = new Rankinfo();
                entry.ID = info[0];
                entry.money = info[1];
                if (type == 8)
                {
                    RankToptenDay[i] = entry;
                    Debug.LogError("RankToptenDay:" + RankToptenDay[i].ID);

                }
                else if (type == 9)
                {
                    RankToptenAll[i] = entry;
                    Debug.LogError("RankToptenAll:" + RankToptenAll[i].ID);
                }
            }
        }
        else
        {
            Debug.Log("接收到的数据为空");
        }
    }

    void OrganizeAllRankText()
    {
        ranktext[] alltexts = GameObject.FindObjectsOfType<ranktext>();
        Debug.Log(alltexts.Length);
        for (int i = 0; i < alltexts.Length; i++)
        {
            if (alltexts[i].transform.GetComponent<ranktext>().RankEnmu == rankinfo.id)
            {
                // ranktext.order is 1-based, so order 1 fills slot 0.
                IDs[alltexts[i].transform.GetComponent<ranktext>().order - 1] = alltexts[i].transform;
            }
            if (alltexts[i].transform.GetComponent<ranktext>().RankEnmu == rankinfo.money)
            {
                Moneys[alltexts[i].transform.GetComponent<ranktext>().order - 1] = alltexts[i].transform;
            }
        }
    }

    void ShowSeverDateDay()
    {

        // Iterates keys 0 to Count−1, which matches AnalyRankDate's contiguous keys. Entries past
        // the tenth are stored but not drawn.
        for (int key = 0; key < RankToptenDay.Count; key++)
        {
            if (RankToptenDay[key] != null)
            {
                if (key < 10)
                {
                    IDs[key].transform.GetComponent<SpriteText>().Text = RankToptenDay[key].ID;
                    Moneys[key].transform.GetComponent<SpriteText>().Text = RankToptenDay[key].money;
                }
            }
        }
    }

    void ShowPlayerRankInfo(int type)
    {
        if (type == 10)
        {

            // Before any own-rank reply arrives, every player label shows "--".
            if (SelfRankDay == null)
            {
                foreach (Transform sprite in PlayerInfo)
                {
                    Debug.Log(sprite.name);
                    sprite.GetComponent<SpriteText>().Text = "--";
                }
                return;
            }
            // Labels 0–2 hold rank, name and amount in that order.
            PlayerInfo[0].GetComponent<SpriteText>().Text = SelfRankDay.order;
            if (SelfRankDay.order == "-1")
            {
                PlayerInfo[0].GetComponent<SpriteText>().Text = "未入榜";
            }
            PlayerInfo[1].GetComponent<SpriteText>().Text = SelfRankDay.ID;
            PlayerInfo[2].GetComponent<SpriteText>().Text = SelfRankDay.money;
        }
        else if (type == 11)
        {
            if (SelfRankAll == null)
            {
                foreach (Transform sprite in PlayerInfo)
                {
                    sprite.GetComponent<SpriteText>().Text = "--";
                }
                return;
            }

            PlayerInfo[0].GetComponent<SpriteText>().Text = SelfRankAll.order;
            if (SelfRankAll.order == "-1")
            {
                PlayerInfo[0].GetComponent<SpriteText>().Text = "未入榜";
            }
            PlayerInfo[1].GetComponent<SpriteText>().Text = SelfRankAll.ID;
            PlayerInfo[2].GetComponent<SpriteText>().Text = SelfRankAll.money;
        }
    }

    void ShowSeverDateAll()
    {
        Debug.Log("显示前十总排行");
        Debug.Log("IDs:" + IDs.Length);
        Debug.Log("Moneys:" + Moneys.Length);
        for (int key = 0; key < RankToptenAll.Count; key++)
        {
            if (RankToptenAll[key] != null)
            {
                if (key < 10)
                {
                    IDs[key].transform.GetComponent<SpriteText>().Text = RankToptenAll[key].ID;
                    Moneys[key].transform.GetComponent<SpriteText>().Text = RankToptenAll[key].money;
                }
            }
        }
    }
    void ShowSeverDate_Clear()
    {
        Debug.Log("填空排行榜显示");
        for (int key = 0; key < IDs.Length; key++)
        {
            // Blank state: each name slot shows "null" and each amount slot shows "0".
            IDs[key].transform.GetComponent<SpriteText>().Text = "null";
            Moneys[key].transform.GetComponent<SpriteText>().Text = "0";
        }
    }

    public void ActiveDetail()
    {
       GameObject.Instantiate(Resources.Load("RankList/ChargeRankRule", typeof(GameObject)),new Vector3(0,0,28.1f), Quaternion.identity);
    }
    public void activeAward()
    {
        GameObject.Instantiate(Resources.Load("RankList/ChargeRankList", typeof(GameObject)), new Vector3(0, 0, 30), Quaternion.identity);

    }

    public void DayRankBtn()
    {
        // After the cutoff the day view is disabled and presses do nothing.
        if (IsNotActiveTime)
        {
        }
        else
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                PopupFactory.CreateTwoButton(PopupController.PopupImage.Nothing, TextManager.GetText("POPUP_CHECKNET_TITLE"), TextManager.GetText("POPUP_CHECKNET_BODY"),
                TextManager.GetText("NO"), TextManager.GetText("YES"), PopupController.ButtonActionType.Close, PopupController.ButtonActionType.CheckNet);
            }
            else
            {
                Debug.Log("按下日排行按钮");
                // Clears old entries before requesting, so a shorter new list cannot leave stale
                // rows. The pressed button is disabled and the other enabled, marking the current
                // view.
                RankToptenDay.Clear();
                ShowSeverDate_Clear();
                allranlbtnUI.SetControlState(UIButton.CONTROL_STATE.NORMAL);
                dayrankebtnUI.SetControlState(UIButton.CONTROL_STATE.DISABLED);
                MM.GetSeverRankDate(8);
                MM.GetSeverRankDate(10);
            }

        }

    }

    public void AllRankBtn()
    {
        if (IsNotActiveTime)
        {
        }
        else
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                PopupFactory.CreateTwoButton(PopupController.PopupImage.Nothing, TextManager.GetText("POPUP_CHECKNET_TITLE"), TextManager.GetText("POPUP_CHECKNET_BODY"),
                TextManager.GetText("NO"), TextManager.GetText("YES"), PopupController.ButtonActionType.Close, PopupController.ButtonActionType.CheckNet);
            }
            else
            {
                Debug.Log("按下总排行按钮");
                RankToptenAll.Clear();
                ShowSeverDate_Clear();
                dayrankebtnUI.SetControlState(UIButton.CONTROL_STATE.NORMAL);
                allranlbtnUI.SetControlState(UIButton.CONTROL_STATE.DISABLED);
                MM.GetSeverRankDate(9);
                MM.GetSeverRankDate(11);
            }
        }
    }

    public void Goshop()
    {
        Debug.Log("前往参与");
        // Does nothing if no TopBar object exists in the scene.
        if (GameObject.Find("TopBar") != null)
        {
            GameObject.Find("TopBar").GetComponent<TopBarLogic>().ShopButton();
        }

    }
    public void GoGetAward()
    {
        Debug.Log("前往领奖");
        GameObject.Instantiate(Resources.Load("RankList/ChargeRankGetAward", typeof(GameObject)), new Vector3(0, 0, 15), Quaternion.identity);

    }
}
