/*
 * Shield powerup: Use takes the pooled shield object, parents it to the kart at zero scale, and
 * Update runs a timeline from Time.time stamps. The shield grows over _BlowUpDuration. After Done
 * it blinks _NumBlinks times, then shrinks over _ImplodeDuration, after which DisableShield
 * returns the object to the pool and frees the kart. An implode is also scheduled on its own for
 * _ImplodeDuration before _Duration ends. Another kart's chassis entering the trigger is reset and
 * the shield is consumed. A TikiManObject collider is ignored by the kart while inside and
 * consumes the shield on exit.
 */
using UnityEngine;

public class Shield : Powerup {
	private Transform mShield = null;
	private Transform mShieldParticle = null;
	
	/// <summary>
	/// TikiManObject collider now being ignored; while set, OnEnterTrigger does nothing.
	/// </summary>
	private Collider mLastCollider = null;
	
	public float _HeightOffset = 0.0f;
	public float _BlowUpDuration = 0.0f;
	public float _ImplodeDuration = 0.0f;
	public float _HalfBlinkDuration = 0.0f;
	public int _NumBlinks = 0;
	public Vector3 _ParticlesOffset = Vector3.zero;
	
	/// <summary>
	/// Time.time stamps. PositiveInfinity means not scheduled, since Time.time never exceeds it.
	/// </summary>
	private float mImplodeStartPoint = 0.0f;
	private float mBlinkStartPoint = 0.0f;
	private float mBlinkDuration = 0.0f;
	
	public override void Init () {
		base.Init ();
		mType = PowerupType.SHIELD;
		
		// Zero or negative settings fall back to defaults, so the divisions in Update never divide
		// by zero.
		if (_BlowUpDuration <= 0)
			_BlowUpDuration = 0.1f;
		if (_ImplodeDuration <= 0)
			_ImplodeDuration = 0.1f;
		if (_HalfBlinkDuration <= 0)
			_HalfBlinkDuration = 0.1f;
		if (_NumBlinks <= 0)
			_NumBlinks = 4;
		
		// Total blink time, e.g. 0.1 × 2 × 4 = 0.8 s.
		mBlinkDuration = _HalfBlinkDuration * 2 * _NumBlinks;
	}
	
	
	public override void Use (Transform obj)
	{
		if (mUsed == true)
			return;
		
		if (mPrefab == null) {
			Debug.LogError("mPrefab is null for : " + mType);
			Done();
			return;
		}

		// Nothing happens while the kart already carries an effect in pCurrentPowerUpOnMe.
		if (PrefabManager.pInstance != null && mPhysCar.pCurrentPowerUpOnMe == PowerupType.NONE && mPhysCar != null) {
			mPhysCar.pCurrentPowerUpOnMe = PowerupType.SHIELD;
			
			mShield = mPrefab._Transform;
			PowerupCollision collider = mShield.GetComponent(typeof(PowerupCollision)) as PowerupCollision;
			collider.SetParam(mPhysCar, this);
			
			mShield.gameObject.SetActiveRecursively(true);
			Vector3 pos = obj.position;
			pos.y += _HeightOffset;
			mShield.position = pos;
			mShield.rotation = obj.rotation;
			
			mShieldParticle = mShield.FindChild("PfPrtShieldImpact");
			if (mShieldParticle != null) {
				// Impact particles stay off until PlayImpactParticle.
				GameUtilities.SetParticleEmit(mShieldParticle.gameObject, false);	
			}
			
			// Parented after placement so the shield follows the kart.
			mShield.parent = obj;
			
			mShield.localScale = Vector3.zero;
			
			// Example: _Duration 10 and _ImplodeDuration 0.5, used at t = 20, starts the implode
			// at t = 29.5.
			mImplodeStartPoint = Time.time + _Duration - _ImplodeDuration;
			mBlinkStartPoint = float.PositiveInfinity;
			
			if (SoundManager.pInstance != null && mPhysCar.pType == Vehicle.Type.USER) {
				SoundManager.pInstance.PlayPowerupSound(PowerupType.SHIELD, mPhysCar.pPlayerId, 0, false);
				SoundManager.pInstance.PlayPowerupFeedback(true);
			}
			
			base.Use(obj);
		}
	}
	
