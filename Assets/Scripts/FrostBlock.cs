/*
 * A powerup that launches a PixieObject at a neighbouring car. Use aims at the car whose position
 * number is one lower than the user's and falls back to the one that is one higher. If the prefab
 * has no PixieObject script, the prefab is hidden and the powerup ends.
 */
using UnityEngine;

public class FrostBlock : Powerup 
{
	public FrostBlock(){}
	// Use this for initialization
	public override void Init()
	{
		base.Init();
		mType = PowerupType.FROST_BLOCK;
		mUsesExternalObject = true;
	}
	
	public override void Use(Transform obj)
	{
		if(mPhysCar == null)
		{
			Debug.LogError("PIXIE : USE :  PhysCar is null"); 
			return;
		}
		
		if(mUsed == true)
		{
			return;	
		}
		
		if(mPrefab == null)
		{
			Debug.LogError("mPrefab is null for : " + mType); 
			Done();
			return;
		}
		
		base.Use(obj);

		Transform tempObj = mPrefab._Transform;
		
		PixieObject sc = tempObj.GetComponent(typeof(PixieObject)) as PixieObject;
		
		if(sc == null)
		{
			tempObj.gameObject.SetActiveRecursively(false);
			
			Debug.LogError("Could not find PixieObject script under Pixie prefab.");
			
			Done();
			return;
		}
		
		PhysCar targetPhysCar = GetPlayerAtPosition(mPhysCar.pPosition - 1);
		
		if(targetPhysCar == null)
		{
			targetPhysCar = GetPlayerAtPosition(mPhysCar.pPosition + 1);
		}
		
		if(SoundManager.pInstance != null)
		{
			if(pPhysCar.pType == Vehicle.Type.USER)
			{
				SoundManager.pInstance.PlayPowerupFeedback(true);
			}
		}
		
		// targetPhysCar can still be null here when neither neighbour exists.
		sc.Activate(targetPhysCar, mPrefab);
		
		Done();
	}
}
