using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The kart: drives its rigidbody from the controls (CarController, or AiPhysCar for the AI),
/// follows its progress along PathManager's path (laps on path 0, shortcuts by id) and keeps the
/// race and lap timers. Karts that are not grounded are not driven.
/// </summary>
public class PhysCar : Vehicle
{
	public float _TopSpeed = 30.0f;
	public float _Acceleration = 15.0f;
	public float _SteerSpeed = 100.0f;
	public float _MaxSlipDrag = 8.0f;
	public float _MinSlipDrag = 2.0f;
	public float _BoostSpeed = 1.5f;
	public float _MaxBoost = 10.0f;
	public float _BoostUseRate = 2.0f;
	public float _MinVelocityForSpeedyLines = 20.0f;
	public float _GroundFriction = 10.0f;
	public float _GroundCheckHeight = 0.5f;
	public float _OutOfWorldDepth = 30.0f;
	public float _SpinDuration = 1.0f;
	public float _SpinSpeed = 720.0f;
	public float _HitDuration = 1.5f;
	public float _FlipSpeed = 6.0f;
	public float _HurryUpTime = 5.0f;
	public bool _LogTrace = false;

	protected Rigidbody mKartRigidbody;
	protected Transform mKartTransform;
	protected CapsuleCollider mChasisCollider;
	protected float mCurrentEnginePower;
	protected float mBoostFactor = 1.0f;
	protected float mBrakeConstant = 1.0f;
	protected float mSurfaceConstant = 1.0f;
	protected CollisionType mCollidedWith = CollisionType.NONE;
	protected int mCurrentWaypointIdx;
	protected int mResumeNode;
	protected int mStartNode;
	protected float mForwardDistance;
	protected int mResetFrameCount;
	protected string mDebugString = string.Empty;

	private float mSteer;
	private bool mBrake;
	private bool mBoostPressed;
	private bool mUsingBoost;
	private float mBoostAmount;
	private float mBoostTime;
	private float mBoostForce;
	private float mStunTime;
	private bool mSpin;
	private PowerupType mStunPowerup = PowerupType.NONE;
	private bool mKartActive = true;
	private bool mRampJump;
	private float mRampDrag;
	private Transform mDragon;
	private Vector3 mLastPosition;

	public float pSpeed
	{
		get { return mKartRigidbody.velocity.magnitude; }
	}

	public float pDistanceCovered
	{
		get { return mForwardDistance; }
		set { mForwardDistance = value; }
	}

	public int pCurrentWaypointIdx
	{
		get { return mCurrentWaypointIdx; }
		set { mCurrentWaypointIdx = value; }
	}

	/// <summary>
	/// The waypoint after the current one on the current path (path 0 wraps, a shortcut stops at
	/// its last node).
	/// </summary>
	public int pNextWaypointIdx
	{
		get
		{
			int idx = mCurrentWaypointIdx + 1;
			if (idx >= GetNodeCount())
			{
				idx = (mCurrentPathID == 0) ? 0 : GetNodeCount() - 1;
			}
			return idx;
		}
	}

	public int pPrevWaypointIdx
	{
		get
		{
			int idx = mCurrentWaypointIdx - 1;
			if (idx < 0)
			{
				idx = (mCurrentPathID == 0) ? GetNodeCount() - 1 : 0;
			}
			return idx;
		}
	}

	public int pResumeNode
	{
		get { return mResumeNode; }
	}

	public int pStartNode
	{
		get { return mStartNode; }
	}

	public float pBoostFactor
	{
		set { mBoostFactor = value; }
	}

	public float pBrakeConstant
	{
		set { mBrakeConstant = value; }
	}

	public CollisionType pCollidedWith
	{
		set { mCollidedWith = value; }
	}

	public Transform pDragon
	{
		get { return mDragon; }
		set { mDragon = value; }
	}

	public Transform pKartTransform
	{
		get { return mKartTransform; }
	}

