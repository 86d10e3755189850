using UnityEngine;
using Xunit;

// Career achievements, bonus codes, credits and help, each run from its main menu button (help also from the
// pause menu); then the rules they rest on.
public class ExtrasTests
{
	// Slot 1 holds "Ann" with this profile; the main menu is open, then button n of its carousel is chosen.
	static UiInterface Open(ProfileData profile, int button, string screen)
	{
		MainMenu(profile);
		return Choose(button, screen);
	}

	static void MainMenu(ProfileData profile)
	{
		MenuScene.Save("S1data.bin", profile);
		ProfileDisplayData names = new ProfileDisplayData();
		names.pDisplayNames[0] = "Ann";
		MenuScene.Save("Icondata.bin", names);
		MenuScene.Boot();
		TestHost.Press(0, WiiButton.A);
		EngineHost.Run(30);
	}

	static UiInterface Choose(int button, string screen)
	{
		for (int i = 0; i < button; i++)
		{
			TestHost.Press(0, WiiButton.Right);
			EngineHost.Run(40);
		}
		TestHost.Press(0, WiiButton.A);
		EngineHost.Run(30);
		return (UiInterface)GameObject.Find(screen).GetComponent(typeof(UiInterface));
	}

	// Points remote 0 at the item and presses A.
	static void Click(UiInterface screen, string item)
	{
		Vector2 p = screen.FindItem(item).GetScreenPosition() + new Vector2(5, 5);
		WiiInput.SetPointer(0, new Vector2((p.x / Screen.width - 0.5f) / 0.375f, 2 * p.y / Screen.height - 1));
		TestHost.Press(0, WiiButton.A);
	}

	static bool Earned(UiInterface screen, string trophy)
	{
		UiItem item = screen.FindItem(trophy);
		Assert.NotEqual(item.FindChildItemAt(0).IsVisible(), item.FindChildItemAt(1).IsVisible());
		return item.FindChildItemAt(1).IsVisible();
	}

	static bool Shown(UiInterface screen)
	{
		return screen.enabled && screen._Visible;
	}

	[Fact]
	public void TheAchievementsShowTheStarsAndStatuettesTheProfileEarned()
	{
		TestHost.Reset();
		ProfileData profile = new ProfileData();
		for (int i = 0; i < 10; i++)
			profile.IncrementMedalCount(Themes.SNOWYPEAK, false, false, true);
		for (int i = 0; i < 5; i++)
			profile.IncrementCharacterPlayCount(Characters.FRANKIE);
		profile.IncrementCharacterPlayCount(Characters.KISHA);
		UiInterface trophies = Open(profile, 2, "PfUiCareerAchievements");
		Assert.True(Shown(trophies));
		Assert.True(Earned(trophies, "BkgBronzeStar"));
		Assert.False(Earned(trophies, "BkgSilverStar"));
		Assert.True(Earned(trophies, "BkgFrankieStatuette"));
		Assert.False(Earned(trophies, "BkgKishaStatuette"));
		TestHost.Press(0, WiiButton.B);
		Assert.True(Shown(UiMainMenu.pInstance));
		Assert.False(trophies.enabled);
		Assert.Empty(EngineHost.Exceptions);
	}

	// A statuette that the achievement table has no entry for can't be earned.
	[Fact]
	public void AStatuetteWithNoEntryShowsLocked()
	{
		TestHost.Reset();
		MainMenu(new ProfileData());
		AchievementInfo.pInstance._StatuetteInfo[5] = null;
		UiInterface trophies = Choose(2, "PfUiCareerAchievements");
		Assert.False(Earned(trophies, "BkgPierreStatuette"));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TheBonusCodesListTheCodesEarned()
	{
		TestHost.Reset();
		ProfileData profile = new ProfileData();
		profile.pUnlockedSecretCodes[1] = true;
		UiInterface codes = Open(profile, 3, "PfUiUnlockCodes");
		Assert.True(Shown(codes));
		Assert.Equal("CODE-TWO\n", codes.FindItem("TxtCodes").GetText());
		TestHost.Press(0, WiiButton.B);
		Assert.True(Shown(UiMainMenu.pInstance));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TheCreditsScrollTheShippedTableUpAndEndOnTheMainMenuThenShowAgain()
	{
		TestHost.Reset();
		UiInterface credits = Open(new ProfileData(), 4, "PfUiCredits");
		Assert.True(Shown(credits));
		Assert.Contains("\"Programming\"", TestHost.Draws());
		EngineHost.Run(3400);
		Assert.True(Shown(credits));
		EngineHost.Run(200);
		Assert.True(Shown(UiMainMenu.pInstance));
		Assert.False(credits.enabled);
		// Seen again, the credits draw each line once.
		TestHost.Press(0, WiiButton.A);
		Assert.True(Shown(credits));
		Assert.Single(EngineHost.Draws.FindAll(d => d.EndsWith("\"Programming\"")));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void HelpPagesFromTheMainMenuAndBackReturns()
	{
		TestHost.Reset();
		UiInterface help = Open(new ProfileData(), 5, "PfUiHelp");
		Assert.True(Shown(help));
		Assert.True(help.FindItem("BkgHelp0").IsVisible());
		TestHost.Press(0, WiiButton.Plus);
		Assert.True(help.FindItem("BkgHelp1").IsVisible());
		Assert.False(help.FindItem("BkgHelp0").IsVisible());
		TestHost.Press(0, WiiButton.Minus);
		TestHost.Press(0, WiiButton.Minus);
		Assert.True(help.FindItem("BkgHelp2").IsVisible());
		TestHost.Press(0, WiiButton.B);
		Assert.True(Shown(UiMainMenu.pInstance));
		Assert.False(help.enabled);
		Assert.Empty(EngineHost.Exceptions);
	}

	// In a race the player has paused (only what the pause menu reads of it: the game manager it tells, the pause it made),
	// the pause menu's Help opens the help over it, and Back returns to the pause menu with the game still paused.
	[Fact]
	public void HelpPagesFromThePauseMenuAndBackReturnsToIt()
	{
		TestHost.Reset();
		MainMenu(new ProfileData());
		EngineHost.LevelLoader = delegate(string level)
		{
			// Switched off: its Start would load a track.
			GameManager game = new GameObject("PfGameManager").AddComponent<GameManager>();
			game.enabled = false;
			UiPauseMenu.pGameManagerInstance = game;
		};
		Application.LoadLevel("Racing");
		UiPauseMenu pause = UiPauseMenu.pInstance;
		UiPauseMenu.mIsGamePaused = true;
		pause.PauseGame(0, false, null);
		EngineHost.Run(30);
		Click(pause, "BtnHelp");
		UiInterface help = (UiInterface)GameObject.Find("PfUiHelp").GetComponent(typeof(UiInterface));
		Assert.True(Shown(help));
		Assert.False(pause._Visible);
		EngineHost.Run(30);
		TestHost.Press(0, WiiButton.Plus);
		Assert.True(help.FindItem("BkgHelp1").IsVisible());
		TestHost.Press(0, WiiButton.B);
		Assert.False(help.enabled);
		Assert.True(pause._Visible);
		Assert.True(UiPauseMenu.pIsGamePausedByPlayer);
		Assert.Equal(0f, Time.timeScale);
		Assert.Empty(EngineHost.Exceptions);
	}
}
