// The start: boots the game as the splash scene would on the phone and runs it into the main menu.
using System;
using UnityEngine;

public static class Program
{
	public static int Main()
	{
		Engine.Reset();
		BootScene.Build(2f);
		bool reached = BootScene.RunUntilMainMenu(10f);
		Console.WriteLine();
		Console.WriteLine("Level \"" + Application.loadedLevelName + "\" after " + Time.time.ToString("0.00") + " s of game time; "
			+ "MMSDK " + (GameObject.Find("MMSDK") != null ? "present" : "missing") + "; "
			+ AndroidJavaObject.calls.Count + " calls to the Android host.");
		return reached ? 0 : 1;
	}
}