	public override void Update ()
	{
		mElapsedTime += Time.deltaTime;
		
		if (mElapsedTime < _BlowUpDuration)
		{
			// Grows linearly from nothing to full size.
			mShield.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, mElapsedTime/_BlowUpDuration);
		}
		
		if (Time.time > mBlinkStartPoint)
		{
			float blinkElapsedTime = Time.time - mBlinkStartPoint;
			// Even half-blinks hide the shield and odd ones show it. With a 0.1 s half-blink:
			// 0–0.1 s hidden, 0.1–0.2 s shown.
			int blinkNo = (int)(blinkElapsedTime/_HalfBlinkDuration);
			if (blinkNo%2 == 0)
			{
				mShield.localScale = Vector3.zero;
			}
			else
			{
				mShield.localScale = Vector3.one;
			}
			// After the last blink, the shield is restored to full size and the implode starts at
			// once.
			if (blinkElapsedTime > mBlinkDuration)
			{
				mShield.localScale = Vector3.one;
				mBlinkStartPoint = float.PositiveInfinity;
				mImplodeStartPoint = Time.time;
			}
		}
		
		if (Time.time > mImplodeStartPoint)
		{
			float implodeElaspedTime = Time.time - mImplodeStartPoint;
			// Lerp clamps its fraction at 1, so the scale stays at zero once the implode time has
			// passed.
			mShield.localScale = Vector3.Lerp(Vector3.one, Vector3.zero, implodeElaspedTime/_ImplodeDuration);
			if (implodeElaspedTime > _ImplodeDuration)
				DisableShield();
		}
	}

	public override void Done ()
	{
		// The slot is not released here. Release waits for the blink and implode, then
		// DisableShield calls base.Done.
		StartBlink();
	}
	
	private void StartBlink ()
	{
		mBlinkStartPoint = Time.time;
	}
	
	private void DisableShield ()
	{
		if (SoundManager.pInstance != null && mPhysCar.pType == Vehicle.Type.USER) {
			SoundManager.StopPool(mPhysCar.pPlayerId,"PowerupPool");
		}
		
		if (mShield != null) {
			mShield.gameObject.SetActiveRecursively(false);
			mShield.parent = PrefabManager.pInstance.pPowerupsInGame;
		}
		
		if (mShieldParticle != null && mShield != null) {
			mShieldParticle.parent = mShield.transform;
		}
		
		// Clears the kart's mark so another effect can be used.
		mPhysCar.pCurrentPowerUpOnMe = PowerupType.NONE;
		
		base.Done();
	}
	
	public override void OnEnterTrigger (Collider inColl, MonoBehaviour inCaller)
	{
		if (mPhysCar != null && mLastCollider == null) {
			if (inColl.gameObject.layer == GameUtilities.mChassisMask)
			{
				PhysCar otherCar = (inColl.transform.root.GetComponent(typeof(PhysCar)) as PhysCar);
				if (otherCar != mPhysCar) {
					// Hitting another kart resets that kart and consumes the shield.
					otherCar.Reset (true);
					PlayImpactParticle ();
					mPhysCar.pPowerupManager.Remove();
				}
			} else if(inColl.transform.parent != null
					&& (inColl.transform.parent.gameObject.GetComponent(typeof(TikiManObject)) as TikiManObject) != null) 
			{
				// make the kart ignore the trigger
				mPhysCar.IgnoreCollision(inColl, true);
				// Remembered so OnExitTrigger can restore collisions with this collider.
				mLastCollider = inColl;
			}
		}
	}
	
	public override void OnExitTrigger (Collider inColl, MonoBehaviour inCaller)
	{
		if (mLastCollider == inColl) {
			mPhysCar.IgnoreCollision(inColl, false);
			mLastCollider = null;
			PlayImpactParticle();
			mPhysCar.pPowerupManager.Remove();
		}
	}
	
	private void PlayImpactParticle ()
	{
		if (mShieldParticle != null) {
			// Forward offset scales with speed. Example: x 0.01, speed 20 and y 1 give 0.2 forward
			// and 1 up.
			Vector3 offset = mPhysCar.pKartTransform.forward * _ParticlesOffset.x * mPhysCar.pSpeed + Vector3.up * _ParticlesOffset.y;
			StartCoroutine(GameUtilities.SetParticleEmit(mShieldParticle.gameObject, mShield.position + offset, .6f));
		}
	}
}
