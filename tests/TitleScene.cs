using UnityEngine;

// The title scene as the engine would load it: the console managers that stay through every level, the camera, and the
// title screen with its press-A prompts.
public static class TitleScene
{
	public static UiStartup Load()
	{
		EngineHost.BeginLayout();
		Managers();
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		camera.tag = "MainCamera";
		TestHost.Screen<UiGenericDB>("PfUiGenericDB", Dialog());
		// The pause menu and the help it opens stay through every level, the help hidden until a menu turns it on.
		TestHost.Screen<UiPauseMenu>("PfUiPauseMenu", TestHost.Item("BtnHelp", UiItemType.BUTTON, 300, 310, 200, 60));
		MenuScene.Hidden(TestHost.Screen<UiHelp>("PfUiHelp", TestHost.Item("BkgHelp0", UiItemType.BITMAP, 0, 0, 800, 600), TestHost.Item("BkgHelp1", UiItemType.BITMAP, 0, 0, 800, 600),
			TestHost.Item("BkgHelp2", UiItemType.BITMAP, 0, 0, 800, 600), TestHost.Item("BtnBack", UiItemType.BUTTON, 20, 520, 100, 60),
			TestHost.Item("AniMenuNoteRemote", UiItemType.BITMAP, 650, 520, 120, 60), TestHost.Item("AniMenuNoteClassic", UiItemType.BITMAP, 650, 520, 120, 60)));
		UiStartup title = TestHost.Screen<UiStartup>("PfUiStartup",
			TestHost.Item("ARemote", UiItemType.BITMAP, 600, 500, 64, 64),
			TestHost.Item("AClassic", UiItemType.BITMAP, 600, 500, 64, 64),
			TestHost.Item("Splash", UiItemType.BITMAP, 0, 0, 800, 600, TestHost.Item("AniPressA", UiItemType.BITMAP, 300, 450, 200, 64)));
		EngineHost.EndLayout();
		return title;
	}

	// The console managers that stay through every level: WiiManager with its save files' banner, icon and buttons, and
	// the pointers.
	public static GameObject Managers()
	{
		GameObject managers = new GameObject("WiiManager");
		WiiManager wii = managers.AddComponent<WiiManager>();
		wii._BufferSize = 64;
		wii._Banner = new Texture2D(192, 64);
		wii._Icons = new Texture2D[] { new Texture2D(48, 48) };
		wii._ButtonImages = new ButtonImage[] { new ButtonImage(), new ButtonImage() };
		wii._ButtonImages[0]._ButtonName = "A";
		wii._ButtonImages[0]._ButtonTexture = new Texture2D(32, 32);
		wii._ButtonImages[1]._ButtonName = "B";
		wii._ButtonImages[1]._ButtonTexture = new Texture2D(32, 32);
		WiiCursorManager cursors = managers.AddComponent<WiiCursorManager>();
		cursors._MultiplayerCursorTextures = new Texture[] { new Texture2D(32, 32), new Texture2D(32, 32), new Texture2D(32, 32), new Texture2D(32, 32) };
		cursors._MultiplayerCursorDisabledTextures = cursors._MultiplayerCursorTextures;
		return managers;
	}

	// The generic dialog's items in its tab order: the delete dialog starts on the ninth, Yes.
	public static UiItemInfo[] Dialog()
	{
		UiItemInfo[] dialog = { TestHost.Item("OKBtn", UiItemType.BUTTON, 360, 110, 80, 40), TestHost.Item("BkgDBGeneric", UiItemType.BITMAP, 200, 20, 400, 150),
			TestHost.Item("TxtDialog", UiItemType.TEXT, 220, 30, 360, 60), TestHost.Item("TxtButtonMessage", UiItemType.TEXT, 220, 90, 360, 20),
			TestHost.Item("BtnRemoteA", UiItemType.BITMAP, 380, 110, 40, 40), TestHost.Item("BtnClassicA", UiItemType.BITMAP, 380, 110, 40, 40),
			TestHost.Item("CloseBtn", UiItemType.BUTTON, 560, 25, 30, 30), TestHost.Item("NoBtn", UiItemType.BUTTON, 470, 110, 80, 40), TestHost.Item("YesBtn", UiItemType.BUTTON, 250, 110, 80, 40),
			ConsoleScene.ControlSchemeItem() };
		for (int i = 0; i < dialog.Length; i++)
			dialog[i]._Tab = i;
		return dialog;
	}
}
