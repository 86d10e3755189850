/*
 * Drives an AI kart in one of two modes, picked by AiManager's _AiType: spline mode follows the
 * track waypoints, and node mode chases arcade targets around an arena. Init gives the kart a
 * GOOD, BAD or UGLY class from shared static quotas and rolls its top speed and acceleration
 * within that class's range. NavigateTowardsWaypoint, called by the base behaviour, hands off to
 * SplineMovement or NodeMovement and then runs CheckPowerUp. The trigger callbacks set
 * mTriggerCollider, mBlockedPath and mDestnPos, which the movement methods read on later calls.
 * The CheckLastPos coroutine runs alongside them and resets a kart that has stopped moving.
 */
using UnityEngine;
using System.Collections;

// This class extends AiBehaviour and adds AI driving behaviour

public class AiPhysCar : AiBehaviour
{
	/// <summary>
	/// Seconds that mPowerUpTime must pass before CheckPowerUp may consider firing a powerup.
	/// </summary>
	private const float POWERUP_DELAY_TIME = 2;	
    /// <summary>
    /// Interval between CheckLastPos stuck checks; it is also added to mAccumTime when node mode
    /// finds an obstruction.
    /// </summary>
    private const float MOVE_BACK_TIME = 2;	
	public int _PoweFrameDelay = 10;
	public GameObject _OffSetNodeObj;
	public GameObject _NodeObj;
	public bool _DisableMove;
	/// <summary>
	/// Sideways offset, along the kart's right axis, added to the spline target;
	/// CalculateNodeOffset keeps it within ±_MaxWidth.
	/// </summary>
	public float mNodeOffset;
	/// <summary>
	/// Position recorded by the previous CheckLastPos check.
	/// </summary>
	private Vector3 mLastPos = Vector3.zero;
	/// <summary>
	/// Node-mode destination, set by FindTarget or FindAlternateNode.
	/// </summary>
	private Vector3 mDestnPos = Vector3.zero;


	/// <summary>
	/// Set inside CheckLastPos, so the movement methods start it only once; Restart clears it.
	/// </summary>
	private bool mCoroutineRunning;
	/// <summary>
	/// Target last picked by FindTarget; it is skipped in the next search and is where the kart
	/// returns after a detour to a safe point.
	/// </summary>
	private GameObject mLastCollObj;
	private PhysCar mSmartPlayer;
	private float mPowerUpTime;
	/// <summary>
	/// True when both forward rays hit; NodeMovement then reverses until mAccumTime + 0.5 s.
	/// </summary>
	private bool mBlockedPath;
	/// <summary>
	/// Written by the trigger callbacks and read by both movement methods.
	/// </summary>
	private Collider mTriggerCollider;
	private bool mTowardsSafePoint;

	/// <summary>
	/// Counts of karts given each class, shared by all AI karts; Start zeroes them, so the quotas
	/// count only Init calls made after the last Start.
	/// </summary>
	static private byte mAiGoodCnt = 0, mAiBadCnt = 0, mAiUglyCnt = 0;
	private AiProperties mProperties;


	public override void Start() {
		mAiGoodCnt = 0;
		mAiBadCnt = 0;
		mAiUglyCnt = 0;
		// The body stays asleep until Init wakes it.
		mKartRigidbody.Sleep();
    }
    
