/*
 * Picks random powerup types by race position. Three position bands each keep a fixed allowed list
 * and a working copy, and GetRandomPowerup draws from the working copy. PrefabManager removes a
 * type from every working copy when its pool empties. When a slot returns, Add puts the type back,
 * but only into bands that allow it. Reset copies the allowed lists again. A lazily created
 * singleton serves all callers.
 */
using System.Collections.Generic;
using UnityEngine;

public class AllowedPowerups {
	public List<PowerupType> _powerups = null;
	public AllowedPowerups () {
		_powerups = new List<PowerupType>();
	}
}

public class WeightedPowerups {
	private const int mNumPlayers = 6;
	/// <summary>
	/// Number of position bands.
	/// </summary>
	private const int mLength = 3;
	
	private AllowedPowerups[] mAllowedPowerups = null;
	private AllowedPowerups[] mBufferedPowerups = null;
	
	private static WeightedPowerups mInstance = null;
	
	public static WeightedPowerups pInstance {
		get {
			if (mInstance == null) {
				mInstance = new WeightedPowerups();
			}
			return mInstance;
		}
	}
	
	public WeightedPowerups () {
		SetupPowerups();
	}
	
	private void SetupPowerups () {
		mAllowedPowerups = new AllowedPowerups[mLength];
		mBufferedPowerups = new AllowedPowerups[mLength];
		
		// Band 0 serves positions 1–2, band 1 positions 3–4, and band 2 positions 5 and above, per
		// GetIndex.
		for(int i=0; i<mLength; i++) {
			if (mAllowedPowerups[i] == null) {
				mAllowedPowerups[i] = new AllowedPowerups();
			}
			if (mBufferedPowerups[i] == null) {
				mBufferedPowerups[i] = new AllowedPowerups();
			}
			switch(i) {
				case 0:
					//position filled is 1,2
					mAllowedPowerups[i]._powerups.Add(PowerupType.K9MISSILE);
					mAllowedPowerups[i]._powerups.Add(PowerupType.FAKE_POWERUP);
					mAllowedPowerups[i]._powerups.Add(PowerupType.TOMATO);
					mAllowedPowerups[i]._powerups.Add(PowerupType.SHIELD);
					mAllowedPowerups[i]._powerups.Add(PowerupType.OIL_SPILL);
					mAllowedPowerups[i]._powerups.Add(PowerupType.EMP);
					break;
				case 1:
					mAllowedPowerups[i]._powerups.Add(PowerupType.DRAGON);
					mAllowedPowerups[i]._powerups.Add(PowerupType.WHIRL_WIND);
					mAllowedPowerups[i]._powerups.Add(PowerupType.LIGHTNING);
					mAllowedPowerups[i]._powerups.Add(PowerupType.FAKE_POWERUP);
					mAllowedPowerups[i]._powerups.Add(PowerupType.TOMATO);
					mAllowedPowerups[i]._powerups.Add(PowerupType.SHIELD);
					mAllowedPowerups[i]._powerups.Add(PowerupType.OIL_SPILL);
					mAllowedPowerups[i]._powerups.Add(PowerupType.EMP);
					mAllowedPowerups[i]._powerups.Add(PowerupType.BOXING_GLOVE);
					break;
				case 2:
					//position filled is 5,6
					mAllowedPowerups[i]._powerups.Add(PowerupType.DRAGON);
					mAllowedPowerups[i]._powerups.Add(PowerupType.WHIRL_WIND);
					mAllowedPowerups[i]._powerups.Add(PowerupType.K9MISSILE);
					mAllowedPowerups[i]._powerups.Add(PowerupType.LIGHTNING);
					mAllowedPowerups[i]._powerups.Add(PowerupType.TOMATO);
					mAllowedPowerups[i]._powerups.Add(PowerupType.FROST_BLOCK);
					mAllowedPowerups[i]._powerups.Add(PowerupType.EMP);
					mAllowedPowerups[i]._powerups.Add(PowerupType.BOXING_GLOVE);
					mAllowedPowerups[i]._powerups.Add(PowerupType.BOOMERANG);
					break;
			}
		}
		// Fills the working copies from the allowed lists.
		Reset ();
	}
	
