// Stand-in for Unity's WWW: only its static URL escaping.
using System;

namespace UnityEngine
{
	public class WWW
	{
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
		public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s); }
	}
}