    public override void Init()
    {
		mKartRigidbody.WakeUp();
		base.Init();
		mType = Type.AI;
        _MaxSlipDrag = 12.0f;
        _MinSlipDrag = 10.0f;

		// With the start waypoint's sideways distance as the offset, the kart begins by holding
		// its current lane rather than steering toward the centre line.
		CalculateNodeOffset(GetWayPointAt(0));
		// Example: mNumGoodAI 2 and mNumBadAI 1 with four AI karts give GOOD, GOOD, BAD, UGLY;
		// UGLY has no cap.
		if (mAiGoodCnt < AiManager.mNumGoodAI)
		{
			mProperties = AiManager.mInstance.GetAiProperties(AiClass.GOOD);
			mAiGoodCnt++;	
		}
        else if (mAiBadCnt < AiManager.mNumBadAI)
		{
			mProperties = AiManager.mInstance.GetAiProperties(AiClass.BAD);
			mAiBadCnt++;	
		}
		else 
		{
			mProperties = AiManager.mInstance.GetAiProperties(AiClass.UGLY);
			mAiUglyCnt++;	
		}
		_TopSpeed = Random.Range(mProperties._Top_Speed_Min,mProperties._Top_Speed_Max);
		_Acceleration = Random.Range(mProperties._Accln_Min,mProperties._Accln_Max);
		_GameCompleted = false;
		mResetEffect.enabled = false;
		// Node mode needs a destination before the first NodeMovement call.
		if (AiManager.mInstance._AiType == AiManager.AIType.NODE)
			FindTarget();
    } 
    

	/// <summary>
	/// Empty, so base input handling never runs; the AI drives only through the Steer and
	/// Accelerate calls in its movement methods.
	/// </summary>
	public override void UpdateInput()
	{
	}

	// Update is called once per frame
	public override void Update ()
	{
		// _DisableMove freezes the kart by skipping the base update entirely.
		if(_DisableMove)
			return;
		base.Update();
	}

	public override void FixedUpdate()
	{
		if(_DisableMove)
			return;
		base.FixedUpdate();
	}

    protected override void NavigateTowardsWaypoint()
    {
		if (AiManager.mInstance._AiType == AiManager.AIType.SPLINE)
			SplineMovement();
		else if (AiManager.mInstance._AiType == AiManager.AIType.NODE)
			NodeMovement();
		// Runs in both modes but returns at once in node mode.
		CheckPowerUp();
	}

