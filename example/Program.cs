using System;
using UnityEngine;

// Starts the game at its title scene. The scene is a Unity asset that is not in the repository, so this lays out what
// the title scene's scripts look up, runs frames on the stand-in engine, presses A on remote 0 after the first second,
// and prints what the last frame drew and the level reached.
public static class Program
{
	public static void Main()
	{
		EngineHost.BeginLayout();
		GameObject managers = new GameObject("WiiManager");
		WiiManager wii = managers.AddComponent<WiiManager>();
		wii._BufferSize = 64;
		wii._Banner = new Texture2D(192, 64);
		wii._Icons = new Texture2D[] { new Texture2D(48, 48) };
		WiiCursorManager cursors = managers.AddComponent<WiiCursorManager>();
		cursors._MultiplayerCursorTextures = new Texture[] { new Texture2D(32, 32), new Texture2D(32, 32), new Texture2D(32, 32), new Texture2D(32, 32) };
		cursors._MultiplayerCursorDisabledTextures = cursors._MultiplayerCursorTextures;
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		camera.tag = "MainCamera";
		new GameObject("PfUiGenericDB").AddComponent<UiGenericDB>();
		new GameObject("PfUiPauseMenu").AddComponent<UiPauseMenu>();
		UiStartup title = new GameObject("PfUiStartup").AddComponent<UiStartup>();
		UiItemInfo splash = Item("Splash", 0, 0, 800, 600);
		splash._ChildItems = new UiItemInfoC[] { Item("AniPressA", 300, 450, 200, 64) };
		title._ItemInfo = new UiItemInfo[] { Item("ARemote", 600, 500, 64, 64), Item("AClassic", 600, 500, 64, 64), splash };
		EngineHost.EndLayout();

		EngineHost.Run(60);
		Console.WriteLine("Title screen draws:");
		foreach (string draw in EngineHost.Draws)
			Console.WriteLine("  " + draw);
		WiiInput.SetButtons(0, (uint)WiiButton.A);
		EngineHost.Frame();
		WiiInput.SetButtons(0, 0);
		EngineHost.Frame();
		Console.WriteLine("Level reached: " + Application.loadedLevelName);
	}

	static UiItemInfo Item(string name, float x, float y, float w, float h)
	{
		UiItemInfo info = new UiItemInfo();
		info._Name = name;
		info._Pos = new Vector2(x, y);
		info._Bitmap = new Texture2D((int)w, (int)h);
		info._Bitmap.name = name;
		return info;
	}
}
