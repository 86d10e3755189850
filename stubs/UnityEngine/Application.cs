// Stand-in for the Unity engine: not the editor; LoadLevel destroys the scene at once and has the host lay out the next one
// (EngineHost.LevelLoader); asset bundle buffers are not kept.

namespace UnityEngine
{
	public static class Application
	{
		internal static string sLevelName = "";

		public static bool isEditor { get { return false; } }
		public static string loadedLevelName { get { return sLevelName; } }

		public static void LoadLevel(string name)
		{
			EngineHost.LoadLevel(name, false);
		}

		public static void LoadLevelAdditive(string name)
		{
			EngineHost.LoadLevel(name, true);
		}

		public static void DefineBundleBuffer(string[] bundleNames)
		{
		}

		public static void UnloadLevelAssets(string levelName, bool unloadAll)
		{
		}
	}
}
