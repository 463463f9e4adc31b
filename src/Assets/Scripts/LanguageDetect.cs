/*
 * Picks a language resource path from the current UI culture's topmost named parent; e.g. en-US
 * climbs to en, whose English name gives "Language/English" if that resource loads, and any
 * language without a loadable resource falls back to the Chinese default.
 */
using UnityEngine;
using System.Globalization;

public static class LanguageDetect
{
	private const string languageFolder = "Language/";
	private const string defaultLanguage = "Chinese";

	public static string getLanguageFileFromAutoDetect()
	{
		CultureInfo culture = CultureInfo.CurrentUICulture;
		while (culture.Parent.Name.Length > 0)
			culture = culture.Parent;

		string language = culture.EnglishName;
		// The default language is returned without checking that its resource exists.
		if (language != defaultLanguage && Resources.Load(languageFolder + language) == null)
			language = defaultLanguage;

		return languageFolder + language;
	}
}
