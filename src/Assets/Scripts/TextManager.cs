/*
 * Loads key=value lines from a text resource into a table and looks up text by key.
 */
using UnityEngine;
using System.Collections.Generic;

public static class TextManager
{
	private static Dictionary<string, string> texts = new Dictionary<string, string>();

	public static void LoadLanguage(string languageFile)
	{
		// The table is cleared first, so a missing file leaves it empty.
		texts.Clear();
		TextAsset asset = Resources.Load(languageFile) as TextAsset;
		if (asset == null)
		{
			Debug.LogError("Language file not found: " + languageFile);
			return;
		}

		foreach (string line in asset.text.Split('\n'))
		{
			int split = line.IndexOf('=');
			// Lines with no '=' or with '=' first are skipped; later duplicate keys overwrite
			// earlier ones, and a literal \n in a value becomes a newline.
			if (split > 0)
			{
				texts[line.Substring(0, split).Trim()] = line.Substring(split + 1).TrimEnd('\r').Replace("\\n", "\n");
			}
		}
	}

	public static string GetText(string key)
	{
		string text;
		if (texts.TryGetValue(key, out text))
			return text;
		// An unknown key comes back as itself.
		return key;
	}
}
