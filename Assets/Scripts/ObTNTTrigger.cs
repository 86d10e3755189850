/*
 * Tests whether the entering collider is on the chassis layer, and takes no action in either case.
 */
using UnityEngine;

public class ObTNTTrigger : MonoBehaviour 
{
	void OnTriggerEnter(Collider inColl)
	{
		GameObject _GameObject = inColl.gameObject;
		
		if(_GameObject.layer == GameUtilities.mChassisMask)
		{
		}
	}
}
