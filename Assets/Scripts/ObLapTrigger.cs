/*
 * Checks chassis-layer colliders entering it and only logs errors. It flags an unset _LapPhase and
 * reports a PhysCar found or missing under the collider's grandparent.
 */
using UnityEngine;

public class ObLapTrigger : MonoBehaviour
{
	public LapPhase _LapPhase = LapPhase.END;
	public AudioClip _LapCompleteSound;
	
	void OnTriggerEnter(Collider inColl)
	{
		if(_LapPhase == LapPhase.END)
		{
			Debug.LogError("LapPhase not set to proper value");
		}
		
		GameObject _GameObject = inColl.gameObject;
		
		if(_GameObject.layer == GameUtilities.mChassisMask)
		{
			// Assumes the chassis collider sits two levels below the object holding PhysCar.
			Transform _Parent = _GameObject.transform.parent.parent;
			PhysCar _PhysCar = _Parent.GetComponentInChildren(typeof(PhysCar)) as PhysCar;
			if(_PhysCar != null)
			{
				Debug.LogError("Lap Triggers no  more Needed .. Please remove it");
			}
            else
            {
                Debug.LogError("PhyCar not found");
            }
		}
	}
}
