using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The race HUD, the pause menu and the screens after the race, each run in a race on the tests' track; then
// the scoring rules.
public class HudTests
{
	// Where the mini map draws a kart's blip (8 pixels square, centred on it): the map is 100 pixels for 100 metres,
	// centred on the track's centre (30, 30), north up; on the right of the screen, at mid height for two players.
	static string Blip(PhysCar kart, string texture)
	{
		Vector3 at = kart.pKartTransform.position;
		return string.Format(System.Globalization.CultureInfo.InvariantCulture, "DrawTexture ({0:0.##}, {1:0.##}, 8, 8) [{2}]", 560 + at.x - 30 - 4, 240 + 30 - at.z - 4, texture);
	}

	// The race HUD: two players on a split screen, each with their lap, time and place on their half, the mini map with every
	// kart's blip; the powerup box's roulette then the powerup's icon; the finished message on the first player's half
	// while the second still races.
	[Fact]
	public void EachPlayerSeesTheirRaceOnTheirHalfAndTheMiniMapShowsEveryKart()
	{
		TestHost.Reset();
		PhysCar[] karts = HudScene.Load(GameModes.SINGLERACE, Difficulty.EASY, Characters.CJ, Characters.NINJA);
		RaceScene.StartRace();
		GameObject box = GameObject.Find("PowerupBox");
		RaceScene.Drive(karts[0], 300, () => !box.renderer.enabled);
		EngineHost.Frame();
		string draws = TestHost.Draws();
		Assert.Contains("Box (0, 0, 6.4, 6.4) [Powerup1]", draws);
		for (int i = 0; i < 2; i++)
		{
			Assert.Contains("Label (0, " + 240 * i + ", 160, 16) \"LAP 1/1\"", draws);
			Assert.Contains("Label (0, " + 240 * i + ", 160, 16) \"" + GameUtilities.TimeFormat(karts[i].pRaceTime) + "\"", draws);
			Assert.Contains("Box (0, " + 240 * i + ", 6.4, 6.4) [Position" + karts[i].pPosition + "]", draws);
			Assert.Contains(Blip(karts[i], "Player" + (i + 1)), draws);
		}
		foreach (PhysCar ai in karts.Skip(2))
			Assert.Contains(Blip(ai, ai.pCharacter.ToString()), draws);
		// Two seconds on, the roulette (the first child of Powerups) gives way to the shield's icon (the icons follow in
		// the powerups' order).
		RaceScene.Drive(karts[0], 150);
		Assert.Equal(PowerupType.SHIELD, karts[0].pPowerupManager.pCurrentPowerupType);
		Assert.Contains("Box (0, 0, 6.4, 6.4) [Powerup" + ((int)PowerupType.SHIELD + 2) + "]", TestHost.Draws());
		Assert.DoesNotContain("Box (0, 0, 6.4, 6.4) [Powerup1]", TestHost.Draws());
		RaceScene.Drive(karts[0], 1500, () => karts[0].pGameCompleted);
		EngineHost.Frame();
		draws = TestHost.Draws();
		Assert.Contains("Box (0, 0, 6.4, 6.4) [BkgFinished]", draws);
		Assert.DoesNotContain("Label (0, 0, 160, 16) \"LAP 1/1\"", draws);
		Assert.Contains("Label (0, 240, 160, 16) \"LAP 1/1\"", draws);
		Assert.DoesNotContain("[Player1]", draws);
		Assert.True(WiiManager.pIsRacing);
		Assert.Empty(EngineHost.Exceptions);
	}

