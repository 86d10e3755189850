/*
 * Handles a coin or power-up that a kart collects on contact and that reappears later. Start
 * stores the spawn point and the rotation script, and draws a respawn delay. OnTriggerEnter
 * collects the pickup: it notifies the PhysCar, hides the renderer and moves the pickup far away.
 * While the renderer is hidden, Update counts toward mRespawnDelay and restores it 0.5 units above
 * the spawn point. Visibility callbacks pause the rotation script while the pickup is off screen.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ObPickups : MonoBehaviour 
{
	public enum Type
	{
		JSCOIN  = 0,
		POWERUP = 1,
		END     = 2,
	};
	
	public Type _Type = Type.END;
	
	private float   mElapsedTime = 0f;
	private float   mRespawnDelay = 0f;
	private ObRotate mRotateScript;
	private Vector3 mStartPosition = Vector3.zero;
	
	/// <summary>
	/// Lets other code reset or advance the respawn countdown.
	/// </summary>
	public float pElapsedTime
	{
		set { mElapsedTime = value;}
	}
	
	void Start () 
	{
		// With integer arguments Random.Range excludes the maximum, so the delay is a whole number
		// from 10 to 19 seconds.
		mRespawnDelay = Random.Range(10,20);
		mStartPosition = transform.position;
		mRotateScript = GetComponent(typeof(ObRotate)) as ObRotate;
	}
	
	void OnBecameVisible()
	{ 
		if(mRotateScript != null)
		{
			mRotateScript.enabled = true;
		}
	}
	
	void OnBecameInvisible()
	{ 
		if(mRotateScript != null)
		{
			mRotateScript.enabled = false;
		}
	} 
	
	void Update()
	{
		// A hidden renderer is this component's marker for "collected, waiting to respawn".
		if(renderer.enabled == false)
		{
			mElapsedTime += Time.deltaTime;
			if(mElapsedTime >= mRespawnDelay)
			{
				mElapsedTime          = 0f;
				renderer.enabled      = true;
				// Always offset from the stored spawn point, so repeated respawns do not drift
				// upward.
				transform.position = mStartPosition + Vector3.up * 0.5f;
				
				if(mRotateScript != null)
				{
					mRotateScript.enabled = true;
				}
			}
		}
	}
	
	void OnTriggerEnter(Collider inColl)
	{
		if(inColl.gameObject.layer == GameUtilities.mChassisMask)
		{
			Transform _Transform = inColl.gameObject.transform.root;
			// No pickup happens at all while there is no ParticleManager instance.
			if(ParticleManager.pInstance != null)
			{
				PhysCar _PhysCar = _Transform.GetComponent(typeof(PhysCar)) as PhysCar;
				if(_PhysCar != null)
				{
					if(!_PhysCar.pGameCompleted && !_PhysCar.pIsEliminated)
					{
						bool _IsAllowed = false;
					
						// A power-up is allowed only when the kart has none acting on it and none
						// held. A human kart also needs its game UI present and not showing the
						// random power-up display. Computer karts skip that UI check.
						if(_PhysCar.pCurrentPowerUpOnMe == PowerupType.NONE && _PhysCar.pPowerupManager.pCurrentPowerupType == PowerupType.NONE)
						{
			                if (_PhysCar.pType == Vehicle.Type.USER)
			                {
			                    if (_PhysCar.pUiGameInstance != null && !_PhysCar.pUiGameInstance.IsRandomPowerupVisible())
									_IsAllowed = true;								
			                }
			                else
			                {
			                    _IsAllowed = true;	
			                }
						}
						
						// Coins are always collected; _IsAllowed gates only power-ups.
						if(_Type == Type.JSCOIN || _IsAllowed)
						{
							// Particles and sound are played only for ids below
							// PlayerManager.pNumPlayers.
							if(_PhysCar.pPlayerId < PlayerManager.pNumPlayers)
			                    ParticleManager.pInstance.PlayParticle(ParticleManager.ParticleFor.COLLECT, transform.position, (int)_PhysCar.pPlayerId, 1f, null);

							_PhysCar.OnCollectiblePickup(_Type);
							// Moving far above the track keeps the trigger out of reach until
							// Update restores it.
							transform.position = Vector3.up * 10000;
							renderer.enabled   = false;
							if(mRotateScript != null)
							{
								mRotateScript.enabled = false;
							}
							
							mElapsedTime = 0;
                            if (_PhysCar.pPlayerId < PlayerManager.pNumPlayers && SoundManager.pInstance != null)
                            {
                                SoundManager.pInstance.PlayGameplaySound(SoundType.POWERUP_COLLECT,_PhysCar.pPlayerId);
                            }

						}
					}
				}
			}
		}
	}
}
