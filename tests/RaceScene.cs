using UnityEngine;

// The "Racing" scene and a small track as the engine would load them, after the menus have chosen the mode, the
// difficulty, the theme and track (each course of the cup for a Grand Prix), the players with their characters and
// karts. The track is a loop of eight path nodes on a flat ground box: six spawn points behind node 0, stop positions
// beside the track, three checkpoints, two groups of collectibles on the first straight, the level objects of each
// difficulty, the intro camera flying over path 0. Setup lays out the managers that stay from the menus and serves the
// two levels; Load also loads "Racing" and runs the frame in which the GameManager sets the race up. Other helpers can
// add to KartPrefab / AiKartPrefab after Setup.
public static class RaceScene
{
	public const Themes Theme = Themes.SNOWYPEAK;
	public const int TrackId = 1;
	public static readonly Vector3[] Nodes =
	{
		new Vector3(0, 0, 20), new Vector3(0, 0, 60), new Vector3(15, 0, 80), new Vector3(45, 0, 80),
		new Vector3(60, 0, 60), new Vector3(60, 0, 0), new Vector3(45, 0, -20), new Vector3(15, 0, -20)
	};
	// The level's inspector values: Setup puts them back, a test may change them before loading "Racing".
	public static int Laps, TimeDuration;
	public static float InitialGraceTime, CheckPointGrace;
	public static GameObject KartPrefab, AiKartPrefab, DriverPrefab;

	public static void Setup(GameModes mode, Difficulty difficulty, params Characters[] drivers)
	{
		Laps = 1;
		TimeDuration = 20;
		InitialGraceTime = 8f;
		CheckPointGrace = 6f;
		GameManager.pGameMode = mode;
		GameManager.pDifficulty = difficulty;
		GameManager.pSelectedTheme = Theme;
		GameManager.pTrackId = TrackId;
		PlayerManager.pNumPlayers = drivers.Length;
		PlayerManager.pIsSinglePlayer = drivers.Length == 1;
		WiiInputControl.pNbControllers = (uint)drivers.Length;
		for (int i = 0; i < drivers.Length; i++)
		{
			PlayerData.SetPlayerData(i, drivers[i], (KartType)i);
			if (WiiInput.GetControllerState((uint)i).deviceType == WiiDevType.None)
			{
				WiiInput.SetDeviceType(i, WiiDevType.REMOTE);
				WiiInput.SetError(i, WiiErrorStatus.OK);
			}
			WiiInputControl.mInputDevTypeInfo[i].pValue = (int)WiiInput.GetControllerState((uint)i).deviceType;
		}
		for (int i = 0; i < UiGrandPrix.mGrandPrixTheme.Length; i++)
		{
			UiGrandPrix.mGrandPrixTheme[i].pValue = (int)Theme;
			UiGrandPrix.mGrandPrixTrackId[i].pValue = TrackId;
		}
		UiGrandPrix.pGrandPrixIdx = 0;
		PlayerData.pSlotIndex = 1;
		PlayerData.pProfileData = new ProfileData();
		ProfileDisplayData.pInstance = new ProfileDisplayData();
		ProfileDisplayData.pInstance.pDisplayNames[0] = "Ann";

		EngineHost.BeginLayout();
		GameObject managers = TitleScene.Managers();
		managers.AddComponent<PlayerManager>();
		managers.AddComponent<UnlockInfo>();
		managers.AddComponent<UnlockCodes>()._PlayerUnlockData = new PlayerUnlockData[0];
		TestHost.Screen<UiGenericDB>("PfUiGenericDB", TitleScene.Dialog());
		HudScene.PauseMenu();
		DriverPrefab = new GameObject("PfDriver");
		DriverPrefab.AddComponent<Animation>();
		EngineHost.MakePrefab(DriverPrefab);
		KartPrefab = Kart("PfKart", false);
		AiKartPrefab = Kart("PfAiKart", true);
		EngineHost.EndLayout();
		EngineHost.LevelLoader = Serve;
		// The layer names of the project's settings that the race's code asks for, beside GameUtilities' layers 8 to 14.
		LayerMask.SetName(GameUtilities.mVehicleMask, "Vehicle");
		LayerMask.SetName(15, "Ramp");
		for (int i = 0; i < GameManager.MAX_HUMAN_PLAYERS; i++)
			LayerMask.SetName(16 + i, "Player" + i + "Only");
	}

