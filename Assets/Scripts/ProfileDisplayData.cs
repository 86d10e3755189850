/// <summary>
/// Holds one display name per save slot and exposes a static instance that callers both set and
/// read.
/// </summary>
[System.Serializable]
public class ProfileDisplayData
{
	private static ProfileDisplayData mInstance = null;
	private string[] mDisplayNames = new string[WiiManager.NUM_SLOTS];
	
	public static ProfileDisplayData pInstance
	{
		get { return mInstance; }
		set { mInstance = value; }
	}
	
	public string[] pDisplayNames
	{
		get { return mDisplayNames; }
	}

}
