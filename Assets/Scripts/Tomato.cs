/*
 * Tomato powerup: Use gathers karts with GetKarts and hands them, the duration, the pooled object
 * and the fade delay to that object's TomatoSplat. The powerup finishes at once and the splat
 * carries on. When there are no karts, the pooled slot goes back to PrefabManager before Done.
 */
using System.Collections.Generic;
using UnityEngine;

public class Tomato : Powerup {
	public float _FadeoutStartDelay = 5.0f;
	public Tomato():base() { }
	
	public override void Init ()
	{
		base.Init ();
		mType = PowerupType.TOMATO;
		mUsesExternalObject = true;
	}
	
	public override void Use (Transform obj)
	{
		if (mUsed == true)
			return;
		
		base.Use(obj);
		
		List<PhysCar> karts = GetKarts();
		
		if (karts == null || karts.Count == 0) {
			PrefabManager.pInstance.Done(mType, mPrefab);
			Done ();
			return;
		}
		
		if (mPrefab == null) {
			Debug.LogError("mPrefab is null for : " + mType);
			Done();
			return;
		}
		Transform tomatoSplatTransform = mPrefab._Transform;
		TomatoSplat tomatoSplat = tomatoSplatTransform.GetComponent(typeof(TomatoSplat)) as TomatoSplat;
		
		if (tomatoSplat != null) {
			// Done runs before Activate, so the splat works on after this powerup has finished.
			Done();
			tomatoSplat.Activate(karts, _Duration, mPrefab, _FadeoutStartDelay);
			if (SoundManager.pInstance != null && pPhysCar.pType == Vehicle.Type.USER) {
				SoundManager.pInstance.PlayPowerupFeedback(true);
			}
		} else {
			Done();
			Debug.LogError("Could not find TomatoSplat script.");
		}
		
	}
}
