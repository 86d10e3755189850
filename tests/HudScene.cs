using System;
using UnityEngine;

// What the race HUD, the pause menu and the result screens add to RaceScene: the pause menu's buttons and the help it
// opens (both staying through every level), the achievements that stay from the menus, and in "Racing" the
// unlock-news and end-game screens, the mini map's blip size and textures, the AI characters' blips, the second
// player's HUD on the lower half of the screen and a powerup box on the first straight.
public static class HudScene
{
	public static PhysCar[] Load(GameModes mode, Difficulty difficulty, params Characters[] drivers)
	{
		Setup(mode, difficulty, drivers);
		Application.LoadLevel("Racing");
		EngineHost.Frame();
		return LevelManager.pAllPhysCars.ToArray();
	}

	public static void Setup(GameModes mode, Difficulty difficulty, params Characters[] drivers)
	{
		RaceScene.Setup(mode, difficulty, drivers);
		EngineHost.BeginLayout();
		AchievementInfo achievements = new GameObject("AchievementInfo").AddComponent<AchievementInfo>();
		achievements._MinMedalsForGoldStar = 1;
		UnlockInfo.KartUnlock kart = new UnlockInfo.KartUnlock();
		kart._Kart = KartType.P9000;
		kart._RaceCount = 1;
		UnlockInfo.pInstance._Karts = new UnlockInfo.KartUnlock[] { kart };
		RaceScene.KartPrefab.transform.FindChild("Powerups").gameObject.AddComponent<Shield>();
		UiGrandPrix.mSelectedCupTypeIdx.pValue = (int)GrandPrixCup.Bronze;
		EngineHost.EndLayout();
		Action<string> race = EngineHost.LevelLoader;
		EngineHost.LevelLoader = delegate(string level)
		{
			race(level);
			if (level == "Racing")
				Racing();
			else if (level == RaceScene.Theme + "Track" + RaceScene.TrackId)
				Track();
		};
	}

	// The cup's standings as its first courses left them, in the slots the karts keep them in through the level loads:
	// the player's kart and driver in slot 0, AI karts and drivers in the others, and each slot's points.
	public class Cup : Vehicle
	{
		public static void After(int courses, params int[] points)
		{
			UiGrandPrix.pGrandPrixIdx = courses;
			for (int i = 0; i < points.Length; i++)
			{
				mGrandPrixVehicleType[i].pValue = (int)(i == 0 ? Vehicle.Type.USER : Vehicle.Type.AI);
				mGrandPrixCharacter[i].pValue = i;
				mGrandPrixKarts[i].pValue = i;
				mGrandPrixAccumPoint[i].pValue = points[i];
			}
		}
	}

	// Called by RaceScene.Setup in its layout: the pause menu with its four buttons, and the help hidden.
	public static void PauseMenu()
	{
		TestHost.Screen<UiPauseMenu>("PfUiPauseMenu", Item("BkgPause", UiItemType.BITMAP, 250, 100, 300, 400), Item("BtnResume", UiItemType.BUTTON, 300, 130, 200, 60),
			Item("BtnRetry", UiItemType.BUTTON, 300, 220, 200, 60), Item("BtnHelp", UiItemType.BUTTON, 300, 310, 200, 60), Item("BtnQuit", UiItemType.BUTTON, 300, 400, 200, 60));
		MenuScene.Hidden(TestHost.Screen<UiHelp>("PfUiHelp", Item("BkgHelp0", UiItemType.BITMAP, 0, 0, 800, 600), Item("BkgHelp1", UiItemType.BITMAP, 0, 0, 800, 600),
			Item("BkgHelp2", UiItemType.BITMAP, 0, 0, 800, 600), Item("BtnBack", UiItemType.BUTTON, 20, 520, 100, 60),
			Item("AniMenuNoteRemote", UiItemType.BITMAP, 650, 520, 120, 60), Item("AniMenuNoteClassic", UiItemType.BITMAP, 650, 520, 120, 60)));
	}

	// Points remote 0 at the item of the screen and presses A.
	public static void Click(UiInterface screen, string item)
	{
		Vector2 p = screen.FindItem(item).GetScreenPosition() + new Vector2(5, 5);
		WiiInput.SetPointer(0, new Vector2((p.x / Screen.width - 0.5f) / 0.375f, 2 * p.y / Screen.height - 1));
		TestHost.Press(0, WiiButton.A);
	}

