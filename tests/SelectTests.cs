/*
 * Tests for the selection menus that drive them with simulated Wii Remote presses and pointer
 * moves. Each test resets the host and loads the select scene on the single-player start (1) or
 * the multiplayer start (0) with a profile. It then checks which PfUi screens are on, the choices
 * stored in GameManager and PlayerData, the text and art drawn, and that the engine logged no
 * exceptions. Press waits 30 frames after each press, so every assertion sees the screen the press
 * led to.
 */
using UnityEngine;
using Xunit;

public class SelectTests
{
	// Holds a button for a frame, lets it go, and waits half a second for the screen to settle.
	static void Press(int channel, WiiButton button)
	{
		TestHost.Press(channel, button);
		EngineHost.Run(30);
	}

	static void Presses(params WiiButton[] buttons)
	{
		foreach (WiiButton button in buttons)
			Press(0, button);
	}

	// Points a remote at a spot of the 800x600 menu space (the 640x480 screen at 0.8).
	static void Point(int channel, float x, float y)
	{
		// x is scaled to the 640-wide screen, centred and divided by 0.375, so 0..800 maps to
		// about -1.333..1.333; y maps 0..600 to -1..1. For example, (72, 282) gives x = (57.6/640
		// - 0.5)/0.375 ≈ -1.093 and y = (225.6 - 240)/240 = -0.06.
		WiiInput.SetPointer(channel, new Vector2((x * 0.8f / 640f - 0.5f) / 0.375f, (y * 0.8f - 240f) / 240f));
		EngineHost.Run(2);
	}

	static void Connect(int channel)
	{
		// A channel counts as connected here once it reports a remote type with no error; the
		// missing-remote dialog closes on this alone.
		WiiInput.SetDeviceType(channel, WiiDevType.REMOTE);
		WiiInput.SetError(channel, WiiErrorStatus.OK);
	}

	static UiInterface Screen(string name)
	{
		// GameObject.Find returns null for a name with no active object, so this throws for a
		// screen that is off.
		return (UiInterface)GameObject.Find(name).GetComponent(typeof(UiInterface));
	}

	// The screens that are on, by object name.
	static string On()
	{
		// Names are joined by spaces in the order FindObjectsOfType returns them, and the expected
		// strings depend on that order; with nothing on, the result is "".
		string on = "";
		foreach (UiInterface ui in (UiInterface[])Object.FindObjectsOfType(typeof(UiInterface)))
			if (ui.enabled && ui.name.StartsWith("PfUi") && ui.name != "PfUiPauseMenu")
				on += ui.name + " ";
		return on.Trim();
	}

	static ProfileData Profile(int races)
	{
		ProfileData profile = new ProfileData();
		// Each race adds a desert medal and a desert single-race count, so races sets how far the
		// profile has progressed for the unlock tests.
		for (int i = 0; i < races; i++)
		{
			profile.IncrementMedalCount(Themes.DESERT, true, false, false);
			profile.IncrementGameModeCount(Themes.DESERT, GameModes.SINGLERACE);
		}
		return profile;
	}

	// Two players at the multiplayer mode screen, the second remote connected: single race, two players.
	static void TwoPlayers()
	{
		SelectScene.Load(0, new ProfileData());
		// Remote 1 is connected before the presses, so the number-of-players screen does not stop
		// on the missing-remote dialog.
		Connect(1);
		Presses(WiiButton.A, WiiButton.A);
	}