	// Lays out "Racing", lets the GameManager load the track and set the race up, and returns the karts (the players'
	// first, then the AI karts in spawn order).
	public static PhysCar[] Load(GameModes mode, Difficulty difficulty, params Characters[] drivers)
	{
		Setup(mode, difficulty, drivers);
		Application.LoadLevel("Racing");
		EngineHost.Frame();
		return LevelManager.pAllPhysCars.ToArray();
	}

	public static void Serve(string level)
	{
		if (level == "Racing")
			Racing();
		else if (level == Theme + "Track" + TrackId)
			Track();
	}

	// The intro as the player sees it: A (2 on a remote held sideways) skips the camera pan, and the objectives come up
	// once the blinds have closed and opened.
	public static void ShowObjectives()
	{
		PressA();
		UiMessages messages = GameManager.pUiGameInstanceObject.GetComponent<UiMessages>();
		IntroDraws = "";
		for (int i = 0; i < 600 && (!messages.enabled || LevelManager.pInstance.pPanCamera.pTransitionScreen.enabled); i++)
		{
			EngineHost.Frame();
			IntroDraws += TestHost.Draws();
		}
	}

	// What the frames of the intro drew, from the skip to the objectives.
	public static string IntroDraws;

	// A on the objectives starts the countdown; the race is on after its four steps.
	public static void RunCountdown()
	{
		PressA();
		for (int i = 0; i < 600 && !WiiManager.pIsRacing; i++)
			EngineHost.Frame();
	}

	public static void StartRace()
	{
		ShowObjectives();
		RunCountdown();
	}

	static void PressA()
	{
		if (WiiInput.GetControllerState(0).deviceType == WiiDevType.CLASSIC)
		{
			WiiInput.SetClassicButtons(0, (uint)WiiButton.ClassicA);
			EngineHost.Frame();
			WiiInput.SetClassicButtons(0, 0);
			EngineHost.Frame();
		}
		else
			TestHost.Press(0, WiiButton.Two);
	}

	// The player holding the remote sideways: 2 held, the remote tilted toward the kart's next path node; for some frames
	// or until the condition holds.
	public static void Drive(PhysCar kart, int frames, System.Func<bool> until = null)
	{
		for (int i = 0; i < frames && (until == null || !until()); i++)
		{
			Vector3 to = kart.transform.InverseTransformPoint(PathManager.GetNodePosition(kart.pCurrentPathID, kart.pCurrentWaypointIdx));
			WiiInput.SetOrientation((int)kart.pPlayerId, new Vector2(0f, Mathf.Clamp(to.x / 5f, -1f, 1f)));
			WiiInput.SetButtons((int)kart.pPlayerId, (uint)WiiButton.Two);
			EngineHost.Frame();
		}
		WiiInput.SetButtons((int)kart.pPlayerId, 0);
	}