	public float pMinVelocityForSpeedyLines
	{
		get { return _MinVelocityForSpeedyLines; }
	}

	public bool pRampJump
	{
		set { mRampJump = value; }
	}

	void Awake()
	{
		mKartTransform = transform;
		mKartRigidbody = rigidbody;
		mChasisCollider = GetComponentInChildren(typeof(CapsuleCollider)) as CapsuleCollider;
		mResetEffect = GetComponent(typeof(ObResetEffect)) as ObResetEffect;
		if (mResetEffect != null)
		{
			mResetEffect.enabled = false;
		}
	}

	/// <summary>
	/// A kart that nobody set up (the level's test kart) sets itself up.
	/// </summary>
	public virtual void Start()
	{
		if (mType == Vehicle.Type.END)
		{
			Init();
		}
	}

	/// <summary>
	/// Sets up a human kart: its camera ("Eye"), speedy lines, steal-powerup display, powerup
	/// manager (on a child) and pet. AiPhysCar makes it an AI kart afterwards.
	/// </summary>
	public override void Init()
	{
		mType = Vehicle.Type.USER;
		Transform eye = transform.FindChild("Eye");
		if (eye != null)
		{
			mCamera = eye.GetComponent(typeof(CarCamera)) as CarCamera;
		}
		mPowerupManager = GetComponentInChildren(typeof(PowerupManager)) as PowerupManager;
		if (PrefabManager.pInstance != null)
		{
			if (mSpeedyLines == null && mCamera != null && PrefabManager.pInstance._SpeedyLines != null)
			{
				Transform lines = Instantiate(PrefabManager.pInstance._SpeedyLines, mCamera.transform.position, mCamera.transform.rotation) as Transform;
				lines.parent = mCamera.transform;
				mSpeedyLines = lines.GetComponent(typeof(SpeedyLines)) as SpeedyLines;
				mSpeedyLines.pTarget = this;
			}
			if (mStealPowerup == null && PrefabManager.pInstance._StealPowerup != null)
			{
				Transform steal = Instantiate(PrefabManager.pInstance._StealPowerup) as Transform;
				mStealPowerup = steal.GetComponent(typeof(StealPowerup)) as StealPowerup;
				mStealPowerup.DeActivate();
			}
		}
		base.Init();
		if (mCamera != null)
		{
			mCamera.pTarget = this;
			InitializePet();
		}
	}

	public override void Restart()
	{
		base.Restart();
		mCurrentPathID = 0;
		mCurrentWaypointIdx = Mathf.Max(0, LevelManager.pInstance.GetNearestNodeFor(mKartTransform.position, 0));
		// Measured along the race from the start line (node 0 of path 0), negative behind it, the same for every kart.
		mForwardDistance = (GetNodeCount() > 1) ? Vector3.Dot(mKartTransform.position - GetWayPointAt(0), (GetWayPointAt(1) - GetWayPointAt(0)).normalized) : 0.0f;
		mLastPosition = mKartTransform.position;
		mCurrentEnginePower = 0.0f;
		mBoostAmount = 0.0f;
		mBoostTime = 0.0f;
		mUsingBoost = false;
		mIsBoostEnable = false;
		mStunTime = 0.0f;
		mBoostFactor = 1.0f;
		mBrakeConstant = 1.0f;
		mSurfaceConstant = 1.0f;
		mCollidedWith = CollisionType.NONE;
		mKartActive = true;
		mRampJump = false;
		mDragon = null;
	}