	[Fact]
	public void AGameModeIsSetAndLeadsToTheCharactersOrToTheNumberOfPlayers()
	{
		TestHost.Reset();
		SelectScene.Load(1, new ProfileData());
		// The same presses pick different modes because the single-player and multiplayer mode
		// screens hold different lists.
		Presses(WiiButton.Right, WiiButton.Right, WiiButton.A);
		Assert.Equal(GameModes.TIMEATTACK, GameManager.pGameMode);
		Assert.Equal("PfUiCharacters", On());

		TestHost.Reset();
		SelectScene.Load(0, new ProfileData());
		Presses(WiiButton.Right, WiiButton.Right, WiiButton.A);
		Assert.Equal(GameModes.COLLECTION_RACE, GameManager.pGameMode);
		Assert.Equal("PfUiNumberOfPlayers", On());
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TheNumberOfPlayersAsksForAMissingRemoteThenGoesOn()
	{
		TestHost.Reset();
		SelectScene.Load(0, new ProfileData());
		// A picks single race, Right raises the count to three and A confirms, which asks first
		// for player 2's remote.
		Presses(WiiButton.A, WiiButton.Right, WiiButton.A);
		Assert.Contains("\"Player 2 Connect your \\n Wii Remote\"", TestHost.Draws());
		Assert.Equal("PfUiGenericDB PfUiNumberOfPlayers", On());
		Connect(1);
		Connect(2);
		// No press is needed here: once both remotes report in, the dialog closes by itself within
		// these frames.
		EngineHost.Run(30);
		Assert.False(UiGenericDB.pInstance.enabled);
		Press(0, WiiButton.A);
		Assert.Equal(3, PlayerManager.pNumPlayers);
		Assert.Equal(3u, WiiInputControl.pNbControllers);
		Assert.Equal("PfUiCharactersMP", On());
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void OnePlayerPointsAtACharacterAndPicksIt()
	{
		TestHost.Reset();
		SelectScene.Load(1, new ProfileData());
		Press(0, WiiButton.A);
		// The pointer alone moves focus; the name is drawn before any press, and the A that
		// follows picks it.
		Point(0, 72, 282);
		Assert.Contains("\"PIERRE\"", TestHost.Draws());
		Press(0, WiiButton.A);
		Assert.Equal(Characters.PIERRE, PlayerData.GetPlayerCharacter(0));
		Assert.Equal(Characters.PIERRE, GameManager.pCharacters);
		Assert.Equal("PfUiKarts", On());
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void EachPlayerChoosesACharacterOnTheirOwnRemoteAndAllReadyGoesOn()
	{
		TestHost.Reset();
		TwoPlayers();
		Assert.Contains("\"CJ\"", TestHost.Draws());
		Assert.Contains("\"DOG TOUGH\"", TestHost.Draws());
		// Each remote moves only its own cursor: remote 1 goes from DOG TOUGH to ELEANOR, and
		// remote 0 goes from CJ to KISHA.
		Press(1, WiiButton.Right);
		Press(0, WiiButton.Down);
		Press(0, WiiButton.A);
		// One player ready shows their ready art but keeps the screen until every player is ready.
		Assert.Contains("[AniReady1]", TestHost.Draws());
		Assert.Equal("PfUiCharactersMP", On());
		Press(1, WiiButton.A);
		Assert.Equal(Characters.KISHA, PlayerData.GetPlayerCharacter(0));
		Assert.Equal(Characters.ELEANOR, PlayerData.GetPlayerCharacter(1));
		Assert.Equal("PfUiKartsMP PfUiKartsMP1 PfUiKartsMP2", On());
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void OnePlayerPagesThroughTheKartsAndPicksOne()
	{
		TestHost.Reset();
		SelectScene.Load(1, new ProfileData());
		// Mode, character, then Plus and Right on the kart screen end on page 2 of 3 with SHORTY
		// in focus.
		Presses(WiiButton.A, WiiButton.A, WiiButton.Plus, WiiButton.Right);
		Assert.Contains("\"Page 2 / 3\"", TestHost.Draws());
		Assert.Contains("\"SHORTY\"", TestHost.Draws());
		// The bar is compared to three decimal places.
		Assert.Equal(0.47f, GameObject.Find("PfAccelerationBarFiller").transform.localScale.x, 3);
		Press(0, WiiButton.A);
		Assert.Equal(KartType.SHORTY, PlayerData.GetPlayerKart(0));
		Assert.Equal("PfUiDifficulty", On());
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void EachPlayerChoosesAKartOnTheirOwnRemoteAndAllReadyGoesOn()
	{
		TestHost.Reset();
		TwoPlayers();
		Press(0, WiiButton.A);
		Press(1, WiiButton.A);
		Press(0, WiiButton.Down);
		Press(1, WiiButton.Up);
		Assert.Contains("\"DUSTY\"", TestHost.Draws());
		// In multiplayer kart select, Two readies a kart; one ready player does not leave the
		// screen.
		Press(0, WiiButton.Two);
		Assert.Equal("PfUiKartsMP PfUiKartsMP1 PfUiKartsMP2", On());
		Press(1, WiiButton.Two);
		Assert.Equal(KartType.DUSTY, PlayerData.GetPlayerKart(0));
		Assert.Equal(KartType.WOOD_CUTTER, PlayerData.GetPlayerKart(1));
		Assert.Equal("PfUiDifficulty", On());
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void ADifficultyIsSetAndLeadsToTheWorldMap()
	{
		TestHost.Reset();
		SelectScene.Load(1, new ProfileData());
		// Mode, character and kart, then Right moves the difficulty one step to MEDIUM.
		Presses(WiiButton.A, WiiButton.A, WiiButton.A, WiiButton.Right, WiiButton.A);
		Assert.Equal(Difficulty.MEDIUM, GameManager.pDifficulty);
		Assert.Equal("PfUiWorldMap", On());
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void OnePlayerRunsFromTheGameModeToATrackAndTheRace()
	{
		TestHost.Reset();
		ProfileData profile = new ProfileData();
		// The silver best stored here is what the track screen shows as BkgBestSilver.
		profile.UpdateBestPosition(Themes.PREHISTORIC, GameModes.SURVIVAL, 1, Medal.SILVER);
		SelectScene.Load(1, profile);
		// Right A gives SURVIVAL, Right A gives DOG_TOUGH, A takes the kart in focus, and Right
		// Right A gives HARD.
		Presses(WiiButton.Right, WiiButton.A, WiiButton.Right, WiiButton.A, WiiButton.A, WiiButton.Right, WiiButton.Right, WiiButton.A);
		// On the world map Right Right A opens PREHISTORIC, and Right moves to track 2, whose best
		// is then drawn.
		Presses(WiiButton.Right, WiiButton.Right, WiiButton.A, WiiButton.Right);
		Assert.Contains("[BkgBestSilver]", TestHost.Draws());
		Press(0, WiiButton.A);
		Assert.Equal("Racing", Application.loadedLevelName);
		Assert.Equal(GameModes.SURVIVAL, GameManager.pGameMode);
		Assert.Equal(Characters.DOG_TOUGH, PlayerData.GetPlayerCharacter(0));
		Assert.Equal(KartType.WOOD_CUTTER, PlayerData.GetPlayerKart(0));
		Assert.Equal(Difficulty.HARD, GameManager.pDifficulty);
		Assert.Equal(Themes.PREHISTORIC, GameManager.pSelectedTheme);
		Assert.Equal(2, GameManager.pTrackId);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void AGrandPrixCupStoresItsCoursesAndStartsTheFirst()
	{
		TestHost.Reset();
		SelectScene.Load(1, new ProfileData());
		// Left picks Grand Prix; after character, kart and difficulty the cup screen takes the
		// world map's place.
		Presses(WiiButton.Left, WiiButton.A, WiiButton.A, WiiButton.A, WiiButton.A);
		Assert.Equal("PfUiGrandPrix", On());
		Presses(WiiButton.Right, WiiButton.A);
		Assert.Equal("Racing", Application.loadedLevelName);
		Assert.Equal(GameModes.GRAND_PRIX, GameManager.pGameMode);
		// The cup's courses are stored in UiGrandPrix: the fourth slot (index 3) holds SCUBA track
		// 2, while the race starts on the first course, SNOWYPEAK track 2.
		Assert.Equal((int)GrandPrixCup.Silver, UiGrandPrix.mSelectedCupTypeIdx.pValue);
		Assert.Equal((int)Themes.SCUBA, UiGrandPrix.mGrandPrixTheme[3].pValue);
		Assert.Equal(2, UiGrandPrix.mGrandPrixTrackId[3].pValue);
		Assert.Equal(Themes.SNOWYPEAK, GameManager.pSelectedTheme);
		Assert.Equal(2, GameManager.pTrackId);
		Assert.Empty(EngineHost.Exceptions);
	}

	// Presses along a path: "A", "Left", ... on remote 0, "1A", "1Two" on remote 1.
	static void Path(string path)
	{
		// Repeated spaces give no empty steps, and an empty path presses nothing.
		foreach (string step in path.Split(new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries))
		{
			// Only one leading digit is read as a channel; for example, "1Two" presses Two on
			// remote 1. Enum.Parse throws on a name that is not a WiiButton.
			int channel = char.IsDigit(step[0]) ? step[0] - '0' : 0;
			Press(channel, (WiiButton)System.Enum.Parse(typeof(WiiButton), char.IsDigit(step[0]) ? step.Substring(1) : step));
		}
	}

	[Theory]
	[InlineData(1, "", "B", "PfUiMainMenu")]
	[InlineData(1, "A", "B", "PfUiGameMode")]
	[InlineData(1, "A A", "B", "PfUiCharacters")]
	[InlineData(1, "A A A", "B", "PfUiKarts")]
	[InlineData(1, "A A A A", "B", "PfUiDifficulty")]
	[InlineData(1, "A A A A A", "B", "PfUiWorldMap")]
	[InlineData(1, "Left A A A A", "B", "PfUiDifficulty")]
	[InlineData(2, "A", "B", "PfUiGameModeMP")]
	[InlineData(2, "A A", "B", "PfUiNumberOfPlayers")]
	[InlineData(2, "A A A 1A", "One", "PfUiCharactersMP")]
	[InlineData(2, "A A A 1A Two 1Two", "B", "PfUiKartsMP PfUiKartsMP1 PfUiKartsMP2")]
	public void BackStepsBackAScreen(int players, string path, string back, string screen)
	{
		TestHost.Reset();
		// Remote 1 is connected in every case so multiplayer paths never stop on the dialog. From
		// the cup screen the back step returns to difficulty, and in multiplayer karts One on
		// remote 0 returns to characters.
		SelectScene.Load(players == 1 ? 1 : 0, new ProfileData());
		Connect(1);
		Path(path);
		Path(back);
		Assert.Equal(screen, On());
		Assert.Empty(EngineHost.Exceptions);
	}

	// Back on the mode screen: the characters' screen, started on the first visit, takes presses only from the frame
	// after the mode's A turns it on again.
	[Fact]
	public void AModeChosenOnASecondVisitOpensTheCharactersWithNoneChosen()
	{
		TestHost.Reset();
		SelectScene.Load(1, new ProfileData());
		Path("A B Right A");
		Assert.Equal(GameModes.SURVIVAL, GameManager.pGameMode);
		Assert.Equal("PfUiCharacters", On());
		Assert.Empty(EngineHost.Exceptions);
	}

	// The five locked characters' and karts' buttons: their art, "!" when they take no click.
	static string Locks(string screen, string[] names)
	{
		string locks = "";
		foreach (string name in names)
		{
			UiItem item = Screen(screen).FindItem(name);
			// A button that takes no click is marked with "!" after its art's name.
			locks += item.GetTexture().name + (item.IsInteractive() ? " " : "! ");
		}
		return locks.Trim();
	}

	[Theory]
	[InlineData(0, "LockedCharacter! LockedCharacter! LockedCharacter! LockedCharacter! LockedCharacter!", "LockedKart! LockedKart! LockedKart! LockedKart! LockedKart!")]
	[InlineData(3, "Character0 Character1 LockedCharacter! LockedCharacter! LockedCharacter!", "Kart0 LockedKart! LockedKart! LockedKart! LockedKart!")]
	[InlineData(10, "Character0 Character1 Character2 Character3 Character4", "Kart0 Kart1 Kart2 Kart3 Kart4")]
	public void LockedCharactersAndKartsShowLockedUntilTheProfileUnlocksThem(int races, string characters, string karts)
	{
		TestHost.Reset();
		SelectScene.Load(1, Profile(races));
		UnlockInfo unlocks = UnlockInfo.pInstance;
		// The tables are rebuilt with six entries: a default entry is inserted at index 2 for
		// characters and at index 1 for karts, moving the later ones one place on. The expected
		// strings are for these tables.
		unlocks._Characters = new UnlockInfo.CharacterUnlock[] { unlocks._Characters[0], unlocks._Characters[1], new UnlockInfo.CharacterUnlock(), unlocks._Characters[2], unlocks._Characters[3], unlocks._Characters[4] };
		unlocks._Karts = new UnlockInfo.KartUnlock[] { unlocks._Karts[0], new UnlockInfo.KartUnlock(), unlocks._Karts[1], unlocks._Karts[2], unlocks._Karts[3], unlocks._Karts[4] };
		Press(0, WiiButton.A);
		Assert.Equal(characters, Locks("PfUiCharacters", SelectScene.LockedCharacters));
		// The first A picked the mode and opened characters; this A takes the character in focus
		// and opens karts.
		Press(0, WiiButton.A);
		Assert.Equal(karts, Locks("PfUiKarts", SelectScene.LockedKarts));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Theory]
	[InlineData(0, "PfUiKartsMP PfUiKartsMP1 PfUiKartsMP2")]
	[InlineData(10, "PfUiDifficulty")]
	public void ALockedKartCannotBeReadiedInMultiplayer(int races, string screen)
	{
		TestHost.Reset();
		SelectScene.Load(0, Profile(races));
		Connect(1);
		// Mode, player count, both characters, then remote 1 moves up to TM1000.
		Path("A A A 1A 1Up");
		Assert.Contains("\"TM1000\"", TestHost.Draws());
		// The locked badge shows only for the profile with no races.
		Assert.Equal(races == 0, Screen("PfUiKartsMP").FindItem("BkgLocked2").IsVisible());
		Path("Two 1Two");
		// With the kart locked, both readies leave the screen as it was; unlocked, they go on to
		// difficulty.
		Assert.Equal(screen, On());
	}

	[Fact]
	public void TheTracksOkayStartsTheTrackInFocus()
	{
		TestHost.Reset();
		SelectScene.Load(1, new ProfileData());
		Press(0, WiiButton.A);
		// The pointer set here stays in place through every later screen, yet the race must start
		// on track 2, the one Right moved focus to.
		Point(0, 600, 442);
		Path("A A A A Right");
		Press(0, WiiButton.A);
		Assert.Equal("Racing", Application.loadedLevelName);
		Assert.Equal(2, GameManager.pTrackId);
	}

	[Fact]
	public void AllKartsReadyLeaveOnceSoTheNextScreenStaysLeft()
	{
		TestHost.Reset();
		TwoPlayers();
		Path("A 1A Two");
		TestHost.Press(1, WiiButton.Two);
		// Only 26 frames pass after the last ready, fewer than Press's 30, before the check that
		// difficulty alone is on. The next A must then reach the world map.
		EngineHost.Run(26);
		Assert.Equal("PfUiDifficulty", On());
		Press(0, WiiButton.A);
		Assert.Equal("PfUiWorldMap", On());
	}

	[Fact]
	public void PlayersSteppingBackChooseAgainAndGoOnAgain()
	{
		TestHost.Reset();
		TwoPlayers();
		// Both pick characters, One on remote 0 steps back to characters, and both pick again.
		Path("A 1A One A 1A");
		Assert.Equal("PfUiKartsMP PfUiKartsMP1 PfUiKartsMP2", On());
		// Both ready, B steps back from difficulty to karts, and both must ready again to return.
		Path("Two 1Two B Two 1Two");
		Assert.Equal("PfUiDifficulty", On());
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void PlayerOneClosesTheMissingRemoteDialogAndIsAskedAgain()
	{
		TestHost.Reset();
		SelectScene.Load(0, new ProfileData());
		// No second remote is connected: mode, two players (dialog up), then this A closes the
		// dialog.
		Path("A A A");
		Assert.False(UiGenericDB.pInstance.enabled);
		// A again on the number-of-players screen raises the dialog again.
		Press(0, WiiButton.A);
		Assert.True(UiGenericDB.pInstance.enabled);
		Assert.Equal("PfUiGenericDB PfUiNumberOfPlayers", On());
	}

	[Fact]
	public void EachPlayerPointsAtTheirOwnCharacter()
	{
		TestHost.Reset();
		TwoPlayers();
		// Remote 1 points at KISHA and picks it, while player 1 keeps CJ, the character in focus
		// from the start.
		Point(1, 72, 212);
		Press(1, WiiButton.A);
		Assert.Equal(Characters.CJ, PlayerData.GetPlayerCharacter(0));
		Assert.Equal(Characters.KISHA, PlayerData.GetPlayerCharacter(1));
		Assert.Contains("[AniReady2]", TestHost.Draws());
		Assert.Empty(EngineHost.Exceptions);
	}
}
