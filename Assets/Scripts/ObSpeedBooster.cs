/*
 * Speeds up a kart whose chassis-layer collider enters this trigger, using the PhysCar on the
 * collider's grandparent. A nonzero _Duration hands the boost to ApplyBoost. A zero _Duration
 * applies one forward impulse. A boost sound plays for human karts whose pCurrentPowerUpOnMe
 * differs from the enum default.
 */
using UnityEngine;

public class ObSpeedBooster : MonoBehaviour
{
	public float _Force    = 15000.0f;
	public float _Duration = 2.0f;
	
	void OnTriggerEnter(Collider inColl)
	{
		GameObject _GameObject = inColl.gameObject;
		
		if(_GameObject.layer == GameUtilities.mChassisMask)
		{
			Transform _Parent = inColl.gameObject.transform.parent.parent;
			// Unlike the ramp trigger, this searches only the grandparent itself, not its
			// children.
			PhysCar _Driver = _Parent.GetComponent(typeof(PhysCar)) as PhysCar;	
			if(_Driver != null)
			{
				if(_Duration != 0f)
				{
					_Driver.ApplyBoost(_Force ,_Duration);		
				}
				else
				{
					// Scaling the impulse by mass makes the velocity change equal _Force whatever
					// the kart weighs.
					_Driver.rigidbody.AddForce(_Driver.transform.forward * _Driver.rigidbody.mass * _Force, ForceMode.Impulse);
				}
				
				if(SoundManager.pInstance != null && _Driver.pType == Vehicle.Type.USER && _Driver.pCurrentPowerUpOnMe != default(PowerupType))
			    {
			        SoundManager.pInstance.PlayGameplaySound(SoundType.TRACK_BOOST, _Driver.pPlayerId);
			    }
			}
			else
			{
				Debug.LogError("ObSpeedBooster:OnTriggerEnter could not find PhysCar ");				
			}
		}
	}
}
