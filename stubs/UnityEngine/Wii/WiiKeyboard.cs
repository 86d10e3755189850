// Stand-in for the Wii platform API: the on-screen keyboard. Nothing is drawn; Show answers with the text the host typed (WiiKeyboard.SetTypedText).
namespace UnityEngine
{
	public static class WiiKeyboard
	{
		public enum State { CLOSED, VISIBLE, CANCELLED }
		public enum Result { NONE, OK, CANCEL }

		public static State state;
		public static string inputString = "", tooltip = "";
		public static int stringLimit;
		public static bool okVisible = true, cancelVisible = true;
		static string mTyped;
		static bool mAnswered;

		// Stand-in only: what the player enters; null presses Cancel. The next Show answers with it.
		public static void SetTypedText(string text)
		{
			mTyped = text;
			mAnswered = true;
		}

		public static void Initialize() { }
		public static void SetOKCaption(string caption) { }
		public static void SetCancelCaption(string caption) { }

		// NONE while the player types; then OK with inputString set (cut to stringLimit), or CANCEL.
		public static Result Show()
		{
			if (!mAnswered) return Result.NONE;
			mAnswered = false;
			if (mTyped == null) return Result.CANCEL;
			inputString = stringLimit > 0 && mTyped.Length > stringLimit ? mTyped.Substring(0, stringLimit) : mTyped;
			return Result.OK;
		}

		internal static void Reset()
		{
			state = State.CLOSED;
			inputString = tooltip = "";
			stringLimit = 0;
			okVisible = cancelVisible = true;
			mTyped = null;
			mAnswered = false;
		}
	}
}
