using UnityEngine;

// The title scene as the engine would load it: the console managers that stay through every level, the camera, and the
// title screen with its press-A prompts.
public static class TitleScene
{
	public static UiStartup Load()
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
		TestHost.Screen<UiGenericDB>("PfUiGenericDB", ConsoleScene.DialogItems());
		TestHost.Screen<UiPauseMenu>("PfUiPauseMenu");
		UiStartup title = TestHost.Screen<UiStartup>("PfUiStartup",
			TestHost.Item("ARemote", UiItemType.BITMAP, 600, 500, 64, 64),
			TestHost.Item("AClassic", UiItemType.BITMAP, 600, 500, 64, 64),
			TestHost.Item("Splash", UiItemType.BITMAP, 0, 0, 800, 600, TestHost.Item("AniPressA", UiItemType.BITMAP, 300, 450, 200, 64)));
		EngineHost.EndLayout();
		return title;
	}
}
