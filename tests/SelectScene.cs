using UnityEngine;

// The selection screens of the "GameMenu" scene (game mode, number of players, characters, karts, difficulty, world map,
// tracks, Grand Prix cups) with the models and bars they show, laid out as the scene holds them: every screen hidden and
// off until the one before it turns it on. Load lays them out as the main menu leaves them, over the managers booted
// on the title screen.
public static class SelectScene
{
	public static readonly string[] LockedCharacters = { "1", "2", "7", "9", "10" };
	public static readonly string[] LockedKarts = { "BtnKart11", "BtnKart13", "BtnKart15", "BtnKart16", "BtnKart17" };

	// The scene after UiMainMenu's BtnSinglePlayer (players 1) or BtnMultiPlayer (players 0), on this loaded profile.
	public static void Load(int players, ProfileData profile)
	{
		EngineHost.BeginLayout();
		GameObject managers = TitleScene.Managers();
		managers.AddComponent<PlayerManager>();
		UnlockInfo unlocks = managers.AddComponent<UnlockInfo>();
		unlocks._Characters = new UnlockInfo.CharacterUnlock[5];
		unlocks._Karts = new UnlockInfo.KartUnlock[5];
		for (int i = 0; i < 5; i++)
		{
			unlocks._Characters[i] = new UnlockInfo.CharacterUnlock { _Character = (Characters)int.Parse(LockedCharacters[i]), _RaceCount = 2 * i + 1 };
			unlocks._Karts[i] = new UnlockInfo.KartUnlock { _Kart = (KartType)int.Parse(LockedKarts[i].Substring(7)), _RaceCount = 2 * i + 2 };
		}
		TestHost.Screen<UiPauseMenu>("PfUiPauseMenu");
		TestHost.Screen<UiGenericDB>("PfUiGenericDB", Item("BkgDBGeneric", UiItemType.BITMAP, 200, 150, 400, 300), Item("TxtDialog", UiItemType.TEXT, 220, 200, 360, 100),
			Item("YesBtn", UiItemType.BUTTON, 250, 380, 100, 50), Item("NoBtn", UiItemType.BUTTON, 450, 380, 100, 50), Item("OKBtn", UiItemType.BUTTON, 350, 380, 100, 50),
			Item("CloseBtn", UiItemType.BUTTON, 560, 160, 30, 30), Item("BtnRemoteA", UiItemType.BITMAP, 380, 400, 40, 40), Item("BtnClassicA", UiItemType.BITMAP, 380, 400, 40, 40),
			TestHost.Item("ControlSchemeUpdate", UiItemType.BITMAP, 200, 150, 400, 300, Item("BkgRemoteController", UiItemType.BITMAP, 0, 0, 100, 100),
				Item("BkgNunchukController", UiItemType.BITMAP, 0, 0, 100, 100), Item("BkgClassicController", UiItemType.BITMAP, 0, 0, 100, 100)));
		EngineHost.EndLayout();
		// The managers boot as on the title screen; the profile and main menu screens take their time.
		for (int i = 0; i < 600 && !WiiManager.pStartComplete; i++)
			EngineHost.Frame();
		EngineHost.Run(30);

		PlayerData.pProfileData = profile;
		PlayerManager.pIsSinglePlayer = players == 1;
		if (players == 1)
			PlayerManager.pNumPlayers = 1;
		UiGameMenu.pMenuScreen = players == 1 ? MenuScreen.GAMEMODE_SP : MenuScreen.GAMEMODE_MP;
		EngineHost.BeginLayout();
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		camera.tag = "MainCamera";
		GameObject plane = new GameObject("PfCharacterPlane");
		plane.AddComponent<MeshRenderer>();
		plane.active = false;
		UiProfiles.mCharacterPlane = plane;
		new GameObject("PfUiUnlockCodes").AddComponent<UiUnlockCodes>().enabled = false;
		UiMainMenu menu = TestHost.Screen<UiMainMenu>("PfUiMainMenu", Row("BtnSinglePlayer", "BtnMultiPlayer", "BtnAchievements", "BtnBonusCodes", "BtnCredits", "BtnHelp", "BtnBack"));
		menu.enabled = false;
		menu._Visible = players != 1;
		Add();
		UiInterface mode = (UiInterface)GameObject.Find(players == 1 ? "PfUiGameMode" : "PfUiGameModeMP").GetComponent(typeof(UiInterface));
		mode.enabled = true;
		mode._Visible = true;
		EngineHost.EndLayout();
		// What the main menu's Start did before its button was pressed.
		menu.GetReferences();
	}

