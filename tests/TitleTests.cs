/*
 * Tests the title screen: a remote gets the remote press-A prompt and, after frames have run, A
 * loads GameMenu; a classic controller gets the classic prompt, and A pressed right after loading
 * loads nothing.
 */
using UnityEngine;
using Xunit;

public class TitleTests
{
	[Fact]
	public void PressingAOnTheTitleScreenOpensTheGameMenu()
	{
		TestHost.Reset();
		UiStartup title = TitleScene.Load();
		// Sixty frames run before A is pressed; the second test presses with none run and expects
		// no level.
		EngineHost.Run(60);
		Assert.True(title.FindItem("ARemote").IsVisible());
		Assert.False(title.FindItem("AClassic").IsVisible());
		Assert.Contains("[AniPressA]", TestHost.Draws());
		Assert.Equal("", Application.loadedLevelName);
		TestHost.Press(0, WiiButton.A);
		Assert.Equal("GameMenu", Application.loadedLevelName);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void AClassicControllerGetsTheClassicPromptAndAnEarlyPressIsIgnored()
	{
		TestHost.Reset();
		WiiInput.SetDeviceType(0, WiiDevType.CLASSIC);
		UiStartup title = TitleScene.Load();
		TestHost.Press(0, WiiButton.A);
		Assert.Equal("", Application.loadedLevelName);
		Assert.True(title.FindItem("AClassic").IsVisible());
		Assert.False(title.FindItem("ARemote").IsVisible());
	}
}
