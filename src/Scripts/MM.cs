/*
 * Bridges Unity game code to the Android activity through JNI: each static wrapper lazily fetches
 * the UnityPlayer current activity, calls a named Java method on it and returns a fixed default
 * when not running on Android. Purchases look up a price for a product code through two parallel
 * arrays and hand both to the activity's pay call, with the outcome arriving later as a Unity
 * message to an object named MMSDK. Server requests go through sendMessage keyed by integer
 * message ids, and in the editor sendMessage instead answers some ids with canned replies sent to
 * an AndroidToU3DMsg object. The cached activity and the init flag are the shared state every
 * wrapper checks before its first Java call.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using UnityEngine;

using P31RestKit;

public class MM : MonoBehaviour
{
	/// <summary>
	/// Java UnityPlayer class handle, assigned only by Init and only on Android.
	/// </summary>
	private static AndroidJavaClass unityClass;
	/// <summary>
	/// Activity every wrapper calls into; it stays null until Init runs, which is why each wrapper
	/// sets init and calls Init before its first use.
	/// </summary>
	private static AndroidJavaObject currActivity;
	/// <summary>
	/// Unlike the ids declared const below, these are mutable static fields, so the switch
	/// statements in this class cannot use them as case labels.
	/// </summary>
	public static int MSG_ID_GetStartItemNum = 2;
	public static int MSG_ID_UpdateAllActivitis = 3;
	public static int MSG_ID_GetUniformTS = 4;
	public static int MSG_ID_GetEndTS = 5;
	public static int MSG_ID_IsShowEndTsRechargeBox = 6;
	public static int MSG_ID_IsShowReliveFeeTips = 7;
	public const int MSG_ID_GetTopTenDay = 8;
	public const int MSG_ID_GetTopTenAll = 9;
	public const int MSG_ID_GetPlayerSelfRankDay = 10;
	public const int MSG_ID_GetPlayerSelfRankAll = 11;
	public const int MSG_ID_GetPlayer15DayRank = 12;

	//open api
	public const int MSG_ID_SendPayMoneyToSever = 13;

	//点数排行
	public const int MSG_ID_DailyRanking = 21;//每日排行榜
	public const int MSG_ID_TotalRanking = 22;//总排行榜
	public const int MSG_ID_PlayerDailyRanking = 23;//个人昨日排行排名数据
	public const int MSG_ID_PlayerTotalRanking = 24;//个人总排行排名数据
	public const int MSG_ID_PlayerAyerRanking = 25;//个人前120天排行排名数据
	public const int MSG_ID_AllRankingData = 26;//前客户端需要的所有排行数据

	//僵尸排行
	public const int MSG_ID_ZombieSubmitPoint = 27;//提交僵尸点数
	public const int MSG_ID_ZombieUpdateName = 28;//修改僵尸英文名称
	public const int MSG_ID_ZombieCheckAward = 29;//查询是否有奖励
	public const int MSG_ID_FailCountToRecommend = 30;//推荐两款游戏及更新接口
	public const int MSG_ID_IsGetItemAtOnce = 31;//是否立即领取礼包道具

	//钱包
	public const int MSG_ID_GetAPPMD5KEY = 35; //获取MD5Key

	//红包战场
	public const int MSG_ID_GetBonusModeData = 40 ;					//获取红包战场数据的消息ID
	public const int MSG_ID_GoBonusModeGame = 41 ;					//点击进入红包战场的消息ID
	public const int MSG_ID_ResetBonusModeCount = 42 ;				//请求重置入场次数的消息ID
	public const int MSG_ID_OutputBonusModeGame = 43 ;				//输出红包战场数据的消息ID
	//广告
	public const int MSG_ID_ShowJinLiAds = 44;	 					//显示金立广告的消息ID

	/// <summary>
	/// Index i here pairs with MMPayCodeRmb[i], so both arrays must keep the same order and length
	/// (24 entries each); for example "rookie" sits at index 10 and maps to 600, "LegendPackage" at
	/// 23 maps to 6800.
	/// </summary>
	public static string[] chargeCodeName = new string[]{
		"cp1","cp2","cp3","cp4","cp5",//cash packages
		"medal1","medal2","medal3","medal4","medal5",//medal packages
		"rookie","value",//rookie packages //value pacakge
		"sunlock","SuperVip",//unlock all levels //super vip
		"ZombieSunlock","special",//Zombie unlock record //special days	
		"ReliveInGame","ItemPack", //relive in game // itemPack
		"SpecialistPack_Flamer","SpecialistPack_MachineGunner", //Specialist Pack Flamer // Specialist Pack Machine Gunner
		"Grenades_Sdk","Bazooka_Sdk","AirStrike_Sdk", //grenades, bazooka airstrike SDK
		"LegendPackage" //Legend Package
	} ;

	/// <summary>
	/// Prices in hundredths of a yuan, matching the first row's note where 600 stands for 6.
	/// </summary>
	private static int[] MMPayCodeRmb = {
		600,1800,3000,6800,12800, //buy cash (6rmb,18rmb,30rmb,68rmb,128rmb)
		600,1800,3000,6800,12800,
		600,3000,3000,800,1000,
		100,200,3000,3000,2000,
		200,200,200,6800
	};

	/// <summary>
	/// Sent to Java only in Buy's eight-argument form, which is used for one specific app id.
	/// </summary>
	public static int nPayType = 0;
	public static int levelType = 0;

	private static string appid = string.Empty;

	public static string productType;

	/// <summary>
	/// Set to true before Init is called, so Init runs at most once per process even though every
	/// wrapper repeats this check.
	/// </summary>
	private static bool init = false;

	public static bool isshowAds = false;
	public static int ShowAdsNum = 0;

	/// <summary>
	/// Off Android both handles stay null; callers only reach this from inside their Android
	/// branch.
	/// </summary>
	private static void Init()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			currActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
		}
	}
	
	/// <summary>
	/// Starts a purchase: on Android it asks the activity's pay SDK to charge the price of
	/// productID; in the Windows editor it immediately fakes a reply; on any other platform it does
	/// nothing.
	/// </summary>
	public static void Buy(string productID, string tips, bool isMoneyShort)
	{
		Debug.Log("MM.Buy(" + productID + "," + tips + "," + isMoneyShort+ ")" +"    "+getAppid()+"——>"+nPayType);
		if (Application.platform == RuntimePlatform.Android)
		{
			if (!init)
			{
				init = true;
				Init();
			}

			// When IAPagent.canStationary is false the caller's isMoneyShort flag is overridden to
			// false before being passed on.
			if( !IAPagent.canStationary)
			{
				isMoneyShort = false;
			}
			
			// Public static, so other code can read which product was last requested.
			productType = productID;
			// getAppid is a fresh JNI call each time (the log line above already made one); for
			// one app id the pay call gets nPayType as an extra trailing argument, otherwise the
			// seven-argument form is used.
			if(getAppid().Equals("9178"))
			{
				// The first two arguments name the same object and method the editor branch
				// messages directly; the price comes from getBuyRmb, so an unknown product code is
				// sent with a price of 0.
				int ret = currActivity.Call<int>("showPaySDK","MMSDK", "paycode", string.Empty,getBuyRmb(productID), productID, tips ,isMoneyShort,nPayType);
			}
			else
			{
				int ret = currActivity.Call<int>("showPaySDK","MMSDK", "paycode", string.Empty,getBuyRmb(productID), productID, tips ,isMoneyShort);
			}
		}
		else if (Application.platform == RuntimePlatform.WindowsEditor)
		{
			// Simulates an immediate reply of "0|1"; this needs a GameObject named MMSDK in the
			// scene, since Find returns null otherwise and the call would throw.
			GameObject.Find("MMSDK").SendMessage("paycode", "0|1");
		}
	}

	/// <summary>
	/// Returns an empty string when not on Android.
	/// </summary>
	public static string getGamePackageName()
	{
		string sGamePackageName = string.Empty;
		if (Application.platform == RuntimePlatform.Android)
		{
			if (!init)
			{
				init = true;
				Init();
			}
			
			sGamePackageName = currActivity.Call<string>("getGamePackageName");
		}
		return sGamePackageName ;
	}
	
	/// <summary>
	/// Defaults to true when not on Android.
	/// </summary>
	public static bool getGameLargeBilling()
	{
		bool bGameLargeBilling = true ;
		if (Application.platform == RuntimePlatform.Android)
		{
			if (!init)
			{
				init = true;
				Init();
			}
			
			bGameLargeBilling = currActivity.Call<bool>("getLargePay", string.Empty);
		}
		return bGameLargeBilling ;
	}

	/// <summary>
	/// Returns "1.0" when not on Android; the Java method name is used exactly as spelled.
	/// </summary>
	public static string getAPKVersionName ()
	{
		string sAPKVersionName = "1.0" ;
		if (Application.platform == RuntimePlatform.Android)
		{
			if (!init)
			{
				init = true;
				Init();
			}
			
			sAPKVersionName = currActivity.Call<string>("getVserionName", string.Empty);
		}
		return sAPKVersionName;
	}

	/// <summary>
	/// Linear search where the first match wins; a key not in chargeCodeName, including null,
	/// yields 0. Example: "cp3" matches index 2 and returns 3000.
	/// </summary>
	public static int getBuyRmb(string key)
	{
		for (int i = 0; i < chargeCodeName.Length; i++)
		{
			if (chargeCodeName[i].Equals(key))
			{
				return MMPayCodeRmb[i];
			}
		}
		return 0;
	}
	
	/// <summary>
	/// Passes the fixed argument "exit"; the returned code is not used.
	/// </summary>
	public static void onExitEvent()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			if (!init)
			{
				init = true;
				Init();
			}
			
			int ret = currActivity.Call<int>("onExitEvent", "exit");
		}
	}
	
	/// <summary>
	/// parames defaults to an empty string so callers can omit it; the Java return code is logged
	/// as eventId=code.
	/// </summary>
	public static void onEvent(string eventId, string subevent, string param, string sucflag, string parames="")
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			if (!init)
			{
				init = true;
				Init();
			}
			int ret = currActivity.Call<int>("onEvent", eventId, subevent,param, sucflag, parames);
			Debug.Log(string.Format("{0}={1}", eventId, ret));
		}
	}
	
	/// <summary>
	/// Time of the last toast actually sent; starts at 0, so calls during the first second of play
	/// are dropped.
	/// </summary>
	private static float toastTime = 0.0f;
	/// <summary>
	/// Throttles to one toast per second: with a toast sent at 5.2s, a call at 5.9s is ignored (0.7
	/// &lt; 1) and one at 6.3s goes through. toastTime only updates after an Android call.
	/// </summary>
	public static void showToast(string uid)
	{
		if (Time.time - toastTime < 1.0f)
		{
			return;
		}
		
		if (Application.platform == RuntimePlatform.Android)
		{
			if (!init)
			{
				init = true;
				Init();
			}
			int ret = currActivity.Call<int>("pushToast", uid);
			toastTime = Time.time;
		}
	}
	
	/// <summary>
	/// Returns "1" when not on Android; the value is not cached, so every call is another JNI round
	/// trip.
	/// </summary>
	public static string getAppid()
	{
		string strAppId = "1" ;
		if (Application.platform == RuntimePlatform.Android)
		{
			if (!init)
			{
				init = true;
				Init();
			}
			
			strAppId = currActivity.Call<string>("getAppid", string.Empty);
		}
		return strAppId;
	}
	
	/// <summary>
	/// Reads the user id from Java's getUserId; defaults to "1" when not on Android.
	/// </summary>
	public static string getQianBaoID()
	{
		string sQianBaoId = "1" ;
		if (Application.platform == RuntimePlatform.Android)
		{
			if (!init)
			{
				init = true;
				Init();
			}
			
			sQianBaoId = currActivity.Call<string>("getUserId", string.Empty);

		}
		return sQianBaoId;
	}

	/// <summary>
	/// Java's getImsi returns an int here; 0 when not on Android.
	/// </summary>
	public static int geIMSI()
	{
		int ret = 0 ;
		
		if (Application.platform == RuntimePlatform.Android)
		{
			if (!init)
			{
				init = true;
				Init();
			}
			
			ret = currActivity.Call<int>("getImsi", string.Empty);
			
		}
		return ret;
	}
	
	/// <summary>
	/// Returns the Java exitGame code, or 0 when not on Android.
	/// </summary>
	public static int ExitGame()
	{

		int ret = 0 ;
		
		if (Application.platform == RuntimePlatform.Android)
		{
			if (!init)
			{
				init = true;
				Init();
			}
			
			ret = currActivity.Call<int>("exitGame", string.Empty);
			
		}
		return ret;
	}

	/// <summary>
	/// Forwards code to Java's sendChangeCode with no return value.
	/// </summary>
	public static void sendCode(string code)
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			if (!init)
			{
				init = true;
				Init();
			}
			
			currActivity.Call("sendChangeCode", code);
		}
		
	}
	
	/// <summary>
	/// Passes "MMSDK" and "LoginResult" to Java; unlike sendMessage, this does not create the MMSDK
	/// object if it is missing.
	/// </summary>
	public static void DoSdkLogin_360()
	{
		Debug.Log("doSdkLogin_360");
		if (Application.platform == RuntimePlatform.Android)
		{
			if (!init)
			{
				init = true;
				Init();
			}

			int ret = currActivity.Call<int>("doSdkLogin_360", "MMSDK", "LoginResult");
		
		}
	}
	
	/// <summary>
	/// Returns false when not on Android.
	/// </summary>
	public static bool useTalkingdata()
	{
		Debug.Log("useTalkingdata");
		if (Application.platform == RuntimePlatform.Android)
		{
			if (!init)
			{
				init = true;
				Init();
			}
			
			bool istalking = currActivity.Call<bool>("useTalkingdata");
			return istalking;
		}
		else
		{
			return false;
		}
	}
	
	/// <summary>
	/// 显示 金立广告.
	/// </summary>
	/// <returns>The sender.</returns>
	/// <param name="MsgID">Message ID.</param>
	/// <param name="Msg">Message.</param>
	public static string ShowJinliAds(int MsgID, string Msg)
	{
		Debug.Log("ShowJinliAds:" + MsgID + ":" + Msg);
		if (Application.platform == RuntimePlatform.Android)
		{
			if (!init)
			{
				init = true;
				Init();
			}
			
			GameObject go = GameObject.Find("MMSDK");
			if (!go)
			{
				go = new GameObject("MMSDK");
				go.AddComponent<MMSDK>();
			}
			
			var rev = currActivity.Call<string>("Jinli_ShowInterstitialAd", MsgID, Msg);
			
			return rev;
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Same flow as ShowJinliAds but calls Jinli_LoadInterstitialAd.
	/// </summary>
	public static string LoadInterstitialAd(int MsgID, string Msg)
	{
		Debug.Log("LoadInterstitialAd:" + MsgID + ":" + Msg);
		if (Application.platform == RuntimePlatform.Android)
		{
			if (!init)
			{
				init = true;
				Init();
			}

			GameObject go = GameObject.Find("MMSDK");
			if (!go)
			{
				go = new GameObject("MMSDK");
				go.AddComponent<MMSDK>();
			}

			var rev = currActivity.Call<string>("Jinli_LoadInterstitialAd", MsgID, Msg);
			
			return rev;
		}
		return string.Empty;
	}

	/// <summary>
	/// Central request path for all message ids: on Android it ensures the MMSDK object exists and
	/// returns Java's synchronous reply string; in the editor it posts canned replies instead and
	/// returns an empty string, as it does on other platforms.
	/// </summary>
	public static string sendMessage(int MsgID, string Msg)
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			if (!init)
			{
				init = true;
				Init();
			}

			GameObject go = GameObject.Find("MMSDK");
			if (!go)
			{
				go = new GameObject("MMSDK");
				go.AddComponent<MMSDK>();
			}
			
			var rev = currActivity.Call<string>("sendMessageToSvr", MsgID, Msg);
			
			return rev;
		}
		else if (Application.isEditor)
		{
			// Creates the editor receiver object once; later calls reuse it through Find.
			if (GameObject.Find("AndroidToU3DMsg") == null)
			{
				GameObject msgReceiver = new GameObject("AndroidToU3DMsg");
				msgReceiver.AddComponent<AndroidToU3DUIMsgCtrl>();
			}
				
				
			// Canned replies take the form "id:fields joined by |"; for example GoBonusModeGame
			// produces "41:1|3". Ids without a case get no reply.
			switch(MsgID)
			{
				case MSG_ID_GetBonusModeData :
					GameObject.Find("AndroidToU3DMsg").
						SendMessage("ReceiveServerData", MSG_ID_GetBonusModeData + ":2|-2|3|0|111|0|1000|0|500|0|开启时间 坦克急袭（周一、五） 水上突围（周二、四） 鹰击长空（周六、日）||20") ;
				break;
				case MSG_ID_ResetBonusModeCount :
					GameObject.Find("AndroidToU3DMsg").
						SendMessage("ReceiveServerData", MSG_ID_ResetBonusModeCount + ":" + "3|3|10") ;
				break;
				case MSG_ID_GoBonusModeGame :
					GameObject.Find("AndroidToU3DMsg").
						SendMessage("ReceiveServerData", MSG_ID_GoBonusModeGame+":" + "1" + "|" + "3") ;
				break;
				case MSG_ID_OutputBonusModeGame :
					GameObject.Find("AndroidToU3DMsg").
						SendMessage("ReceiveServerData", MSG_ID_OutputBonusModeGame+":" + "0" + "|" + "1000" + "|" + "0" + "|" + "500" + "|" + "0") ;
				break;
				// This reply goes to onGetZombieCheckAward rather than ReceiveServerData, echoing
				// Msg after a "0|" prefix.
				case MSG_ID_ZombieCheckAward:
					GameObject.Find("AndroidToU3DMsg").
						SendMessage("onGetZombieCheckAward", "0|"+Msg) ;
				break;
			}
		}

		return string.Empty;
	}

	/// <summary>
	/// 获取服务器时间
	/// </summary>
	/// <returns>The system date.</returns>
	public static System.DateTime getSystemDate()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			if (!init)
			{
				init = true;
				Init();
			}

			System.Int64 date = currActivity.Call<System.Int64>("getSystemDate");

			if (date != 0)
			{
				System.DateTime startTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
				System.DateTime dt = startTime.AddMilliseconds(date).ToLocalTime();
				return dt;
			}

		}
		return new System.DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
	}
	
	/// <summary>
	/// Calls Java's OpenNetSet with no arguments when on Android.
	/// </summary>
	public static void OpenNetSet(){
		if (Application.platform == RuntimePlatform.Android)
		{
			if (!init)
			{
				init = true;
				Init();
			}

			currActivity.Call("OpenNetSet");
		}
	}

	/// <summary>
	/// Forwards only the ranking ids listed here, each with an empty payload and the same id it
	/// received; any other id, including the mutable static ids above, is ignored.
	/// </summary>
	public static void GetSeverRankDate(int MSG_ID){
		Debug.Log(Time.time + "调用Android层代码**********************:" + MSG_ID);
		switch (MSG_ID)
		{
			case MM.MSG_ID_GetTopTenDay:
				Debug.Log("调用Android层代码");
				sendMessage(MM.MSG_ID_GetTopTenDay, string.Empty);
				break;
			case MM.MSG_ID_GetTopTenAll:
				Debug.Log("调用Android层代码");
				sendMessage(MM.MSG_ID_GetTopTenAll, string.Empty);
				break;
			case MM.MSG_ID_GetPlayerSelfRankDay:
				sendMessage(MM.MSG_ID_GetPlayerSelfRankDay, string.Empty);
				break;
			case MM.MSG_ID_GetPlayerSelfRankAll:
				sendMessage(MM.MSG_ID_GetPlayerSelfRankAll, string.Empty);
				break;
			case MM.MSG_ID_GetPlayer15DayRank:
				sendMessage(MM.MSG_ID_GetPlayer15DayRank, string.Empty);
				break;
		case MM.MSG_ID_DailyRanking:
			sendMessage(MM.MSG_ID_DailyRanking, string.Empty);
			break;
		case MM.MSG_ID_TotalRanking:
			sendMessage(MM.MSG_ID_TotalRanking, string.Empty);
			break;
		case MM.MSG_ID_PlayerDailyRanking:
			sendMessage(MM.MSG_ID_PlayerDailyRanking, string.Empty);
			break;
		case MM.MSG_ID_PlayerTotalRanking:
			sendMessage(MM.MSG_ID_PlayerTotalRanking, string.Empty);
			break;
		case MM.MSG_ID_PlayerAyerRanking:
			sendMessage(MM.MSG_ID_PlayerAyerRanking, string.Empty);
			break;
		case MM.MSG_ID_AllRankingData:
			sendMessage(MM.MSG_ID_AllRankingData, string.Empty);
			break;

			default:
				break;				 
		}
	}
	//钱包
	public static void GetAppMD5KEY()
	{
		sendMessage(MM.MSG_ID_GetAPPMD5KEY, string.Empty);
	}

	/// <summary>
	/// MSG_ID is only logged; the request always uses MSG_ID_SendPayMoneyToSever with rmb as the
	/// payload.
	/// </summary>
	public static void SendDataToSever(int MSG_ID, string rmb)
	{
		Debug.Log("SendDataToSever_" + MSG_ID + "_" + rmb);
		sendMessage (MM.MSG_ID_SendPayMoneyToSever,rmb);
	}

	/// <summary>
	///僵尸排行提交姓名
	/// </summary>
	public static void SendDataToSever_Name(string name)
	{
		sendMessage (MM.MSG_ID_ZombieUpdateName,name);
	}

	/// <summary>
	/// 僵尸排行提交数据
	/// </summary>
	public static void SendDataToSever_Score(string score)
	{
		sendMessage (MM.MSG_ID_ZombieSubmitPoint, score);
	}

	/// <summary>
	/// 礼包是否能立刻获得
	/// </summary>
	public static bool isGetItemAtOnce()
	{
		return sendMessage (MM.MSG_ID_IsGetItemAtOnce, string.Empty).Equals("1");
	}

	// 调用展厅SDK 展示
	public static string OpenCommunity()
	{
		string ret = "1";
		if (Application.platform == RuntimePlatform.Android)
		{
			if (!init)
			{
				init = true;
				Init();
			}

			ret = currActivity.Call<string>("ShowCommunity",string.Empty);
		}
		return ret;
	}

	/// <summary>
	/// Queries Java's GetCommunityState and returns its int, or 0 when not on Android.
	/// </summary>
	public static int ShowCommunity()
	{
		int ret = 0;
		if (Application.platform == RuntimePlatform.Android)
		{
			if (!init)
			{
				init = true;
				Init();
			}
			
			ret = currActivity.Call<int>("GetCommunityState",string.Empty);
		}
		return ret;
	}

	/// <summary>
	/// Returns true when not on Android.
	/// </summary>
	public static bool useUnityExit() 
	{
		Debug.Log("useUnityExit");
		if (Application.platform == RuntimePlatform.Android)
		{
			if (!init)
			{
				init = true;
				Init();
			}

			bool ret = currActivity.Call<bool>("GetExitState",string.Empty);

			return ret;
		}
		else
		{
			return true;
		}
	}

	/// <summary>
	/// Compares the current app id against one fixed id, paying a JNI call each time.
	/// </summary>
	public static bool IsQianBao()
	{
		
		return getAppid() == "9171";
	}

	/// <summary>
	/// The &amp;&amp; short-circuits, so other app ids skip both date lookups. getSystemDate is
	/// called twice, one JNI call per bound. DateTime comparison uses ticks and ignores Kind, so
	/// the converted local time is compared directly with the two fixed bounds, and both bounds are
	/// inclusive.
	/// </summary>
	public static bool IsAllow()
	{
		if (IsQianBao () && getSystemDate () >= new System.DateTime (2015, 5, 11, 0, 0, 0) && getSystemDate () <= new System.DateTime (2015, 5, 13, 23, 59, 59)) {
			return true;
		} else {
			return false;
		}
	}
}
