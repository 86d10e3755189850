/*
 * Pools powerup objects by type for the scene and exposes itself through a static instance set in
 * Awake. In most modes, Start instantiates _Count inactive copies of each configured prefab under
 * one shared parent. GetInstance then claims the first free slot, Done releases a slot, and Reset
 * returns every slot to the pool. Pool counts are kept in step with WeightedPowerups: a type is
 * removed from the random lists when its last slot is claimed, and added back when one returns. In
 * TIMEATTACK and TIME_TRIALS_CHALLENGE modes no pool is built, and the pooling methods return
 * early with null, false or nothing.
 */
using System;
using UnityEngine;

public sealed class PrefabManager : MonoBehaviour
{
	private static PrefabManager mInstance = null;
	
	[Serializable()]
	public class PowerupInstances {
		public Transform _Prefab = null;
		/// <summary>
		/// Count of slots not handed out. GetInstance decrements it, and Done and
		/// IncreaseAvailableCount raise it, capped at _Count.
		/// </summary>
		public int _Available = 0;
		public PowerupTransforms[] _Transform = null;
		/// <summary>
		/// Entries left at NONE are skipped by Start and Reset.
		/// </summary>
		public PowerupType _Type = PowerupType.NONE;
		public int _Count = 1;
	}
	
	public Transform _Pet = null;
	public PowerupInstances[] _PowerupInstances = null;
	
	public Transform _RedShell = null;
	public Transform _SpeedyLines = null;
	public Transform _StealPowerup = null;
	public Transform _DirtSplat = null;
	
	public GameObject _Hammer = null;
	public GameObject _Cup = null;
	public GameObject _Halo = null;
	
	// Cached
	private Transform mPowerupsInGame = null;
	
	public static PrefabManager pInstance { get { return mInstance; } }
	public Transform pPet { get { return _Pet; } }
	public Transform pPowerupsInGame { get { return mPowerupsInGame; } }
	
	private void Awake ()
	{
		mInstance = this;
	}
	
	private void Start ()
	{
		// In the two time modes nothing is built. The other pooling methods also return early in
		// these modes, so the empty _Transform arrays are never read.
		if (GameManager.pGameMode == GameModes.TIMEATTACK ||
			GameManager.pGameMode == GameModes.TIME_TRIALS_CHALLENGE) {
			return;
		}
		enabled = false;
		
		if (mPowerupsInGame == null) {
			GameObject go = new GameObject("PowerUpsInGameNew");
			mPowerupsInGame = go.transform;
		}
		
		if (WeightedPowerups.pInstance == null) {
		}
		
		foreach (PowerupInstances powerupInstance in _PowerupInstances) {
			if (powerupInstance._Type == PowerupType.NONE) {
				continue;
			}
			// With _Count 0 this is an empty array and the loop below makes no copies.
			powerupInstance._Transform = new PowerupTransforms[powerupInstance._Count];
			if (powerupInstance._Count > 0) {
				if (powerupInstance._Prefab == null) {
					Debug.LogError("Prefab not assigned for " + powerupInstance._Type + " in PfPrefabManager");
				}
			}
			powerupInstance._Available = powerupInstance._Count;
			for (int i=0; i<powerupInstance._Count; i++) {
				powerupInstance._Transform[i] = new PowerupTransforms();
				powerupInstance._Transform[i]._Transform = Instantiate(powerupInstance._Prefab) as Transform;
				// Names copies by type and slot, e.g. "TOMATO - 0".
				powerupInstance._Transform[i]._Transform.name = powerupInstance._Type + " - " + i;
				powerupInstance._Transform[i]._Transform.parent = mPowerupsInGame;
				// Copies start inactive, children included, until a powerup activates one.
				powerupInstance._Transform[i]._Transform.gameObject.SetActiveRecursively(false);
			}
		}
		
	}
	
	public PowerupTransforms GetInstance (PowerupType type, int position) {
		if(GameManager.pGameMode == GameModes.TIMEATTACK ||
			GameManager.pGameMode == GameModes.TIME_TRIALS_CHALLENGE) {
			return null;
		}
		
		foreach (PowerupInstances powerupInstance in _PowerupInstances) {
			if (powerupInstance._Type == type) {
				// A prefab with no free count means every slot should already be out, so the
				// search stops and null is returned.
				if (powerupInstance._Available == 0 && powerupInstance._Prefab != null) {
					Debug.LogError("Possible bug. Count is zero but is still being requested : " + type + "..." + Time.frameCount);
					break;
				}
				for (int i=0; i<powerupInstance._Count; i++) {
					if (powerupInstance._Transform[i] != null && !powerupInstance._Transform[i]._Active) {
						powerupInstance._Available--;
						powerupInstance._Transform[i]._Active = true;
						// Claiming the last slot removes the type from every position list, so it
						// is not rolled again until Done frees one. Example: with _Count 2, the
						// second claim drops _Available to 0 and removes it.
						if (powerupInstance._Available <= 0) {
							WeightedPowerups.pInstance.Remove(powerupInstance._Type);
						}
						return powerupInstance._Transform[i];
					}
				}
			}
		}
		return null;
	}
	
