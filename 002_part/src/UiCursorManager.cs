// The pointer itself is drawn by WiiCursorManager; this keeps the roll-over cursor the interfaces ask for.
public class UiCursorManager
{
	static string mCursorName = "";
	static bool mHoverAutoHide = true;

	public static void SetCursor(string inName)
	{
		mCursorName = inName;
	}

	public static void SetDefaultCursor()
	{
		mCursorName = "";
	}

	public static void SetHoverAutoHide(bool t)
	{
		mHoverAutoHide = t;
	}
}
