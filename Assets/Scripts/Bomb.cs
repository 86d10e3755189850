/*
 * Forwards trigger enter and exit events, with itself as the second argument, to mOwner; events
 * are dropped while mOwner is null.
 */
using UnityEngine;

public class Bomb : PowerupRender
{
	
	void OnTriggerEnter(Collider inColl)
	{
		if (mOwner == null)
			return;
		
		mOwner.OnEnterTrigger(inColl, this);
	}
	
	void OnTriggerExit(Collider inColl)
	{
		if (mOwner == null)
			return;
		
		mOwner.OnExitTrigger(inColl, this);
		
	}
}