	// The pause menu: Plus pauses the race and shows the pause menu; Resume goes on; Retry puts the karts back on the grid and
	// counts down again; Help shows the help over the pause menu and Back returns to it; Quit leaves for the menus.
	[Fact]
	public void PlusPausesTheRaceAndThePauseMenuResumesRetriesHelpsAndQuits()
	{
		TestHost.Reset();
		PhysCar kart = HudScene.Load(GameModes.SINGLERACE, Difficulty.EASY, Characters.CJ)[0];
		RaceScene.StartRace();
		Vector3 grid = kart.transform.position;
		RaceScene.Drive(kart, 120);
		UiPauseMenu pause = UiPauseMenu.pInstance;
		TestHost.Press(0, WiiButton.Plus);
		Assert.True(UiPauseMenu.pIsGamePausedByPlayer);
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("[BtnResume]", TestHost.Draws());
		Vector3 at = kart.transform.position;
		EngineHost.Run(30);
		Assert.Equal(at, kart.transform.position);
		HudScene.Click(pause, "BtnResume");
		Assert.False(UiPauseMenu.pIsGamePaused);
		Assert.Equal(1f, Time.timeScale);
		Assert.DoesNotContain("[BtnResume]", TestHost.Draws());
		RaceScene.Drive(kart, 30);
		Assert.NotEqual(at, kart.transform.position);

		TestHost.Press(0, WiiButton.Plus);
		EngineHost.Run(15);
		HudScene.Click(pause, "BtnRetry");
		Assert.Equal(grid, kart.transform.position);
		Assert.False(WiiManager.pIsRacing);
		for (int i = 0; i < 600 && !WiiManager.pIsRacing; i++)
			EngineHost.Frame();
		RaceScene.Drive(kart, 60);
		Assert.True(kart.transform.position.z > grid.z + 2f);

		TestHost.Press(0, WiiButton.Plus);
		EngineHost.Run(15);
		HudScene.Click(pause, "BtnHelp");
		UiInterface help = (UiInterface)GameObject.Find("PfUiHelp").GetComponent(typeof(UiInterface));
		Assert.True(help.enabled && help._Visible);
		Assert.Contains("[BkgHelp0]", TestHost.Draws());
		TestHost.Press(0, WiiButton.B);
		Assert.False(help.enabled);
		Assert.True(pause._Visible);
		EngineHost.Run(30);
		HudScene.Click(pause, "BtnQuit");
		Assert.Equal("GameMenu", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(WiiManager.pIsInGame);
		Assert.False(pause._Visible);
		Assert.Empty(EngineHost.Exceptions);
	}

	// A press of the remote's button, then half a second for the next screen.
	static string Next(WiiButton button)
	{
		TestHost.Press(0, button);
		EngineHost.Run(30);
		return TestHost.Draws();
	}

	// After the race: the player wins a single race; the scores show the gold medal and save it to the profile's file; the news
	// of the gold star and of the kart it unlocked; the results table by race time; then the end-game menu's Retry puts
	// every kart back on the grid and the race runs again.
	[Fact]
	public void AWinShowsAndSavesTheMedalTheNewsAndTheTableAndRetryRacesAgain()
	{
		TestHost.Reset();
		PhysCar[] karts = HudScene.Load(GameModes.SINGLERACE, Difficulty.EASY, Characters.CJ);
		RaceScene.StartRace();
		RaceScene.Drive(karts[0], 1500, () => karts[0].pGameCompleted);
		EngineHost.Run(60);
		Assert.Contains("[Gold]", TestHost.Draws());
		Assert.Contains("\"You won a Gold medal.\"", TestHost.Draws());
		ProfileData saved = UtSerialization.DeserializeBinary<ProfileData>(File.ReadAllBytes(Path.Combine(NVDirectory.home, "S1data.bin")));
		Assert.Equal(1, saved.TotalMedals(Medal.GOLD));
		Assert.Equal(Medal.GOLD, saved.GetMedalOnBestPosition(RaceScene.Theme, GameModes.SINGLERACE, RaceScene.TrackId - 1));
		Assert.Equal(1, saved.PlayerRaceCount(Characters.CJ));

		string draws = Next(WiiButton.One);
		Assert.Contains("\"You have won the Gold star for winning 1 Gold medals.\"", draws);
		Assert.Contains("[Trophy" + (int)UiCareerAchievements.Achievements.GOLD_STAR + "]", draws);
		draws = Next(WiiButton.A);
		Assert.Contains("\"You have unlocked P9000\"", draws);
		Assert.Contains("[Kart0]", draws);
		draws = Next(WiiButton.A);
		Assert.Contains("\"Single Race Results :\"", draws);
		PhysCar[] byTime = karts.OrderBy(k => k.pRaceTime).ToArray();
		Assert.Equal(karts[0], byTime[0]);
		// The rows lie 54 apart below the header, drawn at the screen's scale of 0.8.
		for (int i = 0; i < 6; i++)
			Assert.Contains(string.Format(System.Globalization.CultureInfo.InvariantCulture, "Label (0, {0:0.##}, 160, 16) \"{1}\"", 0.8f * (54 * i + 44), byTime[i].name), draws);
		draws = Next(WiiButton.One);
		Assert.Contains("[BtnRetry]", draws);
		Assert.Contains("[BtnQuit]", draws);
		Assert.DoesNotContain("[BtnNext]", draws);

		HudScene.Click(GameManager.pUiGameInstanceObject.GetComponent<UiEndGame>(), "BtnRetry");
		Assert.Equal(LevelManager.pInstance._SpawnPointsTransform.FindChild("1").position, karts[0].transform.position);
		for (int i = 0; i < 600 && !WiiManager.pIsRacing; i++)
			EngineHost.Frame();
		Assert.True(karts.All(k => !k.pGameCompleted && k.transform.position.z <= 14f));
		float[] grid = karts.Select(k => k.transform.position.z).ToArray();
		RaceScene.Drive(karts[0], 60);
		for (int i = 0; i < karts.Length; i++)
			Assert.True(karts[i].transform.position.z > grid[i] + 1f);
		Assert.Contains("Label (0, 0, 160, 16) \"LAP 1/1\"", TestHost.Draws());
		Assert.Empty(EngineHost.Exceptions);
	}

	// Time attack: after the medal and the news, the results table gives the player's row the race time.
	[Fact]
	public void TheTimeAttackResultsShowTheRaceTime()
	{
		TestHost.Reset();
		PhysCar kart = HudScene.Load(GameModes.TIMEATTACK, Difficulty.EASY, Characters.CJ)[0];
		RaceScene.StartRace();
		RaceScene.Drive(kart, 1500, () => kart.pGameCompleted);
		EngineHost.Run(60);
		Next(WiiButton.One);
		Next(WiiButton.A);
		string draws = Next(WiiButton.A);
		Assert.Contains("\"Single Race Results :\"", draws);
		Assert.Contains("Label (0, 35.2, 160, 16) \"" + GameUtilities.TimeFormat(kart.pRaceTime) + "\"", draws);
		Assert.Empty(EngineHost.Exceptions);
	}

	// Grand Prix: after the third course's results and standings, the end-game menu's Next starts the last course; the
	// player wins it but stays second on points, and the medal shown and saved is the place in the cup's standings.
	[Fact]
	public void TheGrandPrixMedalIsThePlaceOnPointsShownAndSavedAlike()
	{
		TestHost.Reset();
		HudScene.Setup(GameModes.GRAND_PRIX, Difficulty.EASY, Characters.CJ);
		HudScene.Cup.After(2, 14, 30, 5, 5, 5, 5);
		Application.LoadLevel("Racing");
		EngineHost.Frame();
		for (int course = 3; course <= 4; course++)
		{
			PhysCar[] karts = LevelManager.pAllPhysCars.ToArray();
			RaceScene.StartRace();
			RaceScene.Drive(karts[0], 1500, () => karts[0].pGameCompleted);
			EngineHost.Run(60);
			Assert.Equal(1, karts[0].pPosition);
			Assert.Contains(course == 3 ? "\"Grand Prix Results - 3 of 4\"" : "\"Grand Prix Final Results :\"", TestHost.Draws());
			Assert.Contains("Label (0, 78.4, 160, 16) \"" + (10 * course - 6) + "\"", Next(WiiButton.One));
			if (course == 3)
			{
				Assert.Contains("[BtnNext]", Next(WiiButton.One));
				HudScene.Click(GameManager.pUiGameInstanceObject.GetComponent<UiEndGame>(), "BtnNext");
				EngineHost.Frame();
			}
		}
		Assert.Contains("\"You won a Silver medal.\"", Next(WiiButton.One));
		ProfileData saved = UtSerialization.DeserializeBinary<ProfileData>(File.ReadAllBytes(Path.Combine(NVDirectory.home, "S1data.bin")));
		Assert.Equal(1, saved.TotalMedals(Medal.SILVER));
		Assert.Equal(Medal.SILVER, saved.GetMedalOnBestPosition(RaceScene.Theme, GameModes.GRAND_PRIX, (int)GrandPrixCup.Bronze));
		Assert.Contains("\"You have unlocked P9000\"", Next(WiiButton.One));
		string draws = Next(WiiButton.A);
		Assert.Contains("[BtnRetryGP]", draws);
		Assert.DoesNotContain("[BtnNext]", draws);
		Assert.Empty(EngineHost.Exceptions);
	}

	// On a classic controller, letting go of A (the accelerator) goes on racing; Plus pauses.
	[Fact]
	public void OnAClassicControllerPlusPausesAndLettingGoOfTheAcceleratorDoesNot()
	{
		TestHost.Reset();
		WiiInput.SetDeviceType(0, WiiDevType.CLASSIC);
		HudScene.Load(GameModes.SINGLERACE, Difficulty.EASY, Characters.CJ);
		RaceScene.StartRace();
		foreach (WiiButton button in new WiiButton[] { WiiButton.ClassicA, WiiButton.PlusClassic })
		{
			Assert.False(UiPauseMenu.pIsGamePaused);
			WiiInput.SetClassicButtons(0, (uint)button);
			EngineHost.Run(30);
			WiiInput.SetClassicButtons(0, 0);
			EngineHost.Frame();
		}
		Assert.True(UiPauseMenu.pIsGamePausedByPlayer);
		Assert.Contains("[BtnResume]", TestHost.Draws());
		Assert.Empty(EngineHost.Exceptions);
	}
}
