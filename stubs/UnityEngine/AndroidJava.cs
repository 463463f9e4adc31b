// Stand-in for Unity's AndroidJavaClass/AndroidJavaObject and the game's Android activity behind them (the host
// program: MM billing SDK, game server link, ads, sign-in). Nothing of it is rebuilt: every call is logged and
// answered plainly. Billing answers UNPAID ("1|<rmb>" to the named object's method); only a test's own call to
// SetBillingAnswer changes that. The game server returns "" and pushes nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		// every call made to the activity since the last Engine.Reset: "method(arg1,arg2,...)"
		public static readonly List<string> calls = new List<string>();
		static string billingAnswer = "1";

		// tests only: "0" paid, "1" failed (the default), "2" cancelled
		public static void SetBillingAnswer(string paycode) { billingAnswer = paycode; }

		internal static void ResetHost() { calls.Clear(); billingAnswer = "1"; }

		public AndroidJavaObject(string className, params object[] args) { }

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			object value = fieldName == "currentActivity" ? new AndroidJavaObject("activity") : null;
			return value is FieldType f ? f : default(FieldType);
		}

		public void Call(string methodName, params object[] args) { Answer(methodName, args); }

		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			object value = Answer(methodName, args);
			if (value is ReturnType r) return r;
			return typeof(ReturnType) == typeof(string) ? (ReturnType)(object)"" : default(ReturnType);
		}

		static object Answer(string method, object[] args)
		{
			string line = method + "(" + string.Join(",", Array.ConvertAll(args, a => a == null ? "null" : a.ToString())) + ")";
			calls.Add(line);
			Debug.Log("[Android] " + line);
			switch (method)
			{
				case "showPaySDK":
					GameObject target = GameObject.Find((string)args[0]);
					if (target != null) target.SendMessage((string)args[1], billingAnswer + "|" + args[3]);
					return 0;
				case "getSystemDate": return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
				case "getAppid":
				case "getUserId": return "1";
				case "getVserionName": return "1.0";
				case "getGamePackageName": return "com.zalrizo.tinytroopers2";
				case "getLargePay":
				case "GetExitState": return true;
				default: return null;
			}
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
