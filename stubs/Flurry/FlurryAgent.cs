// Stand-in for the Flurry Analytics agent: a remote analytics service, so each call is only logged.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class FlurryAgent
{
	public static void LogEventWithParameters(string eventName, Dictionary<string, string> parameters)
	{
		string s = parameters == null ? "" : string.Concat(parameters.Select(p => ", " + p.Key + "=" + p.Value));
		Debug.Log("FlurryAgent.LogEventWithParameters(" + eventName + s + ")");
	}
}