	public virtual void Update()
	{
		float dt = Time.deltaTime;
		if (mStunTime > 0.0f)
		{
			mStunTime -= dt;
			if (mStunTime <= 0.0f)
			{
				mCollidedWith = CollisionType.NONE;
				if (mStunPowerup != PowerupType.NONE && mCurrentPowerUpOnMe == mStunPowerup)
				{
					mCurrentPowerUpOnMe = PowerupType.NONE;
				}
			}
		}
		mBoostTime -= dt;
		UpdateInput();
		SetBoosting(mUsingBoost || mBoostTime > 0.0f);
		if (mKartActive)
		{
			NavigateTowardsWaypoint();
		}
		if (_GameCompleted || mStopMove)
		{
			return;
		}
		mRaceTime += dt;
		mLapTime += dt;
		if (GameManager.pGameMode == GameModes.TIMEATTACK && mType == Vehicle.Type.USER)
		{
			mTimeRemaining -= dt;
			if (mTimeRemaining <= 0.0f)
			{
				mTimeRemaining = 0.0f;
				OnGameComplete();
				if (GameManager.pInstance != null)
				{
					GameManager.pLevelManager.OnGameComplete(this);
				}
			}
		}
	}

	/// <summary>
	/// Human controls that are not driving: spends the boost store while boost is held.
	/// </summary>
	public virtual void UpdateInput()
	{
		mUsingBoost = mBoostPressed && mBoostAmount > 0.0f;
		if (mUsingBoost)
		{
			mBoostAmount = Mathf.Max(0.0f, mBoostAmount - _BoostUseRate * Time.deltaTime);
		}
	}

	/// <summary>
	/// Drives the rigidbody on the ground: forward speed goes toward throttle times the effective
	/// top speed, sideways slip is damped, steering turns with speed. Stunned karts only slide, karts
	/// that finished roll to a stop.
	/// </summary>
	public virtual void FixedUpdate()
	{
		if (mStopMove || !mKartActive || mKartRigidbody.isKinematic)
		{
			return;
		}
		float dt = Time.fixedDeltaTime;
		Vector3 velocity = mKartRigidbody.velocity;
		float groundHeight;
		if (!GroundHit(out groundHeight))
		{
			if (mRampJump)
			{
				velocity.x *= 1.0f - mRampDrag * dt;
				velocity.z *= 1.0f - mRampDrag * dt;
				mKartRigidbody.velocity = velocity;
			}
			return;
		}
		if (velocity.y <= 0.0f)
		{
			if (mRampJump)
			{
				mRampJump = false;
				PlayAnimation(Vehicle.ANIM_LAND, WrapMode.Once);
			}
			Vector3 pos = mKartTransform.position;
			pos.y = groundHeight;
			mKartTransform.position = pos;
			velocity.y = 0.0f;
		}
		Vector3 forwardDir = mKartTransform.forward;
		Vector3 rightDir = mKartTransform.right;
		float forward = Vector3.Dot(velocity, forwardDir);
		float side = Vector3.Dot(velocity, rightDir);
		float target = 0.0f;
		float accel = _Acceleration * (mBrake ? 2.0f : 1.0f);
		if (mStunTime > 0.0f)
		{
			if (mSpin)
			{
				mKartTransform.Rotate(0.0f, _SpinSpeed * dt, 0.0f);
			}
		}
		else if (mBoostTime > 0.0f)
		{
			target = GetEffectiveSpeed(_TopSpeed);
			accel += mBoostForce / mKartRigidbody.mass;
		}
		else if (!mBrake && !_GameCompleted)
		{
			target = mCurrentEnginePower * GetEffectiveSpeed(_TopSpeed) * (mCurrentEnginePower < 0.0f ? 0.5f : 1.0f);
		}
		forward = Mathf.MoveTowards(forward, target, accel * dt);
		if (mStunTime <= 0.0f)
		{
			mKartTransform.Rotate(0.0f, mSteer * _SteerSpeed * dt * Mathf.Clamp(forward / 5.0f, -1.0f, 1.0f), 0.0f);
		}
		side *= Mathf.Max(0.0f, 1.0f - Mathf.Lerp(_MaxSlipDrag, _MinSlipDrag, Mathf.Abs(forward) / _TopSpeed) * dt);
		mKartRigidbody.velocity = forwardDir * forward + rightDir * side + Vector3.up * velocity.y;
		if (mType == Vehicle.Type.USER && SoundManager.pInstance != null)
		{
			SoundManager.pInstance.PlayEngine(Mathf.Abs(forward), mCurrentEnginePower < 0.0f, mCurrentEnginePower != 0.0f);
		}
	}

