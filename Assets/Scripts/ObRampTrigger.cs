/*
 * Passes ramp events to a kart's PhysCar when the kart's chassis-layer collider is inside or
 * leaving this trigger. The PhysCar is looked up under the collider's grandparent. Both calls
 * happen only when pCurrentPowerUpOnMe differs from the enum's default value. OnTriggerStay calls
 * OnStayRampTrigger each physics step. OnTriggerExit calls OnExitRampTrigger with _DragScale and
 * plays the ramp sound for human karts.
 */
using UnityEngine;

public class ObRampTrigger : MonoBehaviour
{
	public float _DragScale = 0.2f;
	
	void OnTriggerExit(Collider inColl)
	{
		GameObject _GameObject = inColl.gameObject;
		
		if(_GameObject.layer == GameUtilities.mChassisMask)
		{
			// Assumes the chassis collider sits two levels below an object that has PhysCar on
			// itself or a child.
			Transform _Parent = inColl.gameObject.transform.parent.parent;
			PhysCar _PhysCar = _Parent.GetComponentInChildren(typeof(PhysCar)) as PhysCar;
			if(_PhysCar != null)
			{
				// Compares with default(PowerupType), the enum's zero-valued member, rather than a
				// named value.
				if(_PhysCar.pCurrentPowerUpOnMe != default(PowerupType))
				{
					_PhysCar.OnExitRampTrigger(_DragScale);
					if(SoundManager.pInstance != null && _PhysCar.pType == Vehicle.Type.USER)
					{
						SoundManager.pInstance.PlayGameplaySound(SoundType.RAMP, _PhysCar.pPlayerId);
					}
				}
			}
			else
			{
				Debug.LogError("Failed to find PhysCar component.");				
			}
		}
	}
	
	void OnTriggerStay(Collider inColl)
	{
		GameObject _GameObject = inColl.gameObject;
		
		if(_GameObject.layer == GameUtilities.mChassisMask)
		{
			Transform _Parent = inColl.gameObject.transform.parent.parent;
			PhysCar _PhysCar = _Parent.GetComponentInChildren(typeof(PhysCar)) as PhysCar;
			if(_PhysCar != null)
			{
				if(_PhysCar.pCurrentPowerUpOnMe != default(PowerupType))
				{
					_PhysCar.OnStayRampTrigger();
				}
			}
			else
			{
				Debug.LogError("Failed to find PhysCar component.");
			}
		}
	}
	
	
}
