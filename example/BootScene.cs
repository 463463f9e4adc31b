// The host's part of the boot scene: the objects Unity would load from the splash scene, and the frame loop.
// The example and the boot test both start the game through it.
using UnityEngine;

public static class BootScene
{
	public static void Build(float splashSeconds)
	{
		new GameObject("AndroidToU3DMsg").AddComponent<AndroidToU3DUIMsgCtrl>();

		GameObject splash = new GameObject("Splash");
		GameObject animated = new GameObject("SplashAnimation");
		animated.transform.parent = splash.transform;
		animated.AddComponent<Animation>().AddClip(new AnimationClip { length = splashSeconds }, "splash");
		AudioSource audio = splash.AddComponent<AudioSource>();
		audio.clip = AudioClip.Create("splash", (int)(44100 * splashSeconds), 1, 44100, false, false);

		new GameObject("LevelLoader") { tag = "LevelLoader" }.AddComponent<LevelLoad>();

		JalvovikSplashLogic logic = splash.AddComponent<JalvovikSplashLogic>();
		logic.animatedGO = animated;
		logic.audioEffect = audio;
	}

	public static bool RunUntilMainMenu(float timeLimit)
	{
		while (Application.loadedLevelName != "MainMenuNew" && Time.time < timeLimit) Engine.Step();
		return Application.loadedLevelName == "MainMenuNew";
	}
}