	/// <summary>
	/// A human kart that runs into a wall or another kart plays a crash (by the speed of the hit, in km/h).
	/// </summary>
	void OnCollisionEnter(Collision inCollision)
	{
		int layer = (inCollision.transform.root.GetComponent(typeof(Vehicle)) != null) ? GameUtilities.mVehicleMask : inCollision.gameObject.layer;
		if (mType == Vehicle.Type.USER && layer != GameUtilities.mGroundMask && SoundManager.pInstance != null)
		{
			SoundManager.pInstance.PlayCrashSound(inCollision.relativeVelocity.magnitude * 3.6f, layer, PlayerManager.pIsSinglePlayer, (int)mPlayerId);
		}
	}

	/// <summary>
	/// The human kart follows its waypoints (AiPhysCar steers toward them instead).
	/// </summary>
	protected virtual void NavigateTowardsWaypoint()
	{
		MoveToNextNode();
		DistanceCovered();
		CheckOutOfWorld(true);
		if (Vector3.Dot(Vector3.up, mKartTransform.up) < -0.8f && mResetFrameCount-- < 0)
		{
			RotateKart();
		}
	}

	public virtual void OnTriggerEnter(Collider inCollision)
	{
	}

	public void Accelerate(float inThrottle)
	{
		mCurrentEnginePower = Mathf.Clamp(inThrottle, -1.0f, 1.0f);
	}

	public void Steer(float inSteer)
	{
		mSteer = Mathf.Clamp(inSteer, -1.0f, 1.0f);
	}

	public void Brake(bool inBrake)
	{
		mBrake = inBrake;
	}

	public void Boost(bool inBoost)
	{
		mBoostPressed = inBoost;
	}

	public void LookBack(bool inLookBack)
	{
		if (mCamera != null)
		{
			mCamera.pLookBack = inLookBack;
		}
	}

	public void NextPowerup()
	{
		CyclePowerups(true);
	}

	public void PrevPowerup()
	{
		CyclePowerups(false);
	}

	private void CyclePowerups(bool inNext)
	{
		if (mPowerupManager == null || mPowerupManager.pPowerups == null || mPowerupManager.pPowerups.Count < 2)
		{
			return;
		}
		List<Powerup> powerups = mPowerupManager.pPowerups;
		Powerup moved = powerups[inNext ? 0 : powerups.Count - 1];
		powerups.Remove(moved);
		powerups.Insert(inNext ? powerups.Count : 0, moved);
		if (mUiGameInstance != null)
		{
			mUiGameInstance.PlayPowerup(mPowerupManager.pCurrentPowerupType);
		}
	}

	public float GetEffectiveSpeed(float inSpeed)
	{
		return inSpeed * mBoostFactor * (mIsBoostEnable ? _BoostSpeed : 1.0f) / (mBrakeConstant * mSurfaceConstant);
	}

	private void SetBoosting(bool inBoost)
	{
		if (inBoost == mIsBoostEnable)
		{
			return;
		}
		mIsBoostEnable = inBoost;
		EnableSpeedyLines(inBoost);
		if (inBoost)
		{
			PlayAnimation(Vehicle.ANIM_START_SPEEDING, WrapMode.Once);
			if (mType == Vehicle.Type.USER && SoundManager.pInstance != null)
			{
				SoundManager.pInstance.StopSoundTemporarily();
				if (mUsingBoost)
				{
					SoundManager.pInstance.PlayGameplaySound(SoundType.KART_BOOST, mPlayerId);
				}
				SoundManager.pInstance.PlayBoostBoostBoost();
			}
		}
		else
		{
			PlayAnimation(Vehicle.ANIM_IDLE, WrapMode.Loop);
		}
	}