	private void SplineMovement()
	{  
		float accelerate = 1.0f;
		float sign = 1.0f;
		Vector3 posOffset = Vector3.zero;

		float forwardDist;
		Vector3 kartPos = mKartTransform.position;

		if(_DisableMove)
			return;

		if(mCollidedWith != CollisionType.NONE)
			return;

		// Safeguard ...
		if (PathManager.pInstance == null) {
			UtDebug.LogWarning(" Aimanger node is not defined ........... ");
			return;
		}

		MoveToNextNode();
	
		Vector3 wayPointPos = GetWayPointAt(mCurrentWaypointIdx);

		Vector3 offsetFwd = mKartTransform.forward * mNodeOffset;
		forwardDist = Mathf.Abs(offsetFwd.z);

		Vector3 diffPos = wayPointPos - kartPos; diffPos.y = 0.0f;
		Vector3 forward = mKartTransform.forward; forward.y = 0.0f;  
		// Drive in reverse when the waypoint is more than 120° off the heading (dot ≤ -0.5) and
		// farther along world z than the offset's z extent; sign flips both steering and throttle.
		if( forwardDist < Mathf.Abs(diffPos.z) && Vector3.Dot(diffPos.normalized,forward.normalized) <= -0.5f) {
			sign = -1.0f;
		}

		// Upside down (dot < -0.8) for longer than mResetFrameCount calls triggers RotateKart; the
		// counter is not reset here.
		if (Vector3.Dot(Vector3.up, mKartTransform.up) < -0.8f) {
			if (mResetFrameCount-- < 0) {
				RotateKart();
			}
		}

		if (!mCoroutineRunning) {
			if (_LogTrace)
				UtDebug.Log(" Running CheckLastPost " +name + " dist: " + (mLastPos - mKartTransform.position).sqrMagnitude );
			StartCoroutine("CheckLastPos");
		}

		// Rubber-band factor: above 1 when trailing the leader, _BoostFact_Min when ahead, 1
		// otherwise.
		accelerate = MySkills();
		if (accelerate < 1.0f) {
			// to make sure brake sttays on for a longer time.
			SetBrake(false,mProperties._BrakeForce); 
		}
		else {
			// A negative force makes SetBrake set mBrakeConstant back to 1, so no braking.
			SetBrake(false,-mProperties._BrakeForce);
		}

		//Avoid PhysCar Interaction
		PhysCar collPlayer = GetClosestCar();
		if(mTriggerCollider != null || collPlayer != null) {

			if(collPlayer != null) {
				// Only a car ranked ahead of this one changes the plan. The target is then pushed
				// 18 units away from that car, the other AI gets a 2 s boost of 15, the lane
				// offset is moved to that car's side, and the kart brakes if it is faster.
				if (collPlayer.pPosition < pPosition) {
					posOffset = collPlayer.transform.position - mKartTransform.position; posOffset.y = 0.0f;
					posOffset = posOffset.normalized * -18.0f;
					if (collPlayer.pType == Vehicle.Type.AI) {
						StartCoroutine( ((AiPhysCar)collPlayer).ResetBoost(2.0f,15.0f) );
					}

					CalculateNodeOffset(collPlayer.transform.position);
					pBoostFactor = 1.0f;
					accelerate = 1.0f;
					if (collPlayer.pSpeed < pSpeed)
						SetBrake(true,5.0f);
				}
				else {
					posOffset = Vector3.zero;
				}
			}
			else if (mTriggerCollider.gameObject.layer == GameUtilities.mObstacleMask) {
				Bounds bounds = mTriggerCollider.bounds;
				float forceVal = Mathf.Min(Mathf.Max(Mathf.Abs(bounds.max.x - mTriggerCollider.bounds.min.x), 6.0f),10.0f);
				Vector3 side = mKartTransform.right;
				Vector3 collPos = mKartTransform.InverseTransformPoint( mTriggerCollider.transform.position );
				side *= Mathf.Sign(-collPos.x);
				mKartRigidbody.AddForce(side.normalized * forceVal * mKartRigidbody.mass, ForceMode.Impulse);
				mTriggerCollider = null;
				posOffset = Vector3.zero;
			}
		}

		Vector3 tgtPos = Vector3.zero;

		// Forcing caressing corners :
		diffPos = wayPointPos - kartPos;
		diffPos += posOffset;
		diffPos.y = 0;
		// Converts to kart-local axes (x right, z forward) before adding the lane offset.
		diffPos = new Vector3( Vector3.Dot(diffPos, mKartTransform.right), Vector3.Dot(diffPos, mKartTransform.up), Vector3.Dot(diffPos, mKartTransform.forward) );
		diffPos.x += mNodeOffset;

		tgtPos = new Vector3( wayPointPos.x, kartPos.y, wayPointPos.z );  

		float distance = diffPos.magnitude ;
		float steering = 0f ;

		// Steering is the sideways share of the local vector, from -1 to 1, and stays 0 while
		// airborne.
		if( distance != 0f && IsOnGround())
			steering = sign * diffPos.x / distance ;

		float move = 0.0f;
		// Example: local (1,0,4), distance ≈4.12, steering ≈0.24, move ≈(0.97−0.24)·accelerate =
		// 0.73. Local (3,0,4) gives steering 0.6, so move is 0.5 with a forced brake of 5.
		if( Mathf.Abs( steering ) < 0.5f )
			move = (diffPos.z / distance - Mathf.Abs(steering)) * accelerate;
		else
		{
			move = 0.5f * sign * accelerate;
			SetBrake(true,5.0f);
		}

		if(UnityEngine.Debug.isDebugBuild)
		mDebugString = name + " class: " + mProperties._Class + " WayPt " + mCurrentWaypointIdx + " pathID: " + pCurrentPathID + " LapCnt: " + pLapsCompleted + " cover: " + mForwardDistance + " EngPo: " + mCurrentEnginePower +
						" Speed: " + mKartRigidbody.velocity.magnitude +  " TOP:" + GetEffectiveSpeed(_TopSpeed) + "Boost: " + mBoostFactor + " Brake: " + mBrakeConstant;
		// For Debugging 
		if (_NodeObj != null)
			_NodeObj.transform.position = tgtPos + mKartTransform.right * mNodeOffset;

		if (_OffSetNodeObj != null)
			_OffSetNodeObj.transform.position = tgtPos;

		// Order each call: world-bounds check, throttle, distance bookkeeping, steering.
		CheckOutOfWorld(true);
		Accelerate( move );
		DistanceCovered();
		Steer( steering );

    }

