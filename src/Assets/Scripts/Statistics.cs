/// <summary>
/// Sends analytics events through MM.onEvent as a main id, a sub id, a parameter and a flag string.
/// </summary>
public static class Statistics
{
	/// <summary>
	/// Main ids name the event family; the sub ids below name the screen or button within it.
	/// </summary>
	public static string Event_MainID_BtnClick = "BtnClick";
	public static string Event_MainID_Buy = "Buy";
	public static string Event_MainID_Pay = "Pay";
	public static string Event_MainID_PayCancel = "PayCancel";
	public static string Event_MainID_ZombieMatch_GetPrize = "ZombieMatch_GetPrize";

	public static string Event_SubID_Game_MapBtn = "Game_MapBtn";
	public static string Event_SubID_Game_PauseBtn = "Game_PauseBtn";
	public static string Event_SubID_Shop_CP = "Shop_CP";
	public static string Event_SubID_Shop_Medals = "Shop_Medals";
	public static string Event_SubID_Shop_Pack = "Shop_Pack";
	public static string Event_SubID_Shop_FirstTS = "Shop_FirstTS";
	public static string Event_SubID_Shop_SecondTS = "Shop_SecondTS";
	public static string Event_SubID_ZombieMatch_Daily = "ZombieMatch_Daily";

	/// <summary>
	/// Flag values passed by sendSuc and sendFail.
	/// </summary>
	public static string Success = "0";
	public static string Failed = "1";

	public static void sendSuc(string mainId, string subId, string param)
	{
		sendMessage(mainId, subId, param, Success, string.Empty);
	}

	public static void sendFail(string mainId, string subId, string param)
	{
		sendMessage(mainId, subId, param, Failed, string.Empty);
	}

	/// <summary>
	/// sendSuc and sendFail both come here with an empty extra argument.
	/// </summary>
	public static void sendMessage(string mainId, string subId, string param, string flag, string extra)
	{
		MM.onEvent(mainId, subId, param, flag, extra);
	}
}