	// The selection screens, hidden and off, with their models: call inside a layout of the "GameMenu" scene.
	public static void Add()
	{
		Screen<UiGameMode>("PfUiGameMode", Row("BtnSingleRace", "BtnSurvival", "BtnTimeAttack", "BtnCollection", "BtnGrandPrix"));
		Screen<UiGameMode>("PfUiGameModeMP", Row("BtnSingleRace", "BtnSurvival", "BtnCollection", "BtnGrandPrix"));
		Screen<UiNumberOfPlayers>("PfUiNumberOfPlayers", Row("Btn2Players", "Btn3Players", "Btn4Players"));
		Screen<UiDifficulty>("PfUiDifficulty", Row("BtnDifficultyEasy", "BtnDifficultyMedium", "BtnDifficultyHard", "BtnOkay"));
		Screen<UiWorldMap>("PfUiWorldMap", Row("BtnSnowyPeak", "BtnDesert", "BtnAdventureAlley", "BtnScuba"));

		UiItemInfo[] tracks = Row("BtnTrack1", "BtnTrack2", "BtnTrack3", "TxtBestResult", "BtnOkay");
		for (int i = 0; i < 3; i++)
		{
			UiItemInfo anim = Item("AniTrack", UiItemType.ANIM2D, 10, 10, 100, 50);
			anim._Anims = new UiAnimInfo[(int)Themes.END];
			for (int theme = 0; theme < (int)Themes.END; theme++)
				anim._Anims[theme] = new UiAnimInfo { _Textures = new Texture[] { new Texture2D(100, 50) } };
			tracks[i]._ChildItems = new UiItemInfoC[] { anim };
		}
		tracks[3]._ChildItems = BestResult();
		Screen<UiTrackSelection>("PfUiTrackSelection", tracks);

		UiItemInfo[] cups = Row("Bronze", "Silver", "Gold", "Platinum", "Supreme", "Ultimate", "BtnOkay", "TxtBestResult", "TxtGPName");
		cups[7]._ChildItems = BestResult();
		UiGrandPrix grandPrix = Screen<UiGrandPrix>("PfUiGrandPrix", cups);
		grandPrix._GrandPrixCup = new GrandPrixCupInfo[6];
		for (int cup = 0; cup < 6; cup++)
		{
			grandPrix._GrandPrixCup[cup] = new GrandPrixCupInfo { _Cup = (GrandPrixCup)cup, _GrandPrixInfo = new GrandPrix[4] };
			for (int course = 0; course < 4; course++)
				grandPrix._GrandPrixCup[cup]._GrandPrixInfo[course] = new GrandPrix((Themes)course, cup % 3 + 1);
		}

		GameObject holder = new GameObject("PfCharacters");
		GameObject[] characters = new GameObject[(int)Characters.END];
		for (int i = 0; i < (int)Characters.END; i++)
		{
			characters[i] = new GameObject(((Characters)i).ToString());
			characters[i].transform.parent = holder.transform;
			characters[i].active = false;
		}
		GameObject[] karts = new GameObject[(int)KartType.END];
		for (int i = 0; i < (int)KartType.END; i++)
		{
			karts[i] = new GameObject(((KartType)i).ToString());
			GameObject colliders = new GameObject("Colliders");
			colliders.transform.parent = karts[i].transform;
			new GameObject("DriverNode").transform.parent = colliders.transform;
			karts[i].active = false;
		}
		KartInfo info = new GameObject("KartInfo").AddComponent<KartInfo>();
		info._KartData = new KartInfo.KartData[(int)KartType.END];
		for (int i = 0; i < (int)KartType.END; i++)
			info._KartData[i] = new KartInfo.KartData { _Kart = (KartType)i, _Acceleration = 40 + i, _Speed = 60 - i, _Weight = 50, _Handling = 30 + 2 * i };
		Bars("PfKartSelectionFillerBars");

		UiItemInfo[] grid = Grid((int)Characters.END, 4, "BtnLeftCharacter", "BtnRightCharacter", "BtnOkay", "TxtCharacterName");
		UiCharacters single = Screen<UiCharacters>("PfUiCharacters", grid);
		single._HighLightTex = new Texture2D(64, 64);
		single._ParentObject = holder.transform;
		single._MatCharacterPlane = new Material((Shader)null);
		single._LockedCharacters = Skins("Character");
		single._Characters = characters;

		UiCharactersMPWithTab multi = Screen<UiCharactersMPWithTab>("PfUiCharactersMP",
			Grid((int)Characters.END, 4, "BtnOkay", "TxtPlayer1", "TxtPlayer2", "TxtPlayer3", "TxtPlayer4", "AniReady1", "AniReady2", "AniReady3", "AniReady4"));
		multi._HighLightTex = new Texture2D[] { new Texture2D(64, 64), new Texture2D(64, 64), new Texture2D(64, 64), new Texture2D(64, 64) };
		multi._MatCharacterSelectMP = new Material((Shader)null);
		multi._MatKartSelectMP = new Material((Shader)null);
		multi._Characters = characters;

		UiItemInfo[] kartGrid = Grid((int)KartType.END, 2, "BtnLeftScroll", "BtnRightScroll", "BtnOkay", "TxtPage", "TxtCharacter");
		for (int i = 6; i < (int)KartType.END; i++)
			kartGrid[i]._Invisible = true;
		UiKarts kartScreen = Screen<UiKarts>("PfUiKarts", kartGrid);
		kartScreen._LockedKarts = Skins("Kart");
		kartScreen._CharacterKarts = karts;

		UiItemInfo[] kartsRow = Row("BtnOkay", "TxtKartName1", "TxtKartName2", "TxtKartName3", "TxtKartName4", "BkgLocked1", "BkgLocked2", "BkgLocked3", "BkgLocked4");
		for (int i = 5; i < 9; i++)
			kartsRow[i]._Invisible = true;
		Screen<UiKartsMP>("PfUiKartsMP", kartsRow)._Karts = karts;
		Panel<UiKartsMP1>(1);
		Panel<UiKartsMP2>(2);
		Panel<UiKartsMP3>(3);
		Panel<UiKartsMP4>(4);
	}

