/*
 * After RecordClickTime, HasTimeElapsed stays false for 28 frames, and also whenever the Wii
 * loading screen is active.
 */
using UnityEngine;

public class DelayInput : MonoBehaviour
{
	private const int FRAMES_TO_SKIP = 28;
	private static int mEndFrame = 0;
	
	public static void RecordClickTime ()
	{
		mEndFrame = Time.frameCount + FRAMES_TO_SKIP;
	}
	
	public static bool HasTimeElapsed ()
	{
		if (Time.frameCount > mEndFrame && !WiiLoadingScreen.pActive)
			return true;
		
		return false;
	}
}
