using UnityEngine; using System.Reflection; using System.Collections.Generic; using System.Collections;

// Make the kart spin around and hit other karts and obstacles
public class SpinKart : MonoBehaviour {
	// Trigger function - Called when some other gameobject collides triggers this.
	void OnTriggerEnter(Collider col) {
		if (col.gameObject.layer == GameUtilities.mChassisMask) {
			PhysCar lPhysCar = col.transform.root.GetComponent(typeof(PhysCar)) as PhysCar;
			if (lPhysCar != null) {
				// Does character have a shield
				if (lPhysCar.pCurrentPowerUpOnMe == PowerupType.SHIELD) {
					// Remove shield item
					lPhysCar.pPowerupManager.Remove();
				} else if (lPhysCar.pCurrentPowerUpOnMe == PowerupType.NONE) {
					// To Hack : pysically wrong but desinger's request based, incase we make the spring function f=ma physically correct then we can remove this line 
					lPhysCar.rigidbody.velocity = lPhysCar.rigidbody.velocity/2;		// We need to divide velocity by 2 since spin kart force aint working as expected	
					
					// Make the kart spin
					lPhysCar.HitWithObstacle(true);
					
					// Play the spin sound for the player's kart
					if (SoundManager.pInstance != null && lPhysCar.pType == Vehicle.Type.USER) {
						SoundManager.pInstance.PlayGameplaySound(SoundType.REVERSER, lPhysCar.pPlayerId);
					}
				}
			}
		}
	}
}
