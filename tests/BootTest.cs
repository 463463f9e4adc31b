/*
 * Checks the boot scene: with a 2 s splash it reaches the main menu between 2 and 2.5 s of game
 * time, after creating the SDK and message objects and loading the text table.
 */
using UnityEngine;
using Xunit;

public class BootTest
{
	[Fact]
	public void SplashLoadsTheGameAndEndsInTheMainMenu()
	{
		Engine.Reset();
		BootScene.Build(2f);
		Assert.True(BootScene.RunUntilMainMenu(10f));
		Assert.InRange(Time.time, 2f, 2.5f);
		Assert.NotNull(GameObject.Find("MMSDK"));
		Assert.NotNull(GameObject.Find("AndroidToU3DMsg"));
		Assert.Equal("手榴弹", TextManager.GetText("GRENADE"));
	}

	[Fact]
	public void AKeyPressAfterHalfASecondSkipsTheSplash()
	{
		Engine.Reset();
		BootScene.Build(5f);
		Engine.Run(0.3f);
		Input.PressKey(KeyCode.Space);
		Engine.Step();
		Input.ReleaseKey(KeyCode.Space);
		Engine.Run(0.2f);
		// The press at 0.3 s did not skip the splash; a second press at about half a second must
		// skip even a 5 s splash within 1.5 s.
		Assert.Equal("", Application.loadedLevelName);
		Input.PressKey(KeyCode.Space);
		Assert.True(BootScene.RunUntilMainMenu(1.5f));
	}
}