	/// <summary>
	/// Does nothing while frozen, punched or EMP'd. Surface constant &gt; 1 or a negative force
	/// sets the brake to 1. A forced call sets it directly; an unforced call sets it only when
	/// Random.value exceeds _BoostFact_Min (0.8 gives about a 20% chance).
	/// </summary>
	private void SetBrake(bool inForce, float inBrakeForce) {

		// Edge Case
		if (pCurrentPowerUpOnMe == PowerupType.FROST_BLOCK || 
		    pCurrentPowerUpOnMe ==  PowerupType.BOXING_GLOVE ||
		    pCurrentPowerUpOnMe == PowerupType.EMP)
			return;
		if(mSurfaceConstant > 1.0f || inBrakeForce < 0.0f) {
			mBrakeConstant = 1.0f;
			return ;
		}


		if (!inForce && Random.value > mProperties._BoostFact_Min) {
			mBrakeConstant = inBrakeForce;
		}
		else if (inForce) {
			mBrakeConstant = inBrakeForce;
		}

	}

	/// <summary>
	/// Coroutine that applies inBoost for inTime seconds and then sets the boost to 1, even if it
	/// changed in the meantime. It does nothing if a disabling powerup is active when it starts.
	/// </summary>
	public IEnumerator ResetBoost(float inTime,float inBoost) {
		if (pCurrentPowerUpOnMe != PowerupType.FROST_BLOCK &&
		    pCurrentPowerUpOnMe !=  PowerupType.BOXING_GLOVE &&
		    pCurrentPowerUpOnMe != PowerupType.EMP) {
			pBoostFactor = inBoost;
			yield return new WaitForSeconds(inTime);

			pBoostFactor = 1.0f;    
		}
	}

	/// <summary>
	/// Compares this kart's distance with the leader's. Example with _DistFact 20: trailing by 25
	/// returns _BoostFact_Max; leading by 25 returns _BoostFact_Min, with mBoostFactor kept ≥ 1.
	/// When the leader is this kart, distDiff is 0 and it returns 1.
	/// </summary>
	private float MySkills() {
		if(_GameCompleted || pCurrentPowerUpOnMe == PowerupType.FROST_BLOCK || 
		   pCurrentPowerUpOnMe == PowerupType.BOXING_GLOVE ||
		   pCurrentPowerUpOnMe == PowerupType.EMP)
			return 1.0f;

		float retVal = 1.0f;
		// Also cached for CheckPowerUp's "leader ahead" test.
		mSmartPlayer = GetSmartPlayer();
		float distDiff;

		if (mSmartPlayer == null) {
			return 1.0f;
		}
		distDiff = mForwardDistance - mSmartPlayer.pDistanceCovered;

		bool isbehind = (mSmartPlayer.pPosition < pPosition);

		mBoostFactor = 1.0f;
		if (isbehind && distDiff < -mProperties._DistFact) {
			retVal = mProperties._BoostFact_Max;
			mBoostFactor = retVal;
		}
		else if (!isbehind && distDiff > mProperties._DistFact) {
			retVal = mProperties._BoostFact_Min;
			mBoostFactor = (retVal >= 1.0f)? retVal : 1.0f;
		}
		  
		return retVal;
    }

