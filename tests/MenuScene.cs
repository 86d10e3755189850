using System.Collections.Generic;
using System.IO;
using UnityEngine;

// The "GameMenu" scene as the engine would load it: the profile screen with its character plane, the on-screen keyboard,
// the main menu and the screens it opens. It serves EngineHost.LevelLoader; more menu screens go into Layout.
public static class MenuScene
{
	// Makes Application.LoadLevel("GameMenu") lay out this scene.
	public static void Serve()
	{
		EngineHost.LevelLoader = delegate(string level)
		{
			if (level == "GameMenu")
				Layout();
		};
	}

	// The scene's objects; called by the level loader inside its layout. Screens other than the profiles start hidden
	// and switched off, until the screen before them turns them on.
	public static void Layout()
	{
		new GameObject("PlayerManager").AddComponent<PlayerManager>();
		new GameObject("PfCharacterPlane");
		TestHost.Screen<UiProfiles>("PfUiProfiles",
			Slot(1, 310), Slot(2, 520), Slot(3, 100),
			TestHost.Item("TxtProfileName", UiItemType.TEXT, 300, 420, 200, 40),
			TestHost.Item("BtnBack", UiItemType.BUTTON, 20, 520, 100, 60),
			TestHost.Item("AniMenuNoteRemote", UiItemType.BITMAP, 650, 520, 120, 60),
			TestHost.Item("AniMenuNoteClassic", UiItemType.BITMAP, 650, 520, 120, 60));
		Hidden(TestHost.Screen<UiKbKeyboard>("PfUiKeyboard", Keyboard()));
		Hidden(TestHost.Screen<UiMainMenu>("PfUiMainMenu", Buttons("BtnSinglePlayer", "BtnMultiPlayer", "BtnAchievements", "BtnBonusCodes", "BtnCredits", "BtnHelp", "BtnBack")));
		Hidden(TestHost.Screen<UiGameMode>("PfUiGameMode", Buttons("BtnSingleRace", "BtnSurvival", "BtnTimeAttack", "BtnCollection", "BtnGrandPrix", "BtnBack")));
		Hidden(TestHost.Screen<UiGameMode>("PfUiGameModeMP", Buttons("BtnSingleRace", "BtnSurvival", "BtnCollection", "BtnGrandPrix", "BtnBack")));
		AchievementInfo achievements = new GameObject("AchievementInfo").AddComponent<AchievementInfo>();
		Characters[] statuettes = { Characters.FRANKIE, Characters.KISHA, Characters.CJ, Characters.HOPS, Characters.ELEANOR, Characters.PIERRE };
		achievements._StatuetteInfo = System.Array.ConvertAll(statuettes, c => new AchievementInfo.StatuetteInfo { _Character = c, _MaxRaceCount = 5 });
		List<UiItemInfo> trophies = new List<UiItemInfo>();
		foreach (string name in new string[] { "BkgBronzeStar", "BkgSilverStar", "BkgGoldStar", "BkgFrankieStatuette", "BkgKishaStatuette", "BkgCJStatuette", "BkgHopsStatuette", "BkgEleanorStatuette", "BkgPierreStatuette" })
			trophies.Add(TestHost.Item(name, UiItemType.BITMAP, 0, 0, 128, 128, TestHost.Item("Locked", UiItemType.BITMAP, 0, 0, 128, 128), TestHost.Item("Unlocked", UiItemType.BITMAP, 0, 0, 128, 128)));
		trophies.Add(TestHost.Item("BtnBack", UiItemType.BUTTON, 20, 520, 100, 60));
		Hidden(TestHost.Screen<UiCareerAchievements>("PfUiCareerAchievements", trophies.ToArray()));
		new GameObject("UnlockCodes").AddComponent<UnlockCodes>()._PlayerUnlockData = new PlayerUnlockData[] { new PlayerUnlockData { _Driver = Characters.FRANKIE, _Code = "CODE-ONE", _NumRacesToFinish = 5 }, new PlayerUnlockData { _Driver = Characters.KISHA, _Code = "CODE-TWO", _NumRacesToFinish = 5 } };
		Hidden(TestHost.Screen<UiUnlockCodes>("PfUiUnlockCodes", TestHost.Item("TxtCodes", UiItemType.TEXT, 200, 150, 400, 300), TestHost.Item("BtnBack", UiItemType.BUTTON, 20, 520, 100, 60)));
		UiCredits credits = Hidden(TestHost.Screen<UiCrazyKartsCredits>("PfUiCredits", TestHost.Item("CloseBtn", UiItemType.BUTTON, 20, 520, 100, 60)));
		UiCreditsScroll scroll = new GameObject("PfUiCreditsScroll").AddComponent<UiCreditsScroll>();
		scroll.transform.parent = credits.transform;
		scroll._CreditsDataTextAsset = new TextAsset(File.ReadAllBytes(Shipped("Assets/Data/Credits.bytes")));
		scroll.enabled = false;
	}