	static UiItemInfo Item(string name, UiItemType type, float x, float y, float w, float h, params UiItemInfoC[] children)
	{
		UiItemInfo item = TestHost.Item(name, type, x, y, w, h, children);
		if (type == UiItemType.TEXT)
		{
			item._Bitmap = null;
			item._TextRect = new Rect(0, 0, w, h);
		}
		return item;
	}

	static UiItemInfoC[] Icons(string name, int count)
	{
		UiItemInfoC[] icons = new UiItemInfoC[count];
		for (int i = 0; i < count; i++)
			icons[i] = Item(name + i, UiItemType.BITMAP, 0, 0, 128, 128);
		return icons;
	}

	static Texture2D Named(string name)
	{
		Texture2D texture = new Texture2D(16, 16);
		texture.name = name;
		return texture;
	}

	static void Racing()
	{
		GameObject screens = GameObject.Find("PfUiGameInstance");
		UiAchievements news = screens.AddComponent<UiAchievements>();
		news._ItemInfo = new UiItemInfo[] { Item("BtnRemoteA", UiItemType.BITMAP, 700, 500, 64, 64), Item("BtnClassicA", UiItemType.BITMAP, 700, 500, 64, 64),
			Item("TxtCongratulations", UiItemType.TEXT, 100, 50, 600, 40), Item("TxtText", UiItemType.TEXT, 100, 400, 600, 60),
			Item("BkgUnlockedKarts", UiItemType.BITMAP, 300, 150, 200, 200, Icons("Kart", 5)), Item("BkgUnlockedCharacters", UiItemType.BITMAP, 300, 150, 200, 200, Icons("Character", 5)),
			Item("BkgUnlockedStarAndStatuette", UiItemType.BITMAP, 300, 150, 200, 200, Icons("Trophy", 9)) };
		news.enabled = false;
		UiEndGame end = screens.AddComponent<UiEndGame>();
		end._ItemInfo = new UiItemInfo[] { Item("BkgLevelIcon", UiItemType.BITMAP, 300, 100, 200, 150), Item("BtnRetry", UiItemType.BUTTON, 300, 300, 200, 60),
			Item("BtnRetryGP", UiItemType.BUTTON, 300, 300, 200, 60), Item("BtnNext", UiItemType.BUTTON, 300, 380, 200, 60), Item("BtnQuit", UiItemType.BUTTON, 300, 460, 200, 60) };
		end.enabled = false;

		UiMiniMap map = (UiMiniMap)UnityEngine.Object.FindObjectOfType(typeof(UiMiniMap));
		map._BlipWidth = 8;
		map._BlipHeight = 8;
		for (int i = 0; i < map._PlayerBlips.Length; i++)
			map._PlayerBlips[i].name = "Player" + (i + 1);
		map._TrackCenter = new Vector3(30, 0, 30);
		UiCharacterBlips blips = (UiCharacterBlips)UnityEngine.Object.FindObjectOfType(typeof(UiCharacterBlips));
		for (int i = 0; i < blips._CharacterBlips.Length; i++)
		{
			blips._CharacterBlips[i] = new CharacterBlips();
			blips._CharacterBlips[i]._Character = (Characters)i;
			blips._CharacterBlips[i]._Icon = Named(((Characters)i).ToString());
		}
		GameObject lower = GameObject.Find("PfUIGameInstance1/PfUiMultiSplitH2");
		if (lower != null)
			lower.GetComponent<UiGameInstance>()._Pos = new Vector2(0, 300);
	}

	static void Track()
	{
		// Every powerup's pool is in use but the shield's (and the boomerang's, for the last places).
		foreach (PowerupType type in Enum.GetValues(typeof(PowerupType)))
			if (type != PowerupType.SHIELD && type != PowerupType.BOOMERANG)
				WeightedPowerups.pInstance.Remove(type);
		GameObject box = new GameObject("PowerupBox");
		box.transform.parent = GameObject.Find("Track/EasyLevelObjects/Powerups").transform;
		box.transform.position = new Vector3(0, 1, 40);
		box.layer = GameUtilities.mCollectibleMask;
		box.AddComponent<MeshRenderer>();
		box.AddComponent<ObPickups>()._Type = ObPickups.Type.POWERUP;
		BoxCollider collider = box.AddComponent<BoxCollider>();
		collider.size = new Vector3(8, 4, 2);
		collider.isTrigger = true;
	}
}
