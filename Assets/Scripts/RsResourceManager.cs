using UnityEngine;

/// <summary>
/// Loads levels through the engine and records them. When ProductConfig says a level change needs
/// a reset (memory too fragmented), the console restarts instead and the level is loaded by
/// ProcessReset once the title scene has reloaded the save data.
/// </summary>
public static class RsResourceManager
{
	private static string mLastLevel = "";
	private static string mResetLevel = null;
	private static GameObject mLoadScreen = null;

	public static string pCurrentLevel
	{
		get { return Application.loadedLevelName; }
	}

	public static string pLastLevel
	{
		get { return mLastLevel; }
	}

	public static void LoadLevel(string inLevel)
	{
		if (ProductConfig.DoesLevelChangeRequireReset(pCurrentLevel, inLevel))
		{
			mResetLevel = inLevel;
			WiiOS.Restart(0u);
			return;
		}
		Load(inLevel);
	}

	public static void LoadLevelAdditive(string inLevel)
	{
		Application.LoadLevelAdditive(inLevel);
	}

	/// <summary>
	/// Called by the first manager of the new level once it is up.
	/// </summary>
	public static void DestroyLoadScreen()
	{
		if (mLoadScreen != null)
		{
			Object.Destroy(mLoadScreen);
		}
		mLoadScreen = null;
	}

	public static bool IsResetEnabled()
	{
		return mResetLevel != null;
	}

	public static void ProcessReset()
	{
		string level = mResetLevel;
		mResetLevel = null;
		Load(level);
	}

	private static void Load(string inLevel)
	{
		mLastLevel = pCurrentLevel;
		// The load screen stays up through the load until the new level destroys it.
		if (mLoadScreen == null)
		{
			mLoadScreen = new GameObject("LoadScreen");
			Object.DontDestroyOnLoad(mLoadScreen);
		}
		Application.LoadLevel(inLevel);
	}
}
