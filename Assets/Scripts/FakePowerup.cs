/*
 * A powerup that drops a decoy FakePowerupObj on the track. Use places the object at the car's
 * previous waypoint, raised by _Height, gives it the car and this powerup, activates it and ends
 * the powerup at once.
 */
using UnityEngine;

public class FakePowerup : Powerup 
{
	public float	_Height		= 1.0f;
	
	public override void Init()
	{
		base.Init();
		mType = PowerupType.FAKE_POWERUP;
		mUsesExternalObject = true;
	}
	
	public override void Use(Transform obj)
	{
		if(mUsed == true)
		{
			return;
		}

		if(mPrefab == null)
		{
			Debug.LogError("mPrefab is null for..." + mType);
			Done();
			return;
		}
		
		base.Use(obj);
		
		FakePowerupObj sc = null;
		
		if(PrefabManager.pInstance != null)
		{
			Transform tempGhost = mPrefab._Transform;
			
			if(tempGhost != null)
			{
				sc = tempGhost.GetComponent(typeof(FakePowerupObj)) as FakePowerupObj;
		
				if(sc != null)
				{
					// Using the previous waypoint rather than the car's own position puts the
					// decoy on the route behind it.
					Vector3 pos = mPhysCar.GetWayPointAt(mPhysCar.pPrevWaypointIdx);
					pos.y += _Height;
					sc.transform.position = pos;
					
					sc.SetParam(mPhysCar, this);
					sc.Activate(mPrefab);
					
					if(SoundManager.pInstance != null)
					{
						if(mPhysCar != null)
						{
							if(mPhysCar.pType == Vehicle.Type.USER)
							{
								SoundManager.pInstance.PlayPowerupFeedback(true);
							}
						}
					}
				}
				else
				{
					Debug.LogError("Could not find ObPickups script for FakePowerup.");
				}
			}
		}
		
		Done();
	}	
		
	public override void Done()
	{
		base.Done();
	}
}