	/// <summary>
	/// A track booster: full speed plus inForce (per unit of mass) for inDuration seconds.
	/// </summary>
	public void ApplyBoost(float inForce, float inDuration)
	{
		mBoostForce = inForce;
		mBoostTime = inDuration;
	}

	public void OnBoostCellCollected(BoostCell inCell)
	{
		mBoostAmount = Mathf.Min(_MaxBoost, mBoostAmount + inCell._Boost);
	}

	/// <summary>
	/// The kart loses control for a while (spinning when inSpin) and plays a crash.
	/// </summary>
	public void HitWithObstacle(bool inSpin)
	{
		if (mStunTime > 0.0f)
		{
			return;
		}
		mStunTime = _SpinDuration;
		mSpin = inSpin;
		mStunPowerup = PowerupType.NONE;
		mCollidedWith = CollisionType.OBSTALCE;
		PlayCrashAnimation();
	}

	/// <summary>
	/// Hit by a powerup: marked with its type while stopped (thrown up when inFlip), then freed.
	/// </summary>
	public void PowerupReset(bool inFlip, PowerupType inType)
	{
		mCurrentPowerUpOnMe = inType;
		mStunPowerup = inType;
		mStunTime = _HitDuration;
		mSpin = false;
		mKartRigidbody.velocity = inFlip ? Vector3.up * _FlipSpeed : Vector3.zero;
		mIsPlayingReactAnim = true;
		PlayAnimation(inFlip ? Vehicle.ANIM_SOMERSAULT : Vehicle.ANIM_RECEIVE_HIT, WrapMode.Once);
	}

	public void ResetCurrentPowerup()
	{
		mCurrentPowerUpOnMe = PowerupType.NONE;
		mBrakeConstant = 1.0f;
	}

	/// <summary>
	/// Takes inFrom's next powerup: this kart's steal display carries it over, and it is this kart's at the end.
	/// </summary>
	public void StealPowerupFrom(PhysCar inFrom)
	{
		PowerupType type = inFrom.pPowerupManager.pCurrentPowerupType;
		if (mStealPowerup == null || mPowerupBeingStolen || type == PowerupType.NONE)
		{
			return;
		}
		inFrom.pPowerupManager.RemoveFromList();
		inFrom.OnPowerupUsed();
		mPowerupBeingStolen = true;
		mStealPowerup.Activate(inFrom, this, type);
	}

	/// <summary>
	/// Stops the kart and flickers it (ObResetEffect) with control off: somersaulting where it is
	/// when inFlip, otherwise put back on the path at the last waypoint passed.
	/// </summary>
	public void Reset(bool inFlip)
	{
		mKartRigidbody.Sleep();
		if (inFlip)
		{
			PlayAnimation(Vehicle.ANIM_SOMERSAULT, WrapMode.Once);
		}
		else if (GetNodeCount() > 0)
		{
			int node = pPrevWaypointIdx;
			mKartTransform.position = GetWayPointAt(node);
			mKartTransform.rotation = GetWayPointRotation(node);
		}
		mIsOutOfWorld = false;
		mLastPosition = mKartTransform.position;
		if (mResetEffect != null)
		{
			mResetEffect.ResetObject();
		}
	}

	public void OnResetEffectCompleted()
	{
		if (!_GameCompleted && !mIsEliminated)
		{
			enabled = true;
		}
	}

	/// <summary>
	/// Switches driving off (carried by a spline jump, a lightning stun...) or back on.
	/// </summary>
	public void ActivateKart(bool inActive)
	{
		mKartActive = inActive;
		mCurrentEnginePower = 0.0f;
	}

	public void IgnoreCollision(Collider inCollider, bool inIgnore)
	{
		foreach (Collider c in GetComponentsInChildren(typeof(Collider)))
		{
			Physics.IgnoreCollision(c, inCollider, inIgnore);
		}
	}

