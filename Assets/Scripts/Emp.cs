/*
 * An area powerup that hits every other car with a chassis collider within _RadiusDamageRange of
 * the user. A target with a shield loses the shield instead, a target with any other powerup on it
 * is skipped, and the rest get PowerupReset with this type. The blast effect plays through a
 * coroutine that tints it, aligns it to the ground and keeps it over the user for 0.8 seconds
 * before hiding it. Use calls Done right after the blast, which disables this component and
 * returns the prefab to PrefabManager.
 */
using UnityEngine;
using System.Collections;

public class Emp : Powerup 
{
	public float	_RadiusDamageRange = 5.0f;
	
	public float	mAccumTime		 = 0.0f;
	
	public override void Init()
	{
		base.Init();
		mType= PowerupType.EMP;
		
		if(PrefabManager.pInstance == null)
		{
			return;
		}
		
		// This step is skipped when PrefabManager is missing, leaving the flag as base.Init set
		// it.
		mUsesExternalObject = true;
	}
	
	public override void Use(Transform inObj)
	{
		if(mPhysCar == null || mUsed == true)
		{
			return;
		}
		
		Transform blastEffect = null;
		
		// mAccumTime is the coroutine's clock, so it is reset here before each blast starts.
		mAccumTime = 0.0f;
		
		if(mPrefab != null)
		{
			blastEffect = mPrefab._Transform;
		}
		
		if(blastEffect != null)
		{
			blastEffect.gameObject.SetActiveRecursively(true);
			StartCoroutine(PlayBlastEffect(blastEffect.gameObject, 0.8f));
		}
		
		Collider[] colliders = Physics.OverlapSphere(mPhysCar.transform.position, _RadiusDamageRange,
		                                             1 << GameUtilities.mChassisMask);
			
		foreach (Collider hit in colliders)
		{ 
			PhysCar phyCar = hit.transform.root.GetComponent(typeof(PhysCar)) as PhysCar;
	
			if(phyCar == null || phyCar == mPhysCar)
			{
				continue;
			}
			else
			{
				if(phyCar.pCurrentPowerUpOnMe == PowerupType.SHIELD)
				{
					phyCar.pPowerupManager.Remove();
				}
				else
				{
					if(phyCar.pCurrentPowerUpOnMe != PowerupType.NONE)
					{
						continue;
					}
					
					phyCar.PowerupReset(false, pType);
				}
			}
	    }
		
		base.Use(inObj);	

		Done();		
		
		if(SoundManager.pInstance != null)
		{
			if(mPhysCar.pType == Vehicle.Type.USER)
			{
				SoundManager.pInstance.PlayPowerupSound(PowerupType.EMP, mPhysCar.pPlayerId, 0, false);
				SoundManager.pInstance.PlayPowerupFeedback(true);
			}
		}
	}
	
	public override void Done()
	{
		base.Done();
	    base.enabled = false;
		PrefabManager.pInstance.Done(PowerupType.EMP, mPrefab);
	}
	
	public IEnumerator PlayBlastEffect(GameObject inBlastObj, float inTime)
	{
		if(inBlastObj != null)
		{
			Transform groundEff = GameUtilities.FindChildRecursively(inBlastObj.transform, "EmpGround");
			Transform dustEff = GameUtilities.FindChildRecursively(inBlastObj.transform, "Wave");
			
			if(groundEff != null)
			{
				GameUtilities.SetMaterialColours(groundEff, LevelManager.pInstance._EmpGrndWaveColor, "_TintColor");
			}
			
			if(dustEff != null)
			{
				GameUtilities.SetMaterialColours(dustEff, LevelManager.pInstance._EmpDustWaveColor, "_TintColor");
			}
			
			
			if(inBlastObj.animation != null)
			{
				inBlastObj.animation.Stop();
				inBlastObj.animation.Stop("Take 001");
				inBlastObj.animation.Play("Take 001");
				// ClampForever holds the clip's last frame instead of looping.
				inBlastObj.animation["Take 001"].wrapMode = WrapMode.ClampForever;
				
			}
			
			int layerMask = ~(1 << GameUtilities.mIgnoreRayCastMask);
		
			RaycastHit hit;
			Vector3 start = mPhysCar.gameObject.transform.position;
			Vector3 direction = new Vector3(0.0f, -1.0f, 0.0f);
			
			if (Physics.Raycast(start, direction, out hit, 100.0f, layerMask))
			{
				// Tilts the effect so its up axis matches the surface normal under the car, found
				// by a 100-unit downward ray that ignores the mIgnoreRayCastMask layer.
				inBlastObj.transform.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
			}
			
			while(mAccumTime < inTime)
			{
				inBlastObj.transform.position = mPhysCar.transform.position + Vector3.up * 0.5f;
				mAccumTime += Time.deltaTime;
				yield return 0;
			}
			
			inBlastObj.SetActiveRecursively(false);
			inBlastObj.transform.parent = PrefabManager.pInstance.pPowerupsInGame;
		}	
	}
}
