using UnityEngine;

/// <summary>
/// Writes to the engine log and, once a UiDebugLog has registered itself as pLogObject, to its
/// on-screen log through OnWriteLine.
/// </summary>
public static class UtDebug
{
	private static GameObject mLogObject = null;

	public static GameObject pLogObject
	{
		get { return mLogObject; }
		set { mLogObject = value; }
	}

	public static void Assert(bool inCondition, object inMessage)
	{
		if (!inCondition)
		{
			LogError("Assert failed: " + inMessage);
		}
	}

	public static void Log(object inMessage)
	{
		Debug.Log(inMessage);
		WriteLine(inMessage);
	}

	public static void LogWarning(object inMessage)
	{
		Debug.LogWarning(inMessage);
		WriteLine(inMessage);
	}

	public static void LogError(object inMessage)
	{
		Debug.LogError(inMessage);
		WriteLine(inMessage);
	}

	private static void WriteLine(object inMessage)
	{
		if (mLogObject != null)
		{
			mLogObject.SendMessage("OnWriteLine", inMessage, SendMessageOptions.DontRequireReceiver);
		}
	}
}