    /// <summary>
    /// Returns the player with the highest current waypoint index; on a tie the earlier one in the
    /// list is kept.
    /// </summary>
    private PhysCar GetSmartPlayer()
    {
        int lMaxWayPoint = int.MinValue; // Dont rely on Unity :'(
        int lPlayersCount = LevelManager.pPlayers.Count;
        PhysCar ret = null;
        var lPlayers = LevelManager.pPlayers;

        if(LevelManager.pPlayers == null || lPlayersCount == 0)
            return null;

        for (int i = 0; i < lPlayersCount; i++ )
        {
            if( lPlayers[i].pCurrentWaypointIdx > lMaxWayPoint)
            {
                ret = lPlayers[i];
                lMaxWayPoint = lPlayers[i].pCurrentWaypointIdx;
            }
        }

        return ret;

    }
		
	/// <summary>
	/// Loops until Restart stops it; each pass compares the position with the one from
	/// MOVE_BACK_TIME seconds earlier.
	/// </summary>
	IEnumerator CheckLastPos() {
        while (true)
        {
            mCoroutineRunning = true;
            // Moved less than about 1.14 units in MOVE_BACK_TIME seconds means stuck, so the kart
            // is reset onto the path; this only happens in spline mode, before the kart finishes.
            if ((mLastPos - mKartTransform.position).sqrMagnitude < 1.3f && AiManager.mInstance._AiType == AiManager.AIType.SPLINE && !_GameCompleted) {
                Reset(false);
                enabled = true;
				mNodeOffset = 0;
				mResetEffect.Stop();
            }

			mLastPos = mKartTransform.position;
            yield return new WaitForSeconds(MOVE_BACK_TIME);
        }

    }
		
    /// <summary>
    /// Steers toward mDestnPos in kart-local space, using the same 0.5 steering split as spline
    /// mode, with changes for blocked paths and contacts, then picks the next target once within 2
    /// units.
    /// </summary>
    private void NodeMovement()
    {
        if (!mCoroutineRunning)
            StartCoroutine("CheckLastPos");
        if (Vector3.Dot(Vector3.up, transform.up) < -0.8f)
        {
            // After 50 upside-down calls, ArenaReset runs and the counter starts again at 50.
            if (mResetFrameCount-- < 0)
            {
                mResetFrameCount = 50;
				ArenaReset();
            }
        }

        Vector3 posOffset = Vector3.zero;
        float distance = 1.0f;
		float steering = 0.0f;
		float forward = 0.0f;
		posOffset = mDestnPos - mKartTransform.position;
		posOffset = new Vector3(Vector3.Dot(posOffset, mKartTransform.right), Vector3.Dot(posOffset, mKartTransform.up), Vector3.Dot(posOffset, mKartTransform.forward));
        distance = posOffset.magnitude; 
        steering = posOffset.x / distance;  

        forward = 0.0f;
        if (Mathf.Abs(steering) < 0.5f)
        {
            forward = posOffset.z / distance - Mathf.Abs(steering);
        }
        else
        {
			forward = 0.5f;
        }


		if (_NodeObj != null) {
			_NodeObj.transform.position = mDestnPos;
		}

        Brake(false);

        // While blocked: full reverse with doubled, mirrored steering. mAccumTime is set 2 s ahead
        // on detection, so this lasts about 2.5 s.
        if (mBlockedPath)
        {
            forward = -1.0f;
            steering =- 2 * steering;
            if (Time.time > mAccumTime + 0.5f)
            {
                mBlockedPath = false;	
            }
        }
        // A wall doubles the steering. Any other collider cuts throttle by 20% and steers away
        // from its centre at 2.5 times its sideways share.
        if (mTriggerCollider != null)
        {
            if (mTriggerCollider.gameObject.layer == GameUtilities.mWallMask && !mBlockedPath)
            {
                steering = 2 * steering;
            }
            else
            {
                forward *= 0.8f;
                posOffset = mTriggerCollider.transform.position - mKartTransform.position;
                posOffset = new Vector3(Vector3.Dot(posOffset, mKartTransform.right), Vector3.Dot(posOffset, mKartTransform.up), Vector3.Dot(posOffset, mKartTransform.forward));
                distance = posOffset.magnitude;
                steering = -2.5f * posOffset.x / distance;
            }
        }
        else if (!mBlockedPath && forward < 0.0f)
        {
            forward *= -1;
        }

        Steer(steering);
        Accelerate(forward);
        Vector3 diff = mKartTransform.position;
        Vector3 tgtPos = mDestnPos;
        diff.y = tgtPos.y = 0.0f;
        float mag = (diff - tgtPos).sqrMagnitude;
        // The squared horizontal distance is below 4, so the kart is within 2 units.
        if (mag < 4.0f)	// Some delta
        {
			// After reaching a safe point, the kart heads back to its previous target; otherwise
			// it picks a new one.
			if(mTowardsSafePoint) {
				mDestnPos = mLastCollObj.transform.position;
			}
			else {
				FindTarget();
			}
			mTowardsSafePoint = false;

        }
    }