	// A screen as the scene holds it before its turn: hidden and off, with Back and the controller notes.
	static T Screen<T>(string name, params UiItemInfo[] items) where T : UiInterface
	{
		UiItemInfo[] all = new UiItemInfo[items.Length + 3];
		items.CopyTo(all, 0);
		all[items.Length] = Item("BtnBack", UiItemType.BUTTON, 20, 530, 100, 50);
		all[items.Length + 1] = Item("AniMenuNoteRemote", UiItemType.BITMAP, 300, 550, 200, 40);
		all[items.Length + 2] = Item("AniMenuNoteClassic", UiItemType.BITMAP, 300, 550, 200, 40);
		for (int i = 0; i < all.Length; i++)
			if (all[i]._Tab == 0 && i > 0)
				all[i]._Tab = i;
		EngineHost.BeginLayout();
		T screen = TestHost.Screen<T>(name, all);
		screen.enabled = false;
		screen._Visible = false;
		EngineHost.EndLayout();
		return screen;
	}

	// One player's kart panel over the multiplayer kart screen: its arrows come first (mItems 0 and 1), then the ready sign.
	static void Panel<T>(int player) where T : UiInterface
	{
		float x = 40 + 190 * (player - 1);
		UiItemInfo left = Item("BtnP" + player + "Left", UiItemType.BUTTON, x, 380, 50, 50);
		UiItemInfo right = Item("BtnP" + player + "Right", UiItemType.BUTTON, x + 110, 380, 50, 50);
		left._Priority = right._Priority = 2;
		EngineHost.BeginLayout();
		T panel = TestHost.Screen<T>("PfUiKartsMP" + player, left, right, Item("AniReady", UiItemType.BITMAP, x, 440, 160, 40));
		panel.enabled = false;
		EngineHost.EndLayout();
		new GameObject("KartSelectionBkgMP" + player).AddComponent<MeshRenderer>();
		Bars("PfKartSelectionFillerBarsMP" + player);
	}

