/*
 * Moves a kart entering this trigger to the position and rotation of _TeleportToTransform, then
 * plays a teleport sound for user karts.
 */
using UnityEngine; using System.Reflection; using System.Collections.Generic; using System.Collections;

// For shortcut
public class Teleport : MonoBehaviour {
	/// <summary>
	/// Destination pose to copy; if null, entering karts are left where they are.
	/// </summary>
	public Transform _TeleportToTransform;

	// Trigger function - Called when some other gameobject collides triggers this.
	void OnTriggerEnter(Collider inColl)	{
		// Take shortcut
		if (_TeleportToTransform != null) {
			// Transform reference
			Transform lTransform = inColl.transform.root;
			if (lTransform != null) {
				// Get physcar script
				PhysCar lPhysCar = lTransform.GetComponent(typeof(PhysCar)) as PhysCar;
				if (lPhysCar != null) {
					// With no powerup active and pDragon set, only pDragon is moved; otherwise the
					// kart's root transform is moved.
					if (lPhysCar.pCurrentPowerUpOnMe == PowerupType.NONE && lPhysCar.pDragon != null) {
						lPhysCar.pDragon.position = _TeleportToTransform.position;
						lPhysCar.pDragon.rotation = _TeleportToTransform.rotation;
					} else {
						lTransform.position = _TeleportToTransform.position;
						lTransform.rotation = _TeleportToTransform.rotation;
					}
					// The sound needs a SoundManager instance and plays only for the user's kart.
					if (SoundManager.pInstance != null && lPhysCar.pType == Vehicle.Type.USER) {
						SoundManager.pInstance.PlayGameplaySound(SoundType.TELEPORT_GO, lPhysCar.pPlayerId);
					}
				}
			}
		}
	}
}