	/// <summary>
	/// Picks the nearest visible target within about 53° of the heading (dot &gt; 0.6), skipping
	/// the previous one. The random fallback leaves the destination unchanged if it lands on the
	/// previous or a hidden target.
	/// </summary>
	private void FindTarget()
	{
		GameObject minTarget = null;
		float minDist = float.MaxValue;
		if (AiManager.mInstance.mArcadeTargetArr == null)
			return;
        for (int i = 0; i < AiManager.mInstance.mArcadeTargetArr.Length; i++)
        {
			GameObject tempTarget = AiManager.mInstance.mArcadeTargetArr[i].gameObject;
			// if (prev == curr) skip
			if (mLastCollObj == tempTarget) // To avoid running between same points
				continue;

			// Get the Y of obj same as AI
			Vector3 tempTargetPos = tempTarget.transform.position;
			tempTargetPos.y = mKartTransform.position.y;

			float sqrDist = (mKartTransform.position - tempTargetPos).sqrMagnitude;
			Vector3 diffPos = tempTargetPos - mKartTransform.position;
			float result = Vector3.Dot(diffPos.normalized, mKartTransform.forward);
			if (sqrDist < minDist && tempTarget.renderer.enabled && result > 0.6f)
			{
				minTarget = tempTarget;
				minDist = sqrDist;
			}
        }
		if (minTarget == null) {
            // The int overload excludes the maximum, so this draws indexes 0..Length-2.
            int val = Random.Range(0, AiManager.mInstance.mArcadeTargetArr.Length - 1);
			GameObject tempTarget = AiManager.mInstance.mArcadeTargetArr[val].gameObject;
            if (tempTarget != mLastCollObj && tempTarget.renderer.enabled)
				minTarget = tempTarget; 
        }
		if (minTarget != null) {
			mLastCollObj = minTarget;
			mDestnPos = minTarget.transform.position;
		}
	}

    IEnumerator DelayFindTarget(float inWaitSec)
    {
        yield return new WaitForSeconds(inWaitSec);
        FindTarget();

    }
    
    


	/// <summary>
	/// Puts the kart upright and moves it 2 units: away from a touching non-wall collider, backward
	/// along its forward axis for a wall, or straight up when nothing is touched.
	/// </summary>
	private void ArenaReset()
	{
		// Set correct angle, for astetics
		mKartRigidbody.Sleep();

		mResetFrameCount = 50;
		mKartTransform.rotation = Quaternion.identity;
		if (mTriggerCollider != null) {
			Vector3 diffPos = mTriggerCollider.transform.position  - mKartTransform.position;
			//Set the Kart to face away
			if (mTriggerCollider.gameObject.layer != GameUtilities.mWallMask) {
				mKartTransform.position += diffPos.normalized * -2.0f; 

			}
			else { 
				//Do norma reverse
				mKartTransform.position += mKartTransform.forward * -2.0f;
			}
				
			mKartTransform.rotation.SetLookRotation(diffPos.normalized);
		}
		else
			mKartTransform.position = mKartTransform.position + Vector3.up * 2.0f; 
		mKartRigidbody.Sleep();


	
	}
    

