// Stand-in for the Unity engine: each log call writes one line to standard error; this is a release build.

namespace UnityEngine
{
	public static class Debug
	{
		public static bool isDebugBuild { get { return false; } }

		public static void Log(object message) { Write("Log", message); }
		public static void LogWarning(object message) { Write("Warning", message); }
		public static void LogError(object message) { Write("Error", message); }

		public static void Break()
		{
		}

		static void Write(string kind, object message)
		{
			System.Console.Error.WriteLine(kind + ": " + (message == null ? "Null" : message.ToString().Replace('\n', ' ')));
		}
	}
}
