/*
 * A powerup that lifts the user's car onto a dragon model that flies along the track's waypoints.
 * Use freezes the car's rigidbody, hides the car except its driver, swaps the follow camera
 * settings and aims the dragon at the next waypoint raised by _Height. Each Update moves the
 * dragon, re-aims it whenever the car's waypoint index changes, and pins the car to the dragon's
 * Chst node. After mDuration seconds the car is released over ground. The dragon then flies on at
 * _BoostSpeed while the car gets a forward impulse each frame, until _FlyAwayDuration passes and
 * Done runs.
 */
using UnityEngine;

public class Dragon : Powerup 
{
	public float	_Speed						= 100.0f;
	public float	_BoostSpeed					= 300.0f;
	public float	_Height						= 5.0f;
	public float	_FlyAwayDuration			= 2.0f;
	public float	_CharacterHeightOffset;
	
	public float	_CharacterDistanceOffsetX	= 1.0f;
	public float	_CharacterDistanceOffsetZ	= 1.0f;
	
	public float	_CamHeight					= 5.0f;
	public float	_CamDisplacement			= 5.0f;
	public float	_CamDistance				= 5.0f;
	
	public float	_ImpulseForce				= 1500.0f;
	private float	_ActualCamHeight;
	private float	_ActualCamDisplacement;
	private float	_ActualCamDistance;
	
	private Vector3			mDestination	= Vector3.zero;
	private Vector3			mDirection		= Vector3.zero;
	
	private int				mCurWayPointIndex;
	private Transform		mCarPosNode;
	
	private Transform		mDragon;
	/// <summary>
	/// True during the carrying phase and false after release, when Update switches to boost speed
	/// and the fly-away timer.
	/// </summary>
	private bool			mTeleporting;
	
	private Quaternion		mStartRotation	= Quaternion.identity;
 	private Quaternion		mEndRotation	= Quaternion.identity;
	
	private float			mRotationSpeed;
	private float			mSpeedFactor;
	private float			mTimeRequired;
	private float			mTimeSinceRotStarted;
	
	private float			mDuration;
	
	public bool pTeleporting
	{
		get
		{
			return mTeleporting;
		}
	}
	
	public override void Init()
	{
		base.Init();
		mType = PowerupType.DRAGON;
	}
	
	public float pDurationTemp
	{
		get
		{
			return mDuration;	
		}
		set
		{
			mDuration = value;	
		}
	}
	
	public override void Use(Transform obj)
	{
		if(mUsed == true)
		{
			return;
		}
		
		if(mPrefab == null)
		{
			Debug.LogError("mPrefab is null for : " + mType);
			Done();
			return;
		}
		
		// A shield on the car is removed so the dragon can take its place; any other active
		// powerup makes Use return before base.Use.
		if(mPhysCar.pCurrentPowerUpOnMe == PowerupType.SHIELD)
		{
			mPhysCar.pPowerupManager.Remove();
		}
		else if(mPhysCar.pCurrentPowerUpOnMe != PowerupType.NONE)
		{
			return;
		}
		
		base.Use(obj);
				
		mTeleporting = true;
		
		mObject.rigidbody.isKinematic = true;
		mObject.rigidbody.Sleep();
		
		mPhysCar.PlayAnimation("Idle", WrapMode.Loop);
		
		mPhysCar.pCurrentPowerUpOnMe = PowerupType.DRAGON;
		
		mCurWayPointIndex = mPhysCar.pCurrentWaypointIdx;
		
		if(PrefabManager.pInstance != null)
		{
			mDragon = mPrefab._Transform;
			
			if(mDragon == null)
			{
				Debug.LogError("Dragon prefab is null...");
				Done();
			}
			else
			{
				mDragon.gameObject.SetActiveRecursively(true);
				
				GameUtilities.EnableChildrenRecursively(mPhysCar.gameObject, false);
				
				if(mPhysCar.pDriver != null)
				{
					mPhysCar.pDriver.SetActiveRecursively(true);
					GameUtilities.EnableChildrenRecursively(mPhysCar.pDriver, true);
				}
						
				mDragon.position = mObject.position;
				mDragon.rotation = mObject.rotation;
				
				mPhysCar.pDragon = mDragon;
				
				mPhysCar.pCollidedWith = CollisionType.NONE;
				
				MoveToNextNode();
				
				if(mPhysCar.pCamera != null)
				{
					// The current camera values are saved here and written back by
					// ResetCarParameters.
					_ActualCamHeight 		= mPhysCar.pCamera._Height;
					_ActualCamDisplacement 	= mPhysCar.pCamera._HeightDisplacement;
					_ActualCamDistance 		= mPhysCar.pCamera._Distance;
					
					mPhysCar.pCamera._Height 			= _CamHeight;
					mPhysCar.pCamera._HeightDisplacement= _CamDisplacement;
					mPhysCar.pCamera._Distance 			= _CamDistance;
				}
				
				mCarPosNode = GameUtilities.FindChildRecursively(mDragon, "Chst");
				
				if(mCarPosNode == null)
				{
					Debug.LogError("Could not find GameObject Chst under Dragon.");
				}
			}
		}
		
		mDuration = _Duration;
		
		if(SoundManager.pInstance != null)
		{
			if(mPhysCar.pType == Vehicle.Type.USER)
			{	
				SoundManager.pInstance.PlayPowerupSound(PowerupType.DRAGON, mPhysCar.pPlayerId, 0, false);
				SoundManager.pInstance.PlayPowerupFeedback(true);
			}
		}
	}
	
