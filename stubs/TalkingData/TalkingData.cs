// Stand-in for the TalkingData Game Analytics SDK (TalkingDataGA, TDGAAccount, TDGAItem, TDGAMission, TDGAVirtualCurrency): a remote analytics service, so each call is only logged.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class TalkingDataGA
{
	public static void OnStart(string appID, string channelId) { Debug.Log("TalkingDataGA.OnStart(" + appID + ", " + channelId + ")"); }

	public static string GetDeviceId()
	{
		Debug.Log("TalkingDataGA.GetDeviceId()");
		// Returns the machine name here, where the real SDK returns the device id it assigns.
		return Environment.MachineName;
	}

	public static void OnEvent(string actionId, Dictionary<string, object> parameters)
	{
		string s = parameters == null ? "" : string.Concat(parameters.Select(p => ", " + p.Key + "=" + p.Value));
		Debug.Log("TalkingDataGA.OnEvent(" + actionId + s + ")");
	}
}

public class TDGAAccount
{
	public static TDGAAccount SetAccount(string accountId)
	{
		Debug.Log("TDGAAccount.SetAccount(" + accountId + ")");
		return new TDGAAccount();
	}
}

public static class TDGAItem
{
	public static void OnPurchase(string item, int itemNumber, double priceInVirtualCurrency) { Debug.Log("TDGAItem.OnPurchase(" + item + ", " + itemNumber + ", " + priceInVirtualCurrency + ")"); }
}

public static class TDGAMission
{
	public static void OnBegin(string missionId) { Debug.Log("TDGAMission.OnBegin(" + missionId + ")"); }
}

public static class TDGAVirtualCurrency
{
	public static void OnReward(double virtualCurrencyAmount, string reason) { Debug.Log("TDGAVirtualCurrency.OnReward(" + virtualCurrencyAmount + ", " + reason + ")"); }
}