	// Buttons side by side along the bottom, then the other items beside them.
	static UiItemInfo[] Row(params string[] names)
	{
		UiItemInfo[] items = new UiItemInfo[names.Length];
		for (int i = 0; i < names.Length; i++)
			items[i] = Item(names[i], names[i].StartsWith("Txt") ? UiItemType.TEXT : names[i].StartsWith("Bkg") ? UiItemType.BITMAP : UiItemType.BUTTON, 20 + 130 * (i % 6), 420 + 50 * (i / 6), 120, 45);
		return items;
	}

	// Buttons "0".. (characters) or "BtnKart0".. (karts) on tabs 0..count-1, in rows of the given width, then the rest.
	static UiItemInfo[] Grid(int count, int width, params string[] rest)
	{
		UiItemInfo[] items = new UiItemInfo[count + rest.Length];
		for (int i = 0; i < count; i++)
		{
			int cell = width == 2 ? i % 6 : i;
			items[i] = Item(width == 2 ? "BtnKart" + i : i.ToString(), UiItemType.BUTTON, 40 + 70 * (cell % width), 40 + 70 * (cell / width), 64, 64);
			items[i]._Tab = i;
		}
		for (int i = 0; i < rest.Length; i++)
		{
			items[count + i] = Item(rest[i], rest[i].StartsWith("Btn") ? UiItemType.BUTTON : UiItemType.TEXT, 420 + 190 * (i % 2), 40 + 60 * (i / 2), 180, 50);
			items[count + i]._Tab = count + i;
		}
		return items;
	}

	// The medal shown under a track or a cup: gold, silver, bronze, none.
	static UiItemInfoC[] BestResult()
	{
		return new UiItemInfoC[] { Item("BkgBestGold", UiItemType.BITMAP, 0, 0, 40, 40), Item("BkgBestSilver", UiItemType.BITMAP, 0, 0, 40, 40),
			Item("BkgBestBronze", UiItemType.BITMAP, 0, 0, 40, 40), Item("BkgBestNone", UiItemType.BITMAP, 0, 0, 40, 40) };
	}

	// Skins 0-4: the five unlockable buttons' own art ("Character0".."Kart4"), skin 5: the shared locked art.
	static GUISkin[] Skins(string what)
	{
		GUISkin[] skins = new GUISkin[6];
		for (int i = 0; i < 6; i++)
		{
			skins[i] = new GUISkin();
			skins[i].button.normal.background = new Texture2D(64, 64);
			skins[i].button.normal.background.name = i < 5 ? what + i : "Locked" + what;
		}
		return skins;
	}

	// The kart stat bars: four fillers under one parent.
	static void Bars(string name)
	{
		GameObject bars = new GameObject(name);
		foreach (string bar in new string[] { "PfAccelerationBarFiller", "PfSpeedBarFiller", "PfControlBarFiller", "PfWeightBarFiller" })
		{
			GameObject filler = new GameObject(bar);
			filler.AddComponent<MeshRenderer>();
			filler.transform.parent = bars.transform;
		}
	}

	static UiItemInfo Item(string name, UiItemType type, float x, float y, float w, float h)
	{
		return TestHost.Item(name, type, x, y, w, h);
	}
}
