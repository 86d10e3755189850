/*
 * A powerup that fires a K9Missile from the user at a rival chosen by race position. Use picks the
 * first car by position that is not the user, passes it and the prefab to the missile's Activate,
 * then ends the powerup. If no rival exists, the prefab is hidden and handed back to
 * PrefabManager. While the powerup is held, the prefab rides on the car as a child. On removal the
 * missile script is told Done and, if the missile was never fired, the prefab goes back to
 * PrefabManager.
 */
using UnityEngine;

public class BoxingGlove : Powerup 
{
	public BoxingGlove(){}
	// Use this for initialization
	public override void Init()
	{
		base.Init();
		mType = PowerupType.BOXING_GLOVE;
		mUsesExternalObject = true;
	}
	
	public override void Use(Transform obj)
	{
		// This is set before the mUsed check, so it always holds float.MaxValue whenever Activate
		// receives it.
		_Duration = float.MaxValue;
		
		if(mUsed == true)
		{
			return;	
		}
		
		base.Use(obj);
		
		GameObject targetpb = null;
		PhysCar targetPhysCar = null;
		
		//ok so let's just get the car that is in front...
		
		int i = 1;
		
		// Positions are scanned from 1 upward, skipping the user's own position, and the loop
		// stops at the first car found or past the last place.
		while(targetPhysCar == null && (i > 0 && i <= LevelManager.pAllPhysCars.Count))
		{
			if(i == mPhysCar.pPosition)
			{
				i++;
				continue;	
			}
			
			// Example with four cars: if the user is in position 1, i=1 is skipped and the car in
			// position 2 is tried; if the user is in position 3, position 1 is tried first.
			targetPhysCar = GetPlayerAtPosition(i);	
			i++;
		}
		
		if(targetPhysCar == null)
		{
			if(mPrefab != null && mPrefab._Transform != null)
			{
				mPrefab._Transform.gameObject.SetActiveRecursively(false);
				mPrefab._Transform.parent = PrefabManager.pInstance.pPowerupsInGame;
			}
			PrefabManager.pInstance.Done(mType, mPrefab);
			
			Done();
			return;
		}
		
		if(mPrefab == null)
		{
			Debug.LogError("mPrefab is null for : " + mType);
			Done();
			return;
		}
		
		targetpb = targetPhysCar.gameObject;
		
		if(targetpb != null && targetPhysCar != null)
		{
			Vector3 pos = mObject.transform.position;
			
			pos.y += 1.0f; // so that we don't collide with the ground, who knows.
			
			K9Missile sc = null;
			
			if(mPrefab != null)
			{
				Transform tempObj = mPrefab._Transform;
				
				sc = tempObj.GetComponent(typeof(K9Missile)) as K9Missile;
			}
			
			if(sc != null)
			{
				mPrefab._Transform.localPosition = Vector3.zero;
				mPrefab._Transform.parent = PrefabManager.pInstance.pPowerupsInGame;
			
				// The flag is true when the target's position number is lower than the user's.
				sc.Activate(this, (targetPhysCar.pPosition < mPhysCar.pPosition), 
								mPhysCar, targetPhysCar, _Duration, mPrefab);
				
				if(SoundManager.pInstance != null)
				{
					if(mPhysCar != null)
					{
						if(mPhysCar.pType == Vehicle.Type.USER)
						{
							SoundManager.pInstance.PlayPowerupSound(PowerupType.BOXING_GLOVE,
																	mPhysCar.pPlayerId, 0, false);
							SoundManager.pInstance.PlayPowerupFeedback(true);
						}
					}
				}
			}
			else
			{
				Debug.LogError("Could not find BlueShell script under K9Missile prefab");
				DestroyObject(sc.gameObject);
			}
		}
		else
		{
			Debug.LogError("No target found for BlueShell.");
		}

		Done();
	}

	public override void OnPowerupPickedUp() 
	{
		if(mPrefab != null && mPrefab._Transform != null)
		{
			mPrefab._Transform.gameObject.SetActiveRecursively(true);
			mPrefab._Transform.parent = mPhysCar.transform;
			mPrefab._Transform.localPosition = Vector3.zero;
			mPrefab._Transform.localRotation = Quaternion.identity;
		}
	}
	
	public override void OnPowerupRemoved() 
	{
		base.OnPowerupRemoved();
		
		if(mPrefab != null)
		{
			Transform tempObj = mPrefab._Transform;
			
			K9Missile sc = tempObj.GetComponent(typeof(K9Missile)) as K9Missile;
			
			sc.Done();
		}
		
		if(mUsed == false)
		{
			PrefabManager.pInstance.Done(pType, mPrefab);	
		}
	}
}