	public void OnStayRampTrigger()
	{
		mRampJump = false;
	}

	/// <summary>
	/// Leaving a ramp: the kart flies, its horizontal speed damped by inDragScale per second.
	/// </summary>
	public void OnExitRampTrigger(float inDragScale)
	{
		mRampJump = true;
		mRampDrag = inDragScale;
		PlayRampAnimation();
	}

	void OnEnterPhysSurface(PhysSurface inSurface)
	{
		mSurfaceConstant = inSurface._SurfaceFriction / _GroundFriction;
	}

	void OnExitPhysSurface(PhysSurface inSurface)
	{
		mSurfaceConstant = 1.0f;
	}

	public bool IsOnGround()
	{
		float groundHeight;
		return GroundHit(out groundHeight);
	}

	private bool GroundHit(out float outHeight)
	{
		return UtUtilities.GetGroundHeight(mKartTransform.position + Vector3.up * _GroundCheckHeight, _GroundCheckHeight * 2.0f, out outHeight);
	}

	public int GetNodeCount()
	{
		return PathManager.GetNodeCount(mCurrentPathID);
	}

	public Vector3 GetWayPointAt(int inIndex)
	{
		return PathManager.GetNodePosition(mCurrentPathID, inIndex);
	}

	public Quaternion GetWayPointRotation(int inIndex)
	{
		return PathManager.GetNodeRot(mCurrentPathID, inIndex);
	}

	/// <summary>
	/// Moves on to the next waypoint once the kart is past the current one, that is past the line
	/// through it that halves the turn there (a shortcut's end leads back to path 0 at its resume
	/// node). Passing node 0 of path 0 after more than half of the nodes completes a lap.
	/// </summary>
	protected void MoveToNextNode()
	{
		int count = GetNodeCount();
		if (count < 2)
		{
			return;
		}
		int next = mCurrentWaypointIdx + 1;
		int path = mCurrentPathID;
		if (next >= count)
		{
			next = (path == 0) ? 0 : mResumeNode;
			path = 0;
		}
		Vector3 node = GetWayPointAt(mCurrentWaypointIdx);
		Vector3 toKart = mKartTransform.position - node;
		Vector3 across = (PathManager.GetNodePosition(path, next) - node).normalized + (node - GetWayPointAt(pPrevWaypointIdx)).normalized;
		toKart.y = 0.0f;
		across.y = 0.0f;
		if (Vector3.Dot(toKart, across) < 0.0f)
		{
			return;
		}
		bool startLine = (mCurrentPathID == 0 && mCurrentWaypointIdx == 0);
		mLastWayPointIndex = mCurrentWaypointIdx;
		mCurrentWaypointIdx = next;
		mCurrentPathID = path;
		mNumWayPointsCovered++;
		mLapNodeCount++;
		if (startLine)
		{
			if (mLapNodeCount > count / 2)
			{
				LapCompleted();
			}
			mLapNodeCount = 0;
		}
	}

	/// <summary>
	/// Adds the kart's movement toward its current waypoint since the last call.
	/// </summary>
	protected void DistanceCovered()
	{
		Vector3 pos = mKartTransform.position;
		Vector3 moved = pos - mLastPosition;
		mLastPosition = pos;
		if (GetNodeCount() == 0 || moved.sqrMagnitude > 100.0f)
		{
			return;
		}
		Vector3 dir = GetWayPointAt(mCurrentWaypointIdx) - pos;
		dir.y = 0.0f;
		mForwardDistance += Vector3.Dot(moved, dir.normalized);
	}

	/// <summary>
	/// Far below the current waypoint the kart is out of the world, and put back when inReset.
	/// </summary>
	protected void CheckOutOfWorld(bool inReset)
	{
		if (GetNodeCount() == 0 || mKartTransform.position.y > GetWayPointAt(mCurrentWaypointIdx).y - _OutOfWorldDepth)
		{
			return;
		}
		mIsOutOfWorld = true;
		if (inReset)
		{
			Reset(false);
		}
	}