	static GameObject Kart(string name, bool ai)
	{
		GameObject kart = new GameObject(name);
		kart.AddComponent<Rigidbody>();
		kart.AddComponent<AvAvatar>();
		kart.AddComponent<ObResetEffect>();
		if (ai)
			kart.AddComponent<AiPhysCar>();
		else
		{
			kart.AddComponent<PhysCar>();
			kart.AddComponent<CarController>();
			GameObject eye = Child(kart, "Eye", new Vector3(0, 2.5f, -6));
			eye.AddComponent<Camera>();
			eye.AddComponent<CarCamera>();
		}
		GameObject colliders = Child(kart, "Colliders", Vector3.zero);
		GameObject body = Child(colliders, "Chassis", Vector3.zero);
		body.layer = GameUtilities.mChassisMask;
		CapsuleCollider chassis = body.AddComponent<CapsuleCollider>();
		chassis.center = new Vector3(0, 1, 0);
		chassis.radius = 1f;
		Child(colliders, "DriverNode", new Vector3(0, 0.5f, 0));
		Child(kart, "Powerups", Vector3.zero).AddComponent<PowerupManager>();
		foreach (Vector3 at in new Vector3[] { new Vector3(-1, 0.4f, 1), new Vector3(1, 0.4f, 1), new Vector3(-1, 0.4f, -1), new Vector3(1, 0.4f, -1) })
		{
			WheelCollider wheel = Child(colliders, "WheelCollider", at).AddComponent<WheelCollider>();
			wheel.radius = 0.4f;
			Child(kart, "Wheel", at).AddComponent<Wheel>()._CorrespondingCollider = wheel;
		}
		EngineHost.MakePrefab(kart);
		return kart;
	}