	/// <summary>
	/// pt may be null; then only the count changes. Only the first matching entry with _Count above
	/// zero is credited.
	/// </summary>
	public void Done (PowerupType type, PowerupTransforms pt) {
		if(GameManager.pGameMode == GameModes.TIMEATTACK ||
			GameManager.pGameMode == GameModes.TIME_TRIALS_CHALLENGE) {
			return;
		}
		
		if(pt != null) {
			pt._Active = false;
		}
		
		foreach (PowerupInstances powerupInstance in _PowerupInstances) {
			if( powerupInstance._Type == type && powerupInstance._Count > 0) {
				powerupInstance._Available++;
				if (powerupInstance._Available > powerupInstance._Count) {
					powerupInstance._Available = powerupInstance._Count;
				}
				// Rising from 0 to 1 means GetInstance had removed the type, so it is re-added.
				// Higher counts are already listed.
				if(powerupInstance._Available == 1) {
					if(WeightedPowerups.pInstance != null) {
						WeightedPowerups.pInstance.Add(powerupInstance._Type);
					} else{
						Debug.LogError("WeightedPowerups.pInstance is null.");
					}
				}
				break;
			}
		}
	}
	
	public void Reset () {
		if(GameManager.pGameMode == GameModes.TIMEATTACK ||
			GameManager.pGameMode == GameModes.TIME_TRIALS_CHALLENGE) {
			return;
		}
		
		foreach (PowerupInstances powerupInstance in _PowerupInstances) {
			if (powerupInstance._Type == PowerupType.NONE) {
				continue;
			}
			
			// Runs once per non-NONE entry. Repeating it is harmless, because
			// WeightedPowerups.Reset clears and rebuilds the lists each time.
			WeightedPowerups.pInstance.Reset();
			
			powerupInstance._Available = powerupInstance._Count;
			for (int i=0; i<powerupInstance._Count; i++) {
				// Relies on Start having filled _Transform for this entry.
				powerupInstance._Transform[i]._Transform.parent = mPowerupsInGame;
				powerupInstance._Transform[i]._Transform.gameObject.SetActiveRecursively(false);
				powerupInstance._Transform[i]._Active = false;
			}
		}
	}
	
	public bool IsAvailable (PowerupType type) {
		if(GameManager.pGameMode == GameModes.TIMEATTACK ||
			GameManager.pGameMode == GameModes.TIME_TRIALS_CHALLENGE) {
			return false;
		}
		foreach(PowerupInstances powerupInstance in _PowerupInstances) {
			if (powerupInstance._Type == type) {
				// These two types report true whenever configured, whatever _Available holds.
				// Other types need a free slot, and unconfigured types give false.
				if(type == PowerupType.BOOMERANG || type == PowerupType.BOXING_GLOVE) {
					return true;
				}
				return (powerupInstance._Available > 0);
			}
		}
		return false;
	}
	
	public PowerupTransforms[] GetActiveTransforms (PowerupType type) {
		if(GameManager.pGameMode == GameModes.TIMEATTACK ||
			GameManager.pGameMode == GameModes.TIME_TRIALS_CHALLENGE) {
			return null;
		}
		// Stays null when no entry has the type. Otherwise, active slots sit at their own index
		// and free slots are left null.
		PowerupTransforms[] transforms = null;
		foreach(PowerupInstances powerupInstance in _PowerupInstances) {
		if (powerupInstance._Type == type) {
				if (transforms == null) {
					transforms = new PowerupTransforms[powerupInstance._Count];
				}
				for(int i=0; i<powerupInstance._Count; i++) {
					if (powerupInstance._Transform[i]._Active) {
						transforms[i] = powerupInstance._Transform[i];
					}
				}
			}
		}
		return transforms;
	}
	
	public void Flush () {
		// Writes each type's free count to the log at error level.
		foreach(PowerupInstances powerupInstance in _PowerupInstances) {
			Debug.LogError(powerupInstance._Type + " : " + powerupInstance._Available);
		}
	}
	
	/// <summary>
	/// Increases _Available by one, capped at _Count.
	/// </summary>
	public void IncreaseAvailableCount (PowerupType type) {
		if(GameManager.pGameMode == GameModes.TIMEATTACK ||
			GameManager.pGameMode == GameModes.TIME_TRIALS_CHALLENGE) {
			return;
		}
		// Unlike Done, this changes only the count. No _Active flag is cleared and the type is not
		// re-added to WeightedPowerups.
		foreach (PowerupInstances powerupInstance in _PowerupInstances) {
			if (powerupInstance._Type == type) {
				powerupInstance._Available++;
				if (powerupInstance._Available > powerupInstance._Count) {
					powerupInstance._Available = powerupInstance._Count;
				}
				break;
			}
		}
	}
}