	/// <summary>
	/// Sets an overturned kart back on its wheels, a little higher, keeping its heading.
	/// </summary>
	protected void RotateKart()
	{
		Vector3 forward = mKartTransform.forward;
		forward.y = 0.0f;
		mKartTransform.rotation = Quaternion.LookRotation(forward.sqrMagnitude > 0.0001f ? forward : Vector3.forward);
		mKartTransform.position += Vector3.up;
		mKartRigidbody.velocity = Vector3.zero;
		mResetFrameCount = 50;
	}

	public virtual void OnEnterShortcutPath(int inPathID, int inStartNode, int inResumeNode)
	{
		if (PathManager.GetNodeCount(inPathID) == 0)
		{
			return;
		}
		mCurrentPathID = inPathID;
		mStartNode = inStartNode;
		mResumeNode = inResumeNode;
		mCurrentWaypointIdx = 0;
	}

	public virtual void OnExitShortcutPath(int inPathID, int inResumeNode)
	{
		if (mCurrentPathID == inPathID && inResumeNode >= 0)
		{
			mCurrentPathID = 0;
			mCurrentWaypointIdx = inResumeNode;
		}
	}

	/// <summary>
	/// HUD: race time (time left in time attack, the level's time in collectibles), boost store and
	/// the hurry-up flicker.
	/// </summary>
	public void UpdateUI()
	{
		if (mUiGameInstance == null)
		{
			return;
		}
		bool timeAttack = (GameManager.pGameMode == GameModes.TIMEATTACK);
		float time = timeAttack ? mTimeRemaining : mRaceTime;
		if (GameManager.pGameMode == GameModes.COLLECTION_RACE)
		{
			time = LevelManager.pTimeRemaining;
		}
		mUiGameInstance.SetTime(GameUtilities.TimeFormat(time));
		mUiGameInstance.SetBoost(mBoostAmount, _MaxBoost);
		if (timeAttack && !_GameCompleted && mTimeRemaining < _HurryUpTime)
		{
			if (!mTextFlickeringStarted)
			{
				mTextFlickeringStarted = true;
				mUiGameInstance.Flicker(mUiGameInstance.pHurryUp, 0.25f, mTimeRemaining);
			}
		}
		else
		{
			mTextFlickeringStarted = false;
		}
	}

	/// <summary>
	/// Negative when this kart ranks ahead of inOther. By distance, karts that finished come first,
	/// in finishing order.
	/// </summary>
	public int CompareTo(PhysCar inOther, PhysCarComparer.ComparisonMethod inMethod)
	{
		switch (inMethod)
		{
		case PhysCarComparer.ComparisonMethod.COINS_COLLECTED:
			return inOther.mCoinsCollected.CompareTo(mCoinsCollected);
		case PhysCarComparer.ComparisonMethod.POINTS:
			return inOther.GetGrandPrixPoints().CompareTo(GetGrandPrixPoints());
		case PhysCarComparer.ComparisonMethod.LAP_TIME:
			return mLapTime.CompareTo(inOther.mLapTime);
		case PhysCarComparer.ComparisonMethod.RACE_TIME:
			return mRaceTime.CompareTo(inOther.mRaceTime);
		case PhysCarComparer.ComparisonMethod.PLAYER_ID:
			return mPlayerId.CompareTo(inOther.mPlayerId);
		case PhysCarComparer.ComparisonMethod.POSITION:
			return mPosition.CompareTo(inOther.mPosition);
		}
		int order = mGameCompletionOrder;
		int otherOrder = inOther.mGameCompletionOrder;
		if (order != otherOrder)
		{
			if (order == 0 || otherOrder == 0)
			{
				return (order == 0) ? 1 : -1;
			}
			return order.CompareTo(otherOrder);
		}
		return inOther.mForwardDistance.CompareTo(mForwardDistance);
	}
}