	public PowerupType GetRandomPowerup (int playerPos) {
		int index = GetIndex (playerPos);
		if (index >= 0 && index < mBufferedPowerups.Length) {
			// Random.Range with ints excludes the upper bound, so each entry is equally likely.
			// For example, band 1's nine entries each have a 1/9 chance.
			return mBufferedPowerups[index]._powerups[UnityEngine.Random.Range(0, mBufferedPowerups[index]._powerups.Count)];
		} else {
			Debug.LogWarning("Index outof range. Returning default value. playerPos : " + playerPos);
		}
		// Reached only when the band index is out of range.
		return PowerupType.TOMATO;
	}
	
	public void Add (PowerupType type) {
		if (mAllowedPowerups == null) {
			return;
		}
		
		for (int i=0; i < mAllowedPowerups.Length; i++) {
			// A type goes back only into bands whose allowed list has it. For example, DRAGON
			// returns to bands 1 and 2, not band 0.
			for (int j=0; j < mAllowedPowerups[i]._powerups.Count; j++) {
				if (mAllowedPowerups[i]._powerups[j] == type) {
					if(!IsDuplicate (type, i)) {
						mBufferedPowerups[i]._powerups.Add (type);
					}
				}
			}
		}
	}
	
	public void Remove (PowerupType type) {
		if (mAllowedPowerups == null || mBufferedPowerups == null) {
			return;
		}
		
		for (int i=0; i < mBufferedPowerups.Length; i++) {
			// Each band holds a type at most once, because the allowed lists have no repeats and
			// Add skips duplicates. So skipping the element after a removal misses no match.
			for (int j=0; j < mBufferedPowerups[i]._powerups.Count; j++) {
				if (mBufferedPowerups[i]._powerups[j] == type) {
					mBufferedPowerups[i]._powerups.RemoveAt (j);
				}
			}
		}
	}
	
	private bool IsDuplicate (PowerupType type, int index) {
		for (int i=0; i < mBufferedPowerups[index]._powerups.Count; i++) {
			if (mBufferedPowerups[index]._powerups[i] == type) {
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Clears the working copies, then copies the allowed lists back in order.
	/// </summary>
	public void Reset () {
		if (mBufferedPowerups == null) {
			return;
		}
		
		for (int i=0; i<mBufferedPowerups.Length; i++) {
			mBufferedPowerups[i]._powerups.Clear();
		}
		
		for (int i=0; i < mAllowedPowerups.Length; i++) {
			for (int j=0; j < mAllowedPowerups[i]._powerups.Count; j++) {
				mBufferedPowerups[i]._powerups.Add( mAllowedPowerups[i]._powerups[j] );
			}
		}
	}
	
	public void Flush () {
		if (mBufferedPowerups == null) {
			return;
		}
		
		for (int i=0; i < mBufferedPowerups.Length; i++) {
			Debug.LogError("Position : " + i);
			for (int j=0; j < mBufferedPowerups[i]._powerups.Count; j++) {
				Debug.LogError(mBufferedPowerups[i]._powerups[j]);
			}
		}
	}
	
	/// <summary>
	/// Positions 1–2 map to 0, 3–4 to 1, and 5 and above to 2. Zero or negative positions also give
	/// 0.
	/// </summary>
	private int GetIndex (int playerPos) {
		if (playerPos <= 2) {
			return 0;
		}
		else if (playerPos <= 4) {
			return 1;
		} else {
			return 2;
		}
	}
	
	private bool IsAllowed (PowerupType type) {
		// True if any band allows the type.
		for (int i=0; i<mAllowedPowerups.Length; i++) {
			for (int j=0; j < mAllowedPowerups[i]._powerups.Count; j++) {
				if (mAllowedPowerups[i]._powerups[j] == type) {
					return true;
				}
			}
		}
		return false;
	}
}