    /// <summary>
    /// Spline mode only. After POWERUP_DELAY_TIME, with no powerup on it and the leader ahead, the
    /// class decides. The timer then restarts at -4, so the next attempt comes 6 s later, whether
    /// or not a powerup was used.
    /// </summary>
    private void CheckPowerUp()
    {
        if (AiManager.mInstance._AiType == AiManager.AIType.NODE || _GameCompleted)
            return;
		mPowerUpTime += Time.deltaTime;
        float factor = 0.0f;
        if (mPowerUpTime > POWERUP_DELAY_TIME && mCurrentPowerUpOnMe == PowerupType.NONE && mSmartPlayer != null && mSmartPlayer.pPosition < pPosition)
        {
            switch (mProperties._Class)
            {
            case AiClass.GOOD:
                UsePowerup();
                break;
            case AiClass.BAD:
                // Example with 8 cars: BAD fires from positions 5–8 and UGLY from positions 7–8.
                if(mPosition > LevelManager.pAllPhysCars.Count - 4)
                    UsePowerup();
                break;
            case AiClass.UGLY:
                if (mPosition > LevelManager.pAllPhysCars.Count - 2)
                    UsePowerup();
                break;
            }
			mPowerUpTime = -(4.0f + factor);
        }


		// Hit by a tomato: heavy braking, the camera follows this AI, and every _PoweFrameDelay-th
		// frame the lane offset jumps to a random value within ±_MaxWidth.
		switch (pCurrentPowerUpOnMe) {
			case PowerupType.TOMATO:
				mBrakeConstant = 5.0f;
				// Change the Camera to face the AI
				if(AiManager.mInstance != null && AiManager.mInstance._Camera != null)
					AiManager.mInstance._Camera._Avatar = gameObject; 

				// Randomly Offset the path by small value
				if (Time.frameCount % _PoweFrameDelay == 0)
					mNodeOffset = Random.Range(-LevelManager.pInstance._MaxWidth, LevelManager.pInstance._MaxWidth);
				break;
		}

        
	}

	// used when AI hits a Wall
    public override void OnTriggerEnter(Collider inCollision)
    {
		base.OnTriggerEnter(inCollision);
		// Spline mode records only obstacles, for SplineMovement's sideways impulse.
		if (AiManager.mInstance._AiType == AiManager.AIType.SPLINE
		    && inCollision.gameObject.layer == GameUtilities.mObstacleMask) {
			mTriggerCollider = inCollision;
		}
    }

    /// <summary>
    /// In spline mode, an invisible wall centres the lane and forces braking. In node mode, ground,
    /// collectibles and vehicles are ignored, and a ramp facing against the kart (dot &lt; -0.4)
    /// counts as no contact. Otherwise two forward rays from the chassis sides decide whether the
    /// path is blocked.
    /// </summary>
    private void OnTriggerStay(Collider inCollision)
    {
		if (AiManager.mInstance == null)
			return;
		//Same classes only
       if (AiManager.mInstance._AiType == AiManager.AIType.SPLINE) {
			if (inCollision.gameObject.layer == GameUtilities.mInvisibleWallMask) {
                mNodeOffset = 0.0f;
				SetBrake(true,mProperties._BrakeForce);	
            }
		}
		else
        {
			if (inCollision.name != "Ground" && inCollision.gameObject.layer != GameUtilities.mCollectibleMask && inCollision.gameObject.layer != GameUtilities.mVehicleMask) {
				//Dont get confused bw ramps
				if (inCollision.gameObject.layer == LayerMask.NameToLayer("Ramp")) {
					float result = Vector3.Dot(mKartTransform.forward, inCollision.transform.forward);
					if (result < -0.4f) {
						mBlockedPath = false;
						inCollision = null;
					}
				}

				if (!mBlockedPath && inCollision != null) {
                    mAccumTime = Time.time + MOVE_BACK_TIME;
                    float radius = mChasisCollider.radius;
                    Vector3 rayPos = mKartTransform.position + Vector3.up * 0.5f + mKartTransform.forward * mChasisCollider.height * 0.2f;

					// Mask of every layer except the vehicle layer, so other karts never block the
					// rays.
					int layerMask = ~( 1 << GameUtilities.mVehicleMask );
					Ray leftRay;
					leftRay = new Ray( rayPos - radius * mKartTransform.right,  mKartTransform.forward  );
					bool leftCast, rightCast;
					leftCast = Physics.Raycast(leftRay, radius * 4.0f , layerMask );
					Ray rightRay = new Ray( rayPos + radius * mKartTransform.right, mKartTransform.forward );
					rightCast = Physics.Raycast(rightRay, radius * 4.0f , layerMask );
					// If only one side hits, the path is not blocked and NodeMovement steers
					// around the collider instead.
					mBlockedPath = (leftCast && rightCast);	
                    if (mBlockedPath)
                    {
                        FindAlternateNode();
                    }

                    
				}
                mTriggerCollider = inCollision;
			} else {
				mTriggerCollider = null;
			}

        }
    }

