/*
 * A single static switch, pGlobalActive, shared by every ObClickable; it starts true.
 */
using UnityEngine;

public class ObClickable : MonoBehaviour
{
	static bool mGlobalActive = true;

	public static bool pGlobalActive
	{
		get { return mGlobalActive; }
		set { mGlobalActive = value; }
	}
}
