/*
 * Init loads the stored content version from PlayerPrefs, giving 0 when none was ever saved.
 */
using UnityEngine;

public static class NewButtonAgent
{
	internal const string versionKey = "NewButtonContentVersion";

	public static int contentVersion;

	public static void Init()
	{
		contentVersion = PlayerPrefs.GetInt(versionKey, 0);
	}
}
