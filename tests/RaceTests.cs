using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests
{
	static Vector3 Place(Transform group, int i)
	{
		return group.FindChild((i + 1).ToString()).position;
	}

	// Race set-up: two players' karts and drivers, the AI karts on the grid behind them, split-screen cameras; the pan, the
	// objectives and the countdown before the karts are let go.
	[Fact]
	public void TheGameManagerSetsTheRaceUpAndTheIntroStartsIt()
	{
		TestHost.Reset();
		PhysCar[] karts = RaceScene.Load(GameModes.SINGLERACE, Difficulty.EASY, Characters.CJ, Characters.NINJA);
		Assert.Equal(6, karts.Length);
		for (int i = 0; i < 6; i++)
		{
			Assert.Equal(i < 2 ? Vehicle.Type.USER : Vehicle.Type.AI, karts[i].pType);
			Assert.Equal(Place(LevelManager.pInstance._SpawnPointsTransform, i), karts[i].transform.position);
			Assert.NotNull(karts[i].pDriver);
			Assert.True(karts[i].rigidbody.isKinematic);
		}
		Assert.Equal(new Rect(0, 0.5f, 1, 0.5f), karts[0].pCamera.camera.rect);
		Assert.Equal(new Rect(0, 0, 1, 0.5f), karts[1].pCamera.camera.rect);
		EngineHost.Run(30);
		Assert.Contains("[PressAToSkip]", TestHost.Draws());
		RaceScene.ShowObjectives();
		Assert.Contains(", 480) [Blind]", RaceScene.IntroDraws);
		Assert.Contains("\"Finish in 1st, 2nd or 3rd place!\"", TestHost.Draws());
		RaceScene.RunCountdown();
		Assert.True(karts.All(k => k.enabled && !k.rigidbody.isKinematic));
		Assert.Empty(EngineHost.Exceptions);
	}

	// Driving: each controller's brake (reverse), accelerate, steer and look-back controls, as CarController reads them;
	// a classic player skips the intro and dismisses the objectives with the classic A.
	[Theory]
	[InlineData(WiiDevType.REMOTE, WiiButton.Two, WiiButton.One, WiiButton.Left)]
	[InlineData(WiiDevType.NUNCHUK, WiiButton.A, WiiButton.B, WiiButton.Down)]
	[InlineData(WiiDevType.CLASSIC, WiiButton.ClassicA, WiiButton.ClassicB, WiiButton.ClassicDown)]
	public void ThePlayersControllerDrivesTheKart(WiiDevType device, WiiButton accelerate, WiiButton brake, WiiButton lookBack)
	{
		TestHost.Reset();
		WiiInput.SetDeviceType(0, device);
		PhysCar kart = RaceScene.Load(GameModes.SINGLERACE, Difficulty.EASY, Characters.CJ)[0];
		RaceScene.StartRace();
		Transform kartTransform = kart.transform;
		Vector3 start = kartTransform.position;
		Hold(device, brake, 0f, 30);
		Assert.True(kartTransform.position.z < start.z - 1f);
		Hold(device, accelerate | lookBack, 1f, 90);
		Assert.True(Vector3.Dot(kart.rigidbody.velocity, kartTransform.forward) > 5f);
		Assert.True(kartTransform.forward.x > 0.2f);
		Assert.True(Vector3.Dot(kart.pCamera.transform.position - kartTransform.position, kartTransform.forward) > 0f);
		Assert.Empty(EngineHost.Exceptions);
	}

	static void Hold(WiiDevType device, WiiButton buttons, float steer, int frames)
	{
		if (device == WiiDevType.CLASSIC)
			WiiInput.SetClassicButtons(0, (uint)buttons);
		else
			WiiInput.SetButtons(0, (uint)buttons);
		if (device == WiiDevType.REMOTE)
			WiiInput.SetOrientation(0, new Vector2(0, steer));
		else
			WiiInput.SetSticks(0, new Vector2(steer, 0), Vector2.zero);
		EngineHost.Run(frames);
	}

	// The AI karts: their classes follow the difficulty (hard: three good, one bad, one ugly), they drive the race path
	// round, and the level ranks every kart by the way covered.
	[Fact]
	public void AiKartsOfTheDifficultysClassesDriveThePathAndAreRanked()
	{
		TestHost.Reset();
		RaceScene.Setup(GameModes.SINGLERACE, Difficulty.HARD, Characters.CJ);
		RaceScene.Laps = 2;
		Application.LoadLevel("Racing");
		EngineHost.Frame();
		PhysCar[] karts = LevelManager.pAllPhysCars.ToArray();
		float[] tops = karts.Skip(1).Select(k => k._TopSpeed).ToArray();
		Assert.Equal(3, tops.Count(t => t >= 26f && t <= 28f));
		Assert.Equal(1, tops.Count(t => t >= 22f && t <= 24f));
		Assert.Equal(1, tops.Count(t => t >= 18f && t <= 20f));
		RaceScene.StartRace();
		EngineHost.Run(1800);
		Assert.True(karts.Skip(1).All(k => k.pLapsCompleted == 2 && !k.pGameCompleted));
		PhysCar[] ranked = karts.OrderBy(k => k.pPosition).ToArray();
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, ranked.Select(k => k.pPosition));
		Assert.Equal(ranked, karts.OrderByDescending(k => k.pDistanceCovered));
		Assert.Equal(karts[0], ranked[5]);
		Assert.Empty(EngineHost.Exceptions);
	}

	// The live ranking measures each kart's way from the start line: while the karts have not yet left their rows, the
	// places follow the grid (the idle player on the pole, the AI karts starting off).
	[Fact]
	public void BeforeAnyoneMovesThePlacesFollowTheGrid()
	{
		TestHost.Reset();
		PhysCar[] karts = RaceScene.Load(GameModes.SINGLERACE, Difficulty.EASY, Characters.CJ);
		RaceScene.StartRace();
		for (int frame = 0; frame < 30; frame++)
		{
			EngineHost.Frame();
			for (int i = 0; i < 6; i++)
				Assert.Equal(i / 2, (karts[i].pPosition - 1) / 2);
		}
	}

	// A kart from the back row that passes the idle player on the pole is behind the player until it passes, then ahead.
	[Fact]
	public void AKartThatPassesAnotherMovesAheadOfIt()
	{
		TestHost.Reset();
		PhysCar[] karts = RaceScene.Load(GameModes.SINGLERACE, Difficulty.EASY, Characters.CJ);
		RaceScene.StartRace();
		Transform player = karts[0].transform, back = karts[5].transform;
		for (int i = 0; i < 600 && back.position.z < player.position.z + 1f; i++)
		{
			EngineHost.Frame();
			if (back.position.z < player.position.z - 1f)
				Assert.True(karts[5].pPosition > karts[0].pPosition);
		}
		EngineHost.Frame();
		Assert.True(karts[5].pPosition < karts[0].pPosition);
	}

	// Single race: karts that finish are ranked and parked at the stop positions in finishing order; the race ends when
	// the player finishes, here last, with no medal.
	[Fact]
	public void SingleRaceEndsWhenThePlayerFinishesAndFinishersAreParkedInOrder()
	{
		TestHost.Reset();
		PhysCar[] karts = RaceScene.Load(GameModes.SINGLERACE, Difficulty.EASY, Characters.CJ);
		RaceScene.StartRace();
		for (int i = 0; i < 2000 && !karts.Any(k => k.pGameCompleted); i++)
			EngineHost.Frame();
		RaceScene.Drive(karts[0], 1500, () => karts[0].pGameCompleted);
		EngineHost.Run(180);
		PhysCar[] byOrder = karts.OrderBy(k => k.pGameCompletionOrder).ToArray();
		Assert.Equal(karts[0], byOrder[5]);
		for (int i = 0; i < 6; i++)
		{
			Assert.Equal(i + 1, byOrder[i].pGameCompletionOrder);
			Assert.Equal(i + 1, byOrder[i].pPosition);
			Assert.True(Vector3.Distance(byOrder[i].transform.position, Place(LevelManager.pInstance._StopPositions, i)) < 2f);
			Assert.False(byOrder[i].enabled);
		}
		Assert.Contains("\"You did not win any medal.\"", TestHost.Draws());
		Assert.Empty(EngineHost.Exceptions);
	}

	// Survival: once all but one of the karts still in have done a lap, the last of them is out, and the player is told;
	// the message stays 1.5 seconds, then fades out over 2.
	[Fact]
	public void SurvivalDropsTheLastKartOfTheLap()
	{
		TestHost.Reset();
		PhysCar[] karts = RaceScene.Load(GameModes.SURVIVAL, Difficulty.EASY, Characters.CJ);
		RaceScene.StartRace();
		RaceScene.Drive(karts[0], 1500, () => karts[0].pLapsCompleted == 2);
		for (int i = 0; i < 1500 && !karts.Any(k => k.pIsEliminated); i++)
			EngineHost.Frame();
		PhysCar dropped = karts.Single(k => k.pIsEliminated);
		Assert.Equal(karts.Min(k => k.pDistanceCovered), dropped.pDistanceCovered);
		Assert.False(dropped.gameObject.active);
		Assert.DoesNotContain(dropped, LevelManager.pActiveCars);
		Assert.Equal(5, LevelManager.pNumPlayers);
		Assert.Equal("Eliminated : " + dropped.name, karts[0].pUiGameInstance.pTxtEliminationMessage.GetText());
		Assert.True(WiiManager.pIsRacing);
		EngineHost.Run(215);
		Assert.True(karts[0].pUiGameInstance.pTxtEliminationMessage.GetBlendColor().a <= 0f);
		Assert.Empty(EngineHost.Exceptions);
	}

	// Collection: the player drives through the three collectibles on the first straight; when the clock runs out every
	// kart is done and the player's count is shown.
	[Fact]
	public void CollectionRaceCountsCollectiblesUntilTheClockRunsOut()
	{
		TestHost.Reset();
		PhysCar[] karts = RaceScene.Load(GameModes.COLLECTION_RACE, Difficulty.EASY, Characters.CJ);
		RaceScene.StartRace();
		RaceScene.Drive(karts[0], 60 * RaceScene.TimeDuration - 10);
		Assert.False(karts[0].pGameCompleted);
		RaceScene.Drive(karts[0], 20);
		Assert.Equal(0f, LevelManager.pTimeRemaining);
		Assert.True(karts.All(k => k.pGameCompleted));
		Assert.Equal(3, karts[0].pCoinsCollected);
		Assert.Contains("\"You have collected 3 " + GameManager.GetCurrentCollectibleItemName(3) + ".\"", TestHost.Draws());
		Assert.Empty(EngineHost.Exceptions);
	}

	// Time attack: no AI karts; each checkpoint passed in order adds its grace time; passing them all wins gold.
	[Fact]
	public void TimeAttackCheckpointsAddTimeAndAllOfThemWin()
	{
		TestHost.Reset();
		PhysCar[] karts = RaceScene.Load(GameModes.TIMEATTACK, Difficulty.EASY, Characters.CJ);
		Assert.Single(karts);
		RaceScene.StartRace();
		PhysCar kart = karts[0];
		RaceScene.Drive(kart, 600, () => kart.pNumCheckPointsReached == 1);
		float left = kart.pTimeRemaining;
		RaceScene.Drive(kart, 1);
		Assert.Equal(left - 1f / 60, kart.pTimeRemaining, 3);
		Assert.Equal(RaceScene.InitialGraceTime + RaceScene.CheckPointGrace - kart.pRaceTime, left, 1);
		RaceScene.Drive(kart, 1500, () => kart.pGameCompleted);
		EngineHost.Run(2);
		Assert.Equal(3, kart.pNumCheckPointsReached);
		Assert.True(kart.pTimeRemaining > 0f);
		Assert.Contains("\"You passed through 3 checkpoints.\"", TestHost.Draws());
		Assert.Contains("[Gold]", TestHost.Draws());
		Assert.Empty(EngineHost.Exceptions);
	}

	// Grand Prix: each course gives points by place (the results table's order, by race time); the next course keeps the
	// AI drivers in their slots and adds to the points.
	[Fact]
	public void GrandPrixAddsPointsOverTheCupsCourses()
	{
		TestHost.Reset();
		PhysCar[] karts = RaceScene.Load(GameModes.GRAND_PRIX, Difficulty.EASY, Characters.CJ);
		RaceScene.StartRace();
		RaceScene.Drive(karts[0], 1500, () => karts[0].pGameCompleted);
		EngineHost.Run(2);
		int[] table = { 10, 8, 6, 5, 4, 3 };
		Assert.Equal(table, karts.OrderBy(k => k.pRaceTime).Select(k => k.GetGrandPrixPoints()));
		Assert.Equal(1, UiGrandPrix.pGrandPrixIdx);
		Assert.Contains("\"Grand Prix Results - 1 of 4\"", TestHost.Draws());
		Dictionary<uint, Characters> drivers = karts.ToDictionary(k => k.pPlayerId, k => k.pCharacter);
		Dictionary<uint, int> points = karts.ToDictionary(k => k.pPlayerId, k => k.GetGrandPrixPoints());

		UiGrandPrix.SetGrandPrixLevel();
		RsResourceManager.LoadLevel("Racing");
		EngineHost.Frame();
		karts = LevelManager.pAllPhysCars.ToArray();
		Assert.True(karts.Skip(1).All(k => k.pCharacter == drivers[k.pPlayerId]));
		RaceScene.StartRace();
		RaceScene.Drive(karts[0], 1500, () => karts[0].pGameCompleted);
		EngineHost.Run(2);
		PhysCar[] byTime = karts.OrderBy(k => k.pRaceTime).ToArray();
		for (int i = 0; i < 6; i++)
			Assert.Equal(points[byTime[i].pPlayerId] + table[i], byTime[i].GetGrandPrixPoints());
		Assert.Contains("\"Grand Prix Results - 2 of 4\"", TestHost.Draws());
		Assert.Empty(EngineHost.Exceptions);
	}
}