	static GameObject Child(GameObject parent, string name, Vector3 localPosition)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.transform.localPosition = localPosition;
		return child;
	}

	static UiItemInfo I(string name, params UiItemInfoC[] children)
	{
		return TestHost.Item(name, UiItemType.BITMAP, 0, 0, 8, 8, children);
	}

	static UiItemInfo T(string name)
	{
		UiItemInfo info = TestHost.Item(name, UiItemType.TEXT, 0, 0, 0, 0);
		info._Bitmap = null;
		info._TextRect = new Rect(0, 0, 200, 20);
		return info;
	}

	static UiItemInfo[] N(string name, int count)
	{
		UiItemInfo[] items = new UiItemInfo[count];
		for (int i = 0; i < count; i++)
			items[i] = I(name + (i + 1));
		return items;
	}

	static T Ui<T>(GameObject go, bool enabled, params UiItemInfo[] items) where T : UiInterface
	{
		T ui = go.AddComponent<T>();
		ui._ItemInfo = items;
		ui.enabled = enabled;
		return ui;
	}

	// The player's HUD, one per screen part: lap, time, position, powerup, messages, medals.
	static UiItemInfo[] Hud()
	{
		return new UiItemInfo[]
		{
			I("Powerups", N("Powerup", 13)), I("BkgHurryUp"), I("BkgEliminated"), I("BkgFinished"), I("BkgLapCount", T("TxtLapCount")),
			I("BkgRaceTime", T("TxtRaceTime")), I("BkgTracking", N("Tracking", 3)), I("BkgCheckeredFlag", T("TxtCheckpostCount")),
			T("TxtMessage"), I("BkgChallengeFailed"), I("BkgBoost", I("BkgBoostMask")), I("BkgPositions", N("Position", 10)),
			I("BkgCollectibles", T("TxtCollectibleCount"), I("BkgCollectible1"), I("BkgCollectible2"), I("BkgCollectible3"),
				I("BkgCollectible4"), I("BkgCollectible5"), I("BkgCollectible6")),
			I("BkgMedals", I("BkgMedal1"), I("BkgMedal2"), I("BkgMedal3"), T("TxtMedals"))
		};
	}

	static void Racing()
	{
		GameObject root = new GameObject("GameManager");
		GameManager game = root.AddComponent<GameManager>();
		GameManager.KartInfo kart = new GameManager.KartInfo();
		kart._PlayerKart = KartPrefab;
		kart._AiKart = AiKartPrefab;
		game._KartInfo = new GameManager.KartInfo[] { kart };
		GameManager.CharacterInfo driver = new GameManager.CharacterInfo();
		driver._CharacterObject = DriverPrefab;
		game._CharacterInfo = new GameManager.CharacterInfo[] { driver };
		root.AddComponent<PrefabManager>()._PowerupInstances = new PrefabManager.PowerupInstances[0];
		root.AddComponent<ParticleManager>()._ParticleInfo = new ParticleManager.ParticleInfo[0];
		root.AddComponent<BackgroundAudio>()._BackgroundAudios = new BackgroundAudio.TrackAudio[0];
		root.AddComponent<UiCharacterBlips>();

		int players = PlayerManager.pNumPlayers;
		GameObject huds = new GameObject("PfUIGameInstance1");
		for (int i = 1; i <= players; i++)
		{
			string name = players == 1 ? "PfUiSinglePlayer" : players == 2 ? "PfUiMultiSplitH" + i : "PfUiMultiSplit" + i;
			Ui<UiGameInstance>(Child(huds, name, Vector3.zero), false, Hud());
		}
		if (players > 1)
		{
			Child(huds, "PfUiDivider", Vector3.zero).AddComponent<GUITexture>().enabled = false;
			Child(huds, "PfUiDividerV", Vector3.zero).AddComponent<GUITexture>().enabled = false;
		}

		GameObject screens = new GameObject("PfUiGameInstance");
		Countdown countdown = screens.AddComponent<Countdown>();
		countdown._CountdownTextures = new Texture2D[] { Named(new Texture2D(128, 128), "Three"), Named(new Texture2D(128, 128), "Two"), Named(new Texture2D(128, 128), "One"), Named(new Texture2D(128, 128), "Go") };
		countdown.enabled = false;
		Ui<UiMessages>(screens, false, I("BtnRemoteA"), I("BtnClassicA"), I("BkgMessages", T("TxtObjectives")), T("TxtMessage1"), T("TxtMessage2"), T("TxtMessage3"));
		Ui<UiScores>(screens, false, I("BtnRemoteA"), I("BtnClassicA"), I("Gold"), I("Silver"), I("Bronze"), I("MedalNone"), I("BkgMessageBoard", T("TxtMessage")));
		Ui<UiResultScreen>(screens, false, I("BtnRemoteA"), I("BtnClassicA"), T("TxtHeading"), I("BkgResultGold", N("Bar", 2)), I("BkgResultSilver", N("Bar", 2)),
			I("BkgResultBronze", N("Bar", 2)), I("BkgResultsHeader", T("TxtPos"), I("Icon"), T("TxtName"), T("TxtPoints"), T("TxtScore")), I("BkgResultsTitle", N("Title", 5)));

		UiMiniMap map = Ui<UiMiniMap>(new GameObject("PfUiMiniMap"), true);
		map._PlayerBlips = new Texture[] { new Texture2D(8, 8), new Texture2D(8, 8), new Texture2D(8, 8), new Texture2D(8, 8) };
		map._MapPosition = new Rect(0, 0, 100, 100);
		map._TerrainWidth = 100;
		map._TerrainHeight = 100;
	}

	static Texture2D Named(Texture2D texture, string name)
	{
		texture.name = name;
		return texture;
	}

	// Children named "1" to "6": in pairs side by side, or in a row along z.
	static Transform Group(GameObject parent, string name, Vector3 first, bool pairs)
	{
		GameObject group = Child(parent, name, Vector3.zero);
		for (int i = 0; i < 6; i++)
			Child(group, (i + 1).ToString(), pairs ? first + new Vector3(6 * (i % 2), 0, -5 * (i / 2)) : first + new Vector3(0, 0, 4 * i));
		return group.transform;
	}

	static void Track()
	{
		GameObject track = new GameObject("Track");
		GameObject ground = Child(track, "Ground", new Vector3(30, -0.5f, 30));
		ground.layer = GameUtilities.mGroundMask;
		ground.AddComponent<BoxCollider>().size = new Vector3(200, 1, 200);

		GameObject spline = Child(track, "RaceSpline", Vector3.zero);
		for (int i = 0; i < Nodes.Length; i++)
		{
			GameObject node = Child(spline, "Node0" + i, Nodes[i]);
			Vector3 next = Nodes[(i + 1) % Nodes.Length];
			node.transform.rotation = Quaternion.LookRotation(next - Nodes[i]);
		}

		LevelManager level = track.AddComponent<LevelManager>();
		level._NumLaps = Laps;
		level._TimeDuration = TimeDuration;
		level._InitialGraceTime = InitialGraceTime;
		level._MaxWidth = 3f;
		level._NumAiCars = 5;
		level._SpawnPointsTransform = Group(track, "SpawnPoints", new Vector3(-3, 0, 14), true);
		level._StopPositions = Group(track, "StopPositions", new Vector3(-20, 0, 20), false);
		level._SpawnPointTimeAttackMode = Child(track, "TimeAttackSpawn", new Vector3(0, 0, 14)).transform;
		level._EasyLevelObjects = Child(track, "EasyLevelObjects", Vector3.zero).transform;
		level._MediumLevelObjects = Child(track, "MediumLevelObjects", Vector3.zero).transform;
		level._HardLevelObjects = Child(track, "HardLevelObjects", Vector3.zero).transform;
		foreach (Transform objects in new Transform[] { level._EasyLevelObjects, level._MediumLevelObjects, level._HardLevelObjects })
			Child(objects.gameObject, "Powerups", Vector3.zero);

		GameObject posts = Child(track, "CheckPosts", Vector3.zero);
		level._CheckPosts = posts.transform;
		for (int i = 0; i < 3; i++)
		{
			GameObject post = Child(posts, "CheckPoint" + (i + 1), Nodes[1 + 2 * i] + Vector3.up);
			post.AddComponent<CheckPoint>()._GraceTime = CheckPointGrace;
			BoxCollider box = post.AddComponent<BoxCollider>();
			box.size = new Vector3(16, 4, 16);
			box.isTrigger = true;
		}
		GameObject collectibles = Child(track, "Collectibles", Vector3.zero);
		level._Collectibles = collectibles.transform;
		foreach (string kind in new string[] { "candies", "cookies" })
		{
			GameObject group = Child(collectibles, kind, Vector3.zero);
			for (int i = 0; i < 3; i++)
			{
				GameObject pickup = Child(group, "Pickup", new Vector3(0, 1, 30 + 8 * i));
				pickup.layer = GameUtilities.mCollectibleMask;
				pickup.AddComponent<MeshRenderer>();
				pickup.AddComponent<ObPickups>()._Type = ObPickups.Type.JSCOIN;
				BoxCollider box = pickup.AddComponent<BoxCollider>();
				box.size = new Vector3(8, 4, 2);
				box.isTrigger = true;
			}
		}

		AiManager ai = track.AddComponent<AiManager>();
		ai._RaceSpline = spline.transform;
		ai._AiCar = AiKartPrefab;
		ai._AiType = AiManager.AIType.SPLINE;
		for (int i = 0; i < 3; i++)
		{
			AiProperties properties = new AiProperties();
			properties._Class = (AiClass)i;
			properties._Top_Speed_Min = 26f - 4 * i;
			properties._Top_Speed_Max = 28f - 4 * i;
			properties._Accln_Min = 10f;
			properties._Accln_Max = 12f;
			properties._BoostFact_Max = 1.2f;
			properties._BoostFact_Min = 0.9f;
			properties._BrakeForce = 1.2f;
			ai._AiProperties[i] = properties;
		}

		GameObject hyperCam = Child(track, "HyperCam", Vector3.zero);
		PanCamera pan = hyperCam.AddComponent<PanCamera>();
		PanCamera.PanPath path = new PanCamera.PanPath();
		path._StartNode = 0;
		path._StopNode = 4;
		path._Speed = 40f;
		pan._PanPaths = new PanCamera.PanPath[] { path };
		pan._PressAToSkip = Named(new Texture2D(100, 40), "PressAToSkip");
		pan._Position = new Rect(0, 0, 100, 40);
		Child(hyperCam, "Blinds", Vector3.zero).AddComponent<UiTransition>()._Texture = Named(new Texture2D(8, 8), "Blind");
		GameObject follow = Child(hyperCam, "FollowCam", Vector3.zero);
		follow.AddComponent<Camera>();
		follow.AddComponent<SmoothFollow>().target = hyperCam.transform;
	}
}
