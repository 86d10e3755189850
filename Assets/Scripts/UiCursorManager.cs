// The pointer itself is drawn by WiiCursorManager; the roll-over cursor the interfaces ask for is not shown.
public class UiCursorManager
{
	public static void SetCursor(string inName)
	{
	}

	public static void SetDefaultCursor()
	{
	}

	public static void SetHoverAutoHide(bool t)
	{
	}
}
