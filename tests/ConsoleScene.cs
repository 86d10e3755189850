using System;
using UnityEngine;

// What the console events and the debug overlays need beside the title scene: the generic dialog's items, the console
// message window as the inspector places it, a race under way, and the debug overlay objects.
public static class ConsoleScene
{
	// The generic dialog's control-scheme notice, with a picture of each controller, above the pointer's resting place.
	public static UiItemInfo ControlSchemeItem()
	{
		return TestHost.Item("ControlSchemeUpdate", UiItemType.BITMAP, 150, 20, 500, 260,
			TestHost.Item("BkgRemoteController", UiItemType.BITMAP, 0, 0, 500, 260), TestHost.Item("BkgNunchukController", UiItemType.BITMAP, 0, 0, 500, 260),
			TestHost.Item("BkgClassicController", UiItemType.BITMAP, 0, 0, 500, 260), Text("TxtMessage", 50, 180), Text("TxtPlayerNum", 50, 20),
			TestHost.Item("ARemoteButton", UiItemType.BITMAP, 230, 210, 40, 40), TestHost.Item("AClassicButton", UiItemType.BITMAP, 230, 210, 40, 40));
	}

	static UiItemInfo Text(string name, float x, float y)
	{
		UiItemInfo info = TestHost.Item(name, UiItemType.TEXT, x, y, 0, 0);
		info._Bitmap = null;
		info._TextRect = new Rect(0, 0, 400, 30);
		return info;
	}

	// The title scene, with the console message window and its button images as the inspector sets them.
	public static WiiManager Load()
	{
		TitleScene.Load();
		WiiManager wii = WiiManager.pInstance;
		wii._WindowRect = new Rect(120, 140, 400, 200);
		wii._ContinueBtn = wii._ContinueBtnClassic = wii._BackBtn = wii._BackBtnClassic = new Texture2D(64, 64);
		wii._ContinueBtn.name = "ContinueBtn";
		return wii;
	}

	// The race scene, loaded from the title as the menus load it: its game manager; then the countdown's end.
	public static void Race()
	{
		EngineHost.LevelLoader = delegate(string name) { if (name == "Racing") new GameObject("PfGameManager").AddComponent<GameManager>(); };
		Application.LoadLevel("Racing");
		EngineHost.Frame();
		WiiManager.pIsRacing = true;
	}

	// The debug overlay object, with its log, and the frame-rate counter.
	public static WiiDebugStats DebugOverlays()
	{
		EngineHost.BeginLayout();
		GameObject go = new GameObject("PfWiiDebugStats");
		WiiDebugStats stats = go.AddComponent<WiiDebugStats>();
		stats._Position = new Vector2(20, 20);
		stats._BuildVer = 7;
		UiDebugLog log = go.AddComponent<UiDebugLog>();
		log._Rect = new Rect(300, 20, 320, 200);
		new GameObject("PfFPS").AddComponent<FPS>()._bkgnd = new Texture2D(75, 20);
		EngineHost.EndLayout();
		return stats;
	}
}
