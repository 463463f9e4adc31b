/*
 * Checks the menu and level-end music behaviours against real clock time advanced by Engine.Run.
 * Each test builds an AudioSource with Music, attaches MenuMusicAgent or LevelEndAudioAgent, then
 * loads scenes or sends messages and reads the volume and play state back. The constructor and
 * Dispose set the shared music volume around every test. Expected volumes are the clip's 0.8 base
 * volume scaled by that setting.
 */
using System;
using UnityEngine;
using Xunit;

public class MusicTests : GameTest, IDisposable
{
	/// <summary>
	/// A music volume of 0.5 halves each source's 0.8 base volume, so a fully faded-in track reads
	/// 0.4. Dispose puts 1 back so other test classes see the full setting.
	/// </summary>
	public MusicTests() { GameSettings.audioMusicVolume = 0.5f; }

	public void Dispose() { GameSettings.audioMusicVolume = 1f; }

	static AudioSource Music(string name, float seconds)
	{
		AudioSource a = new GameObject(name).AddComponent<AudioSource>();
		// The clip has 100 samples a second on one channel, so it lasts exactly the given number
		// of seconds. The 10-second level-end clip below depends on this for the timing of its
		// fade.
		a.clip = AudioClip.Create(name, (int)(seconds * 100), 1, 100, false, false);
		a.volume = 0.8f;
		return a;
	}

	[Fact]
	public void MenuMusicFadesInOutOnLoadingAndInAgainOnTheMainMenu()
	{
		AudioSource a = Music("MenuMusic", 60);
		a.loop = true;
		a.playOnAwake = false;
		a.gameObject.AddComponent<MenuMusicAgent>();
		Engine.Run(2f);
		// Precision 1 compares to one decimal place. After 2 seconds the fade-in is about halfway
		// to the 0.4 target.
		Assert.Equal(0.2f, a.volume, 1);
		Engine.Run(2.2f);
		Assert.Equal(0.4f, a.volume, 3);
		Application.LoadLevel("LevelLoadingScene");
		// 4.2 seconds is enough for the fade-out started by the loading scene to reach 0 and stop
		// the source.
		Engine.Run(4.2f);
		Assert.False(a.isPlaying);
		Assert.Equal(0, a.volume, 3);
		Application.LoadLevel(GameSettings.mainMenuSceneName);
		Engine.Run(4.2f);
		Assert.True(a.isPlaying);
		Assert.Equal(0.4f, a.volume, 3);
	}

	[Fact]
	public void MenuMusicKeepsPlayingOnTheMenuFollowsTheVolumeAndStopsForCredits()
	{
		AudioSource a = Music("MenuMusic", 60);
		a.loop = true;
		MenuMusicAgent agent = a.gameObject.AddComponent<MenuMusicAgent>();
		Engine.Run(4.2f);
		Application.LoadLevel(GameSettings.mainMenuSceneName);
		Engine.RunFrames(2);
		Assert.Equal(0.4f, a.volume, 3);
		GameSettings.audioMusicVolume = 1f;
		// Changing the setting alone does not move the volume. UpdateMusicVolume recomputes it:
		// 0.8 × 1 = 0.8.
		agent.UpdateMusicVolume();
		Assert.Equal(0.8f, a.volume, 3);
		Application.LoadLevel("Credits");
		Engine.Run(4.2f);
		Assert.False(a.isPlaying);
	}

	[Fact]
	public void LevelEndMusicPlaysAtMusicVolumeAndFadesAwayNearItsEnd()
	{
		AudioSource a = Music("LevelEndMusic", 10);
		a.gameObject.AddComponent<LevelEndAudioAgent>();
		// At 7.9 seconds into the 10-second clip it still plays at full music volume. By 8.5
		// seconds it has begun fading toward zero.
		Engine.Run(7.9f);
		Assert.True(a.isPlaying);
		Assert.Equal(0.4f, a.volume, 3);
		Engine.Run(0.6f);
		Assert.InRange(a.volume, 0.1f, 0.3f);
		Engine.Run(0.6f);
		// This uses Unity's overloaded null check on a destroyed object: the source is removed
		// shortly after the clip runs out.
		Assert.True(a == null);
	}

	[Fact]
	public void LevelEndMusicGoesOnTheSecondLoadOrWhenAsked()
	{
		AudioSource asked = Music("Asked", 60), loads = Music("Loads", 60);
		asked.gameObject.AddComponent<LevelEndAudioAgent>();
		loads.gameObject.AddComponent<LevelEndAudioAgent>();
		// One step lets both agents initialise before the message and the scene loads arrive.
		Engine.Step();
		asked.SendMessage("DestroyLevelEndAudio");
		Engine.Run(1.1f);
		Assert.True(asked == null);
		Application.LoadLevel(GameSettings.bootCampSceneName);
		Engine.Run(1.1f);
		AudioSource bootCamp = Music("BootCamp", 60);
		bootCamp.gameObject.AddComponent<LevelEndAudioAgent>();
		Engine.Step();
		// The boot-camp load leaves Loads playing at 0.4. The next load, into the main menu,
		// removes it together with BootCamp.
		Assert.Equal(0.4f, loads.volume, 3);
		Application.LoadLevel(GameSettings.mainMenuSceneName);
		Engine.Run(1.1f);
		Assert.True(loads == null);
		Assert.True(bootCamp == null);
	}
}