    /// <summary>
    /// Only obstacle-layer exits clear the contact, and mAccumTime is restamped to now.
    /// </summary>
    private void OnTriggerExit(Collider inCollision)
    {

		if (inCollision.gameObject.layer == GameUtilities.mObstacleMask) {
			mTriggerCollider = null;
			mAccumTime = Time.time;
		}

    }

	/// <summary>
	/// Casts 15-unit probes right, then left, then forward, each starting 2 units out; the first
	/// clear direction becomes a destination 15 units away. If all three hit, the destination stays
	/// the same but the safe-point flag is still set.
	/// </summary>
	private void FindAlternateNode()
	{
		mTowardsSafePoint = true;
		float rayLength = 15f;
		int layerMask = ~( 1 << GameUtilities.mVehicleMask );
		Vector3 rayPos = mKartTransform.position + Vector3.up * 0.5f; 

		if (!Physics.Raycast(rayPos + mKartTransform.right * 2.0f, mKartTransform.right, rayLength , layerMask )) {
			mDestnPos = rayPos + mKartTransform.right * rayLength;
		} else if (!Physics.Raycast(rayPos + mKartTransform.right * -2.0f, -mKartTransform.right, rayLength , layerMask )) {
            mDestnPos = rayPos - transform.right * rayLength;
		} else if (!Physics.Raycast(rayPos + mKartTransform.forward * 2.0f, mKartTransform.forward, rayLength , layerMask )) {
			mDestnPos = rayPos + mKartTransform.forward * rayLength;
		} 
	
	}


	// Callled when a shell is hit.
    public override void OnPowerupUsed()
    {
    }

	/// <summary>
	/// Stops the watchdog and clears its flag so that the next movement call starts it again.
	/// </summary>
	public override void Restart()
    {
        StopCoroutine("CheckLastPos");        
		mCoroutineRunning = false;
		mLastPos = Vector3.zero;
        base.Restart();
    }

	// used when MyCar is near
	private void CalculateNodeOffset(Vector3 inTarget)
	{
		Vector3 pos = inTarget - mKartTransform.position; pos.y = 0;
		mNodeOffset = -Vector3.Dot( pos, mKartTransform.right );
		if (Mathf.Abs(mNodeOffset) >= LevelManager.pInstance._MaxWidth) {
			mNodeOffset = LevelManager.pInstance._MaxWidth * Mathf.Sign(mNodeOffset);
		}
	}


	/// <summary>
	/// Centres the lane and records the shortcut's start and resume nodes before the base handles
	/// entry.
	/// </summary>
	public override void OnEnterShortcutPath(int inPathID, int inStartNode, int inResumeNode) {
		mNodeOffset = 0;
		mLastWayPointIndex = inStartNode;
		mResumeNode = inResumeNode;
		base.OnEnterShortcutPath(inPathID, inStartNode, inResumeNode);
	}

	/// <summary>
	/// Empty override, so base exit handling does not run.
	/// </summary>
	public override void OnExitShortcutPath(int pathID, int resumeNode) {
	}



}
