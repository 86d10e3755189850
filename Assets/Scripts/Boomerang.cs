using UnityEngine;
using System.Collections.Generic;

public class Boomerang : Powerup
{
	/// <summary>
	/// Number of missiles fired so far; mCount is how many the red shell prefab holds.
	/// </summary>
	private int mUsedCount					= 0;
	public int pUsedCount					{	get{	return mUsedCount;	}}
	
	class K9MissleInfo
	{
		public K9Missile	mMissile;
		public Vector3		mLocalPositon;
	};
	
	List<K9MissleInfo>	mMissileList;
	
	int					mCount				= 0;
	public int pCount						{	get { return mCount; }	}
	
	Transform			mRedShellParent		= null;
	int					mDisableCount		= 0;
	private float		mDuration			= 1.0f;
	
	public override void Init()
	{
		base.Init();
		
		mDuration		= _Duration;
		mMissileList	= new List<K9MissleInfo>(3);
		mType			= PowerupType.BOOMERANG;
		
		// Without the prefab, mCount stays 0, so Use only logs and returns.
		if(PrefabManager.pInstance == null || PrefabManager.pInstance._RedShell == null)
		{
			return;
		}
		
		// Create RedShell
		mRedShellParent = Instantiate(PrefabManager.pInstance._RedShell, Vector3.up * -1000.0f, Quaternion.identity) as Transform;
		mRedShellParent.name = "RedShell_" + transform.root.name;
		mRedShellParent.parent = PrefabManager.pInstance.pPowerupsInGame;
		
		// Initialize all missiles
		Component[] lMissiles = mRedShellParent.GetComponentsInChildren(typeof(K9Missile));
		mCount = lMissiles.Length;
		
		foreach (K9Missile lMissile in lMissiles)
		{
			K9MissleInfo lMissileInfo = new K9MissleInfo();
			lMissileInfo.mMissile = lMissile;
			// Kept so Reset can put each missile back in its slot on the shell.
			lMissileInfo.mLocalPositon = lMissile.transform.localPosition;
			
			mMissileList.Add ( lMissileInfo );
		}
		
		// Disable RedShell
		mRedShellParent.gameObject.SetActiveRecursively(false);
		
		// Set Default Value
		mUsedCount		= 0;
	}
	
	public override void Use(Transform obj)
	{
		// Because its limited by the number of collectibles only used by the AI for now,
		// Set the duration just in case it's a boomerang collected by the player.
		_Duration = float.MaxValue;
		
		// Check if we have anything to use
		if(mPhysCar == null || mUsedCount >= mCount)
		{
			UtDebug.LogError(" xxxxxxxxx No Power up: " + mType + " Count: " + mCount + " used: " + mUsedCount);
			return;
		}
		
		// Get the Target, if we are in pos 1, send it to the player behind us.
		int nextPos			= mPhysCar.pPosition - 1; bool goBack = false;
		if(nextPos <= 0) 	{	nextPos = 2; goBack = true;	}
		
		PhysCar target		= GetValidTarget(nextPos, goBack);
		if(target == null)
		{	// Otherwise select the one in the front
			nextPos			= mPhysCar.pPosition + 1;
			goBack			= !goBack;
		}
		
		// When the first lookup found a target, this repeats it and gives the same result.
		target				= GetValidTarget(nextPos, goBack);
		
		// Get One Missile
		K9Missile	lMissile	= mMissileList[mUsedCount].mMissile;
		
		mUsedCount++;
		
		// Was it the last one?
		if(mUsedCount == mCount)
		{
			Done();								// Yes!
		}
		
		// Detach Missile
		lMissile.transform.parent		= null;
		
		// With no target, the missile gets zero duration and is treated as going back.
		float 		lDuration			= target != null ? mDuration : (float)0.0;
		bool		lGoingBack			= target != null ? target.pPosition < mPhysCar.pPosition : true;
		// And install into kart
		lMissile.Activate(this,
						  lGoingBack,
						  mPhysCar,
						  target,
						  lDuration,
						  mPrefab);
		
		if(SoundManager.pInstance != null && mPhysCar.pType == Vehicle.Type.USER)
		{	
			SoundManager.pInstance.PlayPowerupSound(PowerupType.BOOMERANG,
													mPhysCar.pPlayerId,
													0,
													false);
			SoundManager.pInstance.PlayPowerupFeedback(true);
		}
	}
	
	public override void Done()
	{
		mPhysCar.pPowerupManager.RemoveFromList();
		OnRemove();
		base.Done();
	}
	
	public override void OnPowerupPickedUp()
	{
		// Attach the redShell to the kart so that it moves around
		mRedShellParent.parent = mPhysCar.transform;
		
		// Enable RedShell
		mRedShellParent.gameObject.SetActiveRecursively(true);
		mRedShellParent.localPosition	= Vector3.zero;
		mRedShellParent.localRotation	= Quaternion.identity;
	}
	
	/// <summary>
	/// Each missile reports here when finished; once all mCount have reported, the shell is reset.
	/// </summary>
	public override void ExternalObjectDone(MonoBehaviour inCaller)
	{
		mDisableCount++;
		if(inCaller != null)
		{
			inCaller.enabled				= false;
			inCaller.transform.parent		= mRedShellParent;
		}
		
		if(mDisableCount == mCount)
		{
			Reset();
		}
	}
	
	public void Reset()
	{
		for(int i = 0; i < mCount; i++)
		{
			mMissileList[i].mMissile.transform.parent		= mRedShellParent;
			mMissileList[i].mMissile.transform.localPosition= mMissileList[i].mLocalPositon;
			mMissileList[i].mMissile.enabled				= false;
		}
		
		mDisableCount											= 0;
		mUsedCount												= 0;
		
		mRedShellParent.gameObject.SetActiveRecursively(false);
		
		mRedShellParent.parent									= PrefabManager.pInstance.pPowerupsInGame;
		mRedShellParent.localPosition							= Vector3.up * -10000.0f;
		mRedShellParent.localRotation							= Quaternion.identity;
		
		PrefabManager.pInstance.Done(pType, mPrefab);
	}
	
	public override void OnPowerupRemoved()
	{
		base.OnPowerupRemoved();
		// Resets now if nothing was fired; otherwise only if every missile has already finished,
		// else ExternalObjectDone resets later.
		if(mUsed == false && mUsedCount == 0)
		{
			Reset();
		}
		else if(mDisableCount == mCount)
		{
			Reset();
		}
	}
	
	private PhysCar GetValidTarget(int inPos, bool inBackWard)
	{
		PhysCar target = null; 
		// Backward steps go to larger position numbers and forward steps to smaller ones; the walk
		// stops at 0 or past the last place.
		while (target == null && inPos > 0 && inPos <= LevelManager.pAllPhysCars.Count)
		{
			target		= GetPlayerAtPosition(inPos);
			if(inBackWard == true)
			{
				inPos++;
			}
			else
			{
			 	inPos--;
			}
		}
		
		return target;
	}
}
