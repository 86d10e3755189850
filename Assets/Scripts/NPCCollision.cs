/*
 * Plays the snowman particle effect, with the optional clip, at the first contact point when a
 * vehicle-layer object hits this one.
 */
using UnityEngine;

public class NPCCollision : MonoBehaviour
{	
	public AudioClip _CollisionAudio;
	
	void OnCollisionEnter(Collision coll)
	{
		if(ParticleManager.pInstance != null && coll.gameObject.layer == GameUtilities.mVehicleMask)
		{
			PhysCar physCar = coll.gameObject.GetComponent(typeof(PhysCar)) as PhysCar;
			// Only players below PlayerManager.pNumPlayers get an effect, since ParticleManager
			// fills its per-player slots only up to that count.
			if(physCar != null && physCar.pPlayerId < PlayerManager.pNumPlayers)
			{
				Vector3 partPos = coll.contacts[0].point;
				ParticleManager.pInstance.PlayParticle(	ParticleManager.ParticleFor.SNOWMAN,
														partPos,
														(int)physCar.pPlayerId,
														0.5f,
														_CollisionAudio);
			}
		}
	}
}