	public override void Update()
	{
		if(mTeleporting == true)
		{
			mDragon.position += (mDirection * _Speed * Time.deltaTime);
		}
		else
		{
			mDragon.position += (mDirection * _BoostSpeed * Time.deltaTime);	
		}
		
		if(mCurWayPointIndex != mPhysCar.pCurrentWaypointIdx)
		{
			mCurWayPointIndex = mPhysCar.pCurrentWaypointIdx;;
			MoveToNextNode();
		}
		
		mTimeSinceRotStarted 	+= Time.deltaTime;
		// mTimeRequired is the time needed to reach the current waypoint at _Speed, so the turn
		// finishes on arrival; Quaternion.Slerp clamps the factor at 1, holding the end rotation
		// after that.
		mSpeedFactor 			 = mTimeSinceRotStarted/mTimeRequired;
		
		mDragon.rotation = Quaternion.Slerp(mStartRotation, mEndRotation, mSpeedFactor);

		
	if(mTeleporting == true)
		{	
			mObject.rotation = mDragon.rotation;
			
			Vector3 pos = mCarPosNode.position;
			
			pos.y += _CharacterHeightOffset;
			// The X and Z offsets are added along world axes, not along the dragon's facing.
			pos.x += _CharacterDistanceOffsetX;
			pos.z += _CharacterDistanceOffsetZ;
			
			mObject.position = pos;
		}
		
		mElapsedTime += Time.deltaTime;

		
		if(mTeleporting == true)
		{	
			if(mElapsedTime >= mDuration)
			{
				Vector3 origin = mDragon.position;
				RaycastHit hit;
		
				Vector3 direction = new Vector3(0.0f, -1.0f, 0.0f);
				
				// The ray goes down up to 50 units from the dragon and skips the chassis layer, so
				// the carried car cannot block it; only a hit on the ground layer allows release.
				if (Physics.Raycast(origin, direction, out hit, 50.0f, ~(1 << GameUtilities.mChassisMask))
					&& hit.collider.gameObject.layer == GameUtilities.mGroundMask)
				{
					ResetCarParameters();
				}
				else
				{
					// With no ground below, the check runs again half a second later.
					mDuration += 0.5f;
				}
			}
		}
		else
		{
			if(mElapsedTime >= _FlyAwayDuration)
			{
				Done();
			}
			else
			{
				mPhysCar.transform.rigidbody.AddForce(mPhysCar.transform.forward * _ImpulseForce, ForceMode.Impulse);	
			}
		}
	}
	
	public override void Done()
	{
		ResetCarParameters();
		
		if(mDragon != null)
		{
			mDragon.gameObject.SetActiveRecursively(false);
		}
		
		base.Done();
	}

	
	private void MoveToNextNode()
	{
		// Wraps the index back to the first waypoint once it passes the last one.
		if(mCurWayPointIndex >= mPhysCar.GetNodeCount())
		{
			mCurWayPointIndex = 0;	
		}
			
		mDestination = mPhysCar.GetWayPointAt(mCurWayPointIndex);
		mDestination.y += _Height;
		
		mDirection = (mDestination - mDragon.position);
		mDirection.Normalize();
		
		// Example: 50 units to go at a _Speed of 100 gives an mTimeRequired of 0.5 seconds.
		mTimeRequired = Vector3.Distance(mDragon.position, mDestination)/_Speed;
		
		mStartRotation = mDragon.rotation;
		mEndRotation = mPhysCar.GetWayPointRotation(mCurWayPointIndex);
		
		mTimeSinceRotStarted= 0.0f;
		mSpeedFactor 		= 0.0f;

	}
	
	private void ResetCarParameters()
	{
		// This guard makes the reset run only once, so Done after a release does not repeat it.
		if(mTeleporting == false)
		{
			return;		
		}
		
		// Zeroing the elapsed time makes the fly-away phase count _FlyAwayDuration from the moment
		// of release.
		mElapsedTime = 0.0f;
		
		mTeleporting = false;
		
		// Physics and camera are restored only while the race is still running for this car.
		if(mPhysCar.pGameCompleted == false)
		{
			mObject.rigidbody.isKinematic = false;
			mObject.rigidbody.freezeRotation = false;
			mObject.rigidbody.WakeUp();
			
			if(mPhysCar.pCamera != null)
			{
				mPhysCar.pCamera._Height 			= _ActualCamHeight;
				mPhysCar.pCamera._HeightDisplacement= _ActualCamDisplacement;
				mPhysCar.pCamera._Distance 			= _ActualCamDistance;;
			}
		}
		
		mPhysCar.transform.LookAt(mPhysCar.GetWayPointAt(mPhysCar.pNextWaypointIdx));
		mPhysCar.pCurrentPowerUpOnMe = PowerupType.NONE;
		mPhysCar.pDragon = null;
		
		if(mPhysCar._BodyParticles != null)
		{
			if(mPhysCar._BodyParticles._DriftLeft != null)
			{
				mPhysCar._BodyParticles._DriftLeft.gameObject.active = true;
				mPhysCar._BodyParticles._DriftRight.gameObject.active = true;			
			}
		}
		
		mPhysCar.EnableSpeedyLines(true);
		GameUtilities.EnableChildrenRecursively(mPhysCar.gameObject, true);
		mPhysCar.EnableSpeedyLines(false);
	}
}