	// Powers the console on at the title scene, presses A when the prompt shows and waits for the profile screen.
	public static UiProfiles Boot()
	{
		Serve();
		TitleScene.Load();
		EngineHost.Run(60);
		TestHost.Press(0, WiiButton.A);
		EngineHost.Run(30);
		return (UiProfiles)Object.FindObjectOfType(typeof(UiProfiles));
	}

	// Switches the console off: every object and the game's state go, the files in its memory stay.
	public static void PowerOff()
	{
		Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
		foreach (string file in Directory.GetFiles(NVDirectory.home))
			files[Path.GetFileName(file)] = File.ReadAllBytes(file);
		TestHost.Reset();
		foreach (KeyValuePair<string, byte[]> file in files)
			File.WriteAllBytes(Path.Combine(NVDirectory.home, file.Key), file.Value);
	}

	// A save file of the console memory as the game writes it: the object's bytes at the start of the whole 64 KB buffer.
	public static void Save(string file, object data)
	{
		byte[] bytes = new byte[64 * 1024];
		UtSerialization.GenerateBinary(data).CopyTo(bytes, 0);
		File.WriteAllBytes(Path.Combine(NVDirectory.home, file), bytes);
	}

	// A file that ships with the game, from the folder of Game.csproj.
	public static string Shipped(string path)
	{
		string folder = System.AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(folder, "Game.csproj")))
			folder = Path.GetDirectoryName(folder);
		return Path.Combine(folder, path);
	}

	public static T Hidden<T>(T screen) where T : UiInterface
	{
		screen._Visible = false;
		screen.enabled = false;
		return screen;
	}

	// A save slot of the profile carousel; the first is in the middle, where the focus and a resting pointer are.
	static UiItemInfo Slot(int slot, float x)
	{
		return TestHost.Item("SaveSlot" + slot, UiItemType.BUTTON, x, 150, 180, 240, TestHost.Item("TxtPlayerName", UiItemType.TEXT, 10, 200, 160, 30));
	}

	// A carousel of buttons, the first in the middle of the screen where a remote's pointer rests, then its Back button
	// and its remote/classic notes.
	static UiItemInfo[] Buttons(params string[] names)
	{
		int count = names.Length - 1;
		UiItemInfo[] items = new UiItemInfo[names.Length + 2];
		for (int i = 0; i < count; i++)
			items[i] = TestHost.Item(names[i], UiItemType.BUTTON, 350 + 110 * ((i + count / 2) % count - count / 2), 250, 100, 100);
		items[count] = TestHost.Item(names[count], UiItemType.BUTTON, 20, 520, 100, 60);
		items[count + 1] = TestHost.Item("AniMenuNoteRemote", UiItemType.BITMAP, 650, 520, 120, 60);
		items[count + 2] = TestHost.Item("AniMenuNoteClassic", UiItemType.BITMAP, 650, 520, 120, 60);
		return items;
	}

	// The keys in the keyboard's tab order, row by row (11, 10, 10, 8, 1 and 2 keys): the 36 letters and digits are
	// the children of "Keys"; backspace ends the first row, caps the third, shift the fourth.
	static UiItemInfo[] Keyboard()
	{
		string[] rows = { "1234567890<", "qwertyuiop", "asdfghjkl^", "zxcvbnm!", " ", "OC" };
		Dictionary<char, string> named = new Dictionary<char, string> { { '<', "BackSpaceBtn" }, { '^', "CapsBtn" }, { '!', "ShiftBtn" }, { ' ', "SpacebarBtn" }, { 'O', "OKBtn" }, { 'C', "CancelBtn" } };
		List<UiItemInfoC> keys = new List<UiItemInfoC>();
		List<UiItemInfo> items = new List<UiItemInfo>();
		int tab = 0;
		for (int row = 0; row < rows.Length; row++)
		{
			for (int column = 0; column < rows[row].Length; column++, tab++)
			{
				bool letter = !named.ContainsKey(rows[row][column]);
				UiItemInfo key = TestHost.Item(letter ? "Key" + rows[row][column] : named[rows[row][column]], UiItemType.BUTTON, 60 + 60 * column, 200 + 60 * row, 50, 50);
				key._Tab = tab;
				if (letter)
					keys.Add(key);
				else
					items.Add(key);
			}
		}
		items.Add(TestHost.Item("Keys", UiItemType.BITMAP, 0, 0, 1, 1, keys.ToArray()));
		items.Add(TestHost.Item("TxtName", UiItemType.TEXT, 250, 100, 300, 50));
		return items.ToArray();
	}
}
