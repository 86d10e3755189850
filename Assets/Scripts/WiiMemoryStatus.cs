/*
 * Persists across scene loads and writes memory allocation info when the DumpMemoryStats button is
 * released.
 */
using UnityEngine;

public class WiiMemoryStatus : MonoBehaviour 
{
	/// <summary>
	/// Static, so setting it false stops dumps for every instance.
	/// </summary>
	static public bool mEnabled = true;

	void Awake()
	{
		DontDestroyOnLoad( this );
	}
	
	void Update() 
	{
		if (mEnabled)
		{		
			if (Input.GetButtonUp("DumpMemoryStats")) 
			{
				// NOTE - This API is Wii specific.
				WiiPerf.WriteMemoryAllocationInfo();				
			}
		}
	}
}
