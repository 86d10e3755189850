using UnityEngine; using System.Reflection; using System.Collections.Generic; using System.Collections;

// Push the kart to geometric path by using design spline
public class SplineJump : MonoBehaviour {
	/// <summary>
	/// Per-kart state while riding the spline. A slot is free while mPhysCar is null.
	/// </summary>
	public class CarOnSpline {
		public float mDistance;	// distance covered so far on spline
		public PhysCar mPhysCar;	// physics car
		public GameObject mWheel0, mWheel1, mWheel2, mWheel3;		// Wheels
		public Vector3 mOffset = Vector3.zero;	// offset
		public Vector3 mVelocity = Vector3.zero;	// Direction Vector
	}
	
	// Design spline
	public SplineControl _JumpSpline;
	
	// Push kart with a force
	public float _Force = 60f;
	
	// Whether to play fly animation or not
	public bool _ForceFlyAnimation = true;
	
	CarOnSpline[] mCarInfo = new CarOnSpline[6];
	
	// Start
	void Start() {
		// The loop fills every slot, so later checks only need to test mPhysCar, never the slot
		// itself.
		for (int i = 0; i < mCarInfo.Length; mCarInfo[i++] = new CarOnSpline() );
		
		// The SplineControl stays disabled. This script reads its spline and Speed and moves the
		// karts itself.
		_JumpSpline.enabled = false;
	}
	
	/// <summary>
	/// Returns the first free slot. When all six are in use it returns mCarInfo.Length.
	/// </summary>
	int GetValidIdx() {
		int i = 0;
		for (; i < mCarInfo.Length; ++i) {
			if ( mCarInfo[i].mPhysCar == null ) {
				break;
			}
		}
		return i;
	}

	// Trigger function - Called when some other gameobject collides triggers this.
	void OnTriggerEnter(Collider inColl)	{
		if( inColl.gameObject.layer == GameUtilities.mChassisMask) {
			int idx = GetValidIdx();
			if( idx >= mCarInfo.Length ) {
				return;
			}
			// Get physcar script
			mCarInfo[idx].mPhysCar = inColl.transform.root.GetComponent(typeof(PhysCar)) as PhysCar;
			if( mCarInfo[idx].mPhysCar == null ) {
				UtDebug.LogError( " Car script is not attached to : " + inColl.gameObject.name );
				return;
			}
			// A whirlwind kart is placed on its next waypoint instead of riding the spline, and
			// its slot is released at once.
			if( mCarInfo[idx].mPhysCar.pCurrentPowerUpOnMe == PowerupType.WHIRL_WIND ) {
				mCarInfo[idx].mPhysCar.transform.position = PathManager.GetNodePosition(mCarInfo[idx].mPhysCar.pCurrentPathID, mCarInfo[idx].mPhysCar.pNextWaypointIdx);
				mCarInfo[idx].mPhysCar = null;
				return;
			}
			
			// A kart with some other powerup acting on it is not taken onto the spline. Karts with
			// none ride it.
			if( mCarInfo[idx].mPhysCar.pCurrentPowerUpOnMe != PowerupType.NONE ) {
				mCarInfo[idx].mPhysCar = null;
				return;
			}
			// At least four Wheel components are expected under the kart root.
			Component[] lWheels = inColl.transform.root.GetComponentsInChildren(typeof(Wheel));
			mCarInfo[idx].mWheel0 = lWheels[0].gameObject;
			mCarInfo[idx].mWheel1 = lWheels[1].gameObject;
			mCarInfo[idx].mWheel2 = lWheels[2].gameObject;
			mCarInfo[idx].mWheel3 = lWheels[3].gameObject;

			// Calculate Car's position with respect to start of the spline
			Vector3 lDestPos = _JumpSpline.mSpline.mNodes[0].mPoint - mCarInfo[idx].mPhysCar.transform.position;
			// Height is ignored, so the offset is horizontal only. A kart 3 units to the right of
			// node 0 gets mOffset.x = 3 and rides parallel to the spline.
			lDestPos.y = 0.0f;
			mCarInfo[idx].mDistance = 0.0f;
			// Remember the X offset
			mCarInfo[idx].mOffset.x = -Vector3.Dot( lDestPos, mCarInfo[idx].mPhysCar.transform.right );
			// Remoebr the velocity
			mCarInfo[idx].mVelocity = mCarInfo[idx].mPhysCar.rigidbody.velocity;
			// Make this car as topologically independent 
			mCarInfo[idx].mPhysCar.rigidbody.isKinematic = true;
            mCarInfo[idx].mPhysCar.ActivateKart(false);
			mCarInfo[idx].mPhysCar.pRampJump = true;
			if (_ForceFlyAnimation) {
				mCarInfo[idx].mPhysCar.PlayFlyAnimation();
			} else {
				mCarInfo[idx].mPhysCar.PlayRampAnimation();
			}
			// Set Aniamtion Speed
			SetAnimationSpeed(idx, 0.5f);
		}
	}
	
	void LateUpdate() {
		if(WiiManager.pIsGamePaused) {
			return;
		}
		// Movement is skipped while paused and for 0.2 s after the home menu time, so karts do not
		// jump ahead on resume.
		if (WiiManager.pInstance != null && WiiManager.pInstance.pHomeMenuTime + 0.2f > Time.time) {
			return;
		}
		MoveOnSpline();
	}
	
	/// <summary>
	/// Move activated kart on spline
	/// </summary>
	public void MoveOnSpline() {
		for (int i = 0; i < mCarInfo.Length; ++i) {
			bool lEnd = false;
			if( mCarInfo[i].mPhysCar == null ) {
				continue;
			}
			// Exit
			if( _JumpSpline.mSpline == null ) {
				// Return, not continue: without a spline no slot moves this frame.
				return;
			}
			
			// Increase the dist on spline
			mCarInfo[i].mDistance += _JumpSpline.Speed;
			// Distance grows by Speed per frame, not per second. The jump ends one unit short of
			// the full length, so with Speed 2 and length 101 it ends after 50 frames.
			lEnd = (mCarInfo[i].mDistance >= _JumpSpline.mSpline.mLinearLength - 1);

			//Move Car On Spline's local position
			SetPosOnSpline(i);
			// Progress counts 5 units per second while on the spline.
			mCarInfo[i].mPhysCar.pDistanceCovered += 5f * Time.deltaTime;
			
			if (lEnd) {
				if (mCarInfo[i].mPhysCar.pType == Vehicle.Type.USER && SoundManager.pInstance != null) {
					SoundManager.pInstance.PlayGameplaySound(SoundType.KART_SPLINE_JUMP, mCarInfo[i].mPhysCar.pPlayerId);
				}
				// Set Animation Speed
				SetAnimationSpeed(i, 1.0f);
				//Player Activated
				mCarInfo[i].mPhysCar.ActivateKart(true);
				// Set Topology to dependent 
				mCarInfo[i].mPhysCar.rigidbody.isKinematic = false;
				// Kinematic is cleared before the impulse so AddForce takes effect. Scaling by
				// mass makes the speed change equal _Force whatever the mass, so 60 adds 60
				// units/s.
				mCarInfo[i].mPhysCar.rigidbody.WakeUp();
				mCarInfo[i].mPhysCar.pRampJump = true;
				// Push kart with a force( mass is multiplied because of changed in phsyics version )
				mCarInfo[i].mPhysCar.rigidbody.AddForce(mCarInfo[i].mPhysCar.transform.forward * _Force * mCarInfo[i].mPhysCar.rigidbody.mass, ForceMode.Impulse);
				mCarInfo[i].mPhysCar = null;
			}
		}
	}
	
	IEnumerator PushCar(GameObject inObject) {
			if ( inObject.rigidbody.IsSleeping() ) {
				inObject.rigidbody.WakeUp();
			}
			inObject.rigidbody.AddForce(inObject.transform.forward * 60 * inObject.rigidbody.mass, ForceMode.Impulse );
			yield return new WaitForSeconds(0);
	}

	/// <summary>
	/// Sets the car to a particular position on the spline.
	/// </summary>
	public virtual void SetPosOnSpline(int inIdx) {
		PhysCar lPhysCar = mCarInfo[inIdx].mPhysCar;
		
		Vector3 lNewPos;
		Quaternion lNewRot;
		
		if( _JumpSpline.mSpline != null ) {

			// Set new Position on the spline at specific distance covered so far on the spline
			mCarInfo[inIdx].mDistance = _JumpSpline.mSpline.GetPosQuatByDist(mCarInfo[inIdx].mDistance, out lNewPos, out lNewRot);
			
			if (_JumpSpline.Speed < 0 && _JumpSpline.FlipDirOnBackward) {
				if (_JumpSpline.mSpline.mHasQ || _JumpSpline.mSpline.mAlignTangent) {
					Vector3 lTemp = lNewRot.eulerAngles;
					// This rotation is because we need the objects always look towards +z
					lNewRot = Quaternion.Euler(lTemp.x, lNewRot.eulerAngles.y + 180.0f, lNewRot.eulerAngles.z);
				}
			}
			
			if (_JumpSpline.SmoothMovement) {
				// At distance 0, lSF is 1 and the current rotation is kept. At 1 it is 0.2, mostly
				// the spline rotation. From 1.25 on, Slerp clamps it to 0, the pure spline
				// rotation.
				float lSF = ( 1.0f - mCarInfo[inIdx].mDistance ) * 0.8f + 0.2f;
				lPhysCar.transform.rotation = Quaternion.Slerp(lNewRot, lPhysCar.transform.rotation, lSF );
			} else if (_JumpSpline.mSpline.mHasQ || _JumpSpline.mSpline.mAlignTangent) {
				lPhysCar.transform.rotation = lNewRot;
			}
			
			// Change the height of the kart with respect to bump
			if (_JumpSpline.GroundCheck) {
				float lGroundHeight;
				// The ground probe starts GroundCheckStartHeight above the spline point, and the
				// kart is then put at the ground height found.
				lNewPos.y += _JumpSpline.GroundCheckStartHeight;
				UtUtilities.GetGroundHeight(lNewPos, _JumpSpline.GroundCheckDist, out lGroundHeight);
				lNewPos.y = lGroundHeight;
			}
			
			lPhysCar.transform.position = lNewPos +
			( lPhysCar.transform.right * mCarInfo[inIdx].mOffset.x + lPhysCar.transform.up * mCarInfo[inIdx].mOffset.y + lPhysCar.transform.forward * mCarInfo[inIdx].mOffset.z );
			
			//Make the wheel spin according to forward direction
			float lRadius = 2.0f;
			// The wheels turn 360/(4π) ≈ 28.6 degrees per second of fixed time, about 0.57 degrees
			// per call at 0.02 s.
			float lPerimeter = lRadius * Mathf.PI * 2.0f;
			float lSpeed = 1.0f;
			
			mCarInfo[inIdx].mWheel0.transform.Rotate( 360 * ( lSpeed/lPerimeter ) * Time.fixedDeltaTime, 0.0f, 0.0f );
			mCarInfo[inIdx].mWheel1.transform.Rotate( 360 * ( lSpeed/lPerimeter ) * Time.fixedDeltaTime, 0.0f, 0.0f );
			mCarInfo[inIdx].mWheel2.transform.Rotate( 360 * ( lSpeed/lPerimeter ) * Time.fixedDeltaTime, 0.0f, 0.0f );
			mCarInfo[inIdx].mWheel3.transform.Rotate( 360 * ( lSpeed/lPerimeter ) * Time.fixedDeltaTime, 0.0f, 0.0f );
		}
	}
	
	void SetAnimationSpeed (int inIdx, float inSpeed) {    
        foreach (Animation lAnimation in mCarInfo[inIdx].mPhysCar.transform.GetComponentsInChildren(typeof(Animation))) {
			foreach (AnimationState lState in lAnimation) {
				lState.speed = inSpeed;
			}
		}
	}
	
	/// <summary>
	/// Releases every kart without the launch. Unlike the normal end, this sets pRampJump false.
	/// </summary>
	public void ResetSplineJump() {
		for(int i = 0; i < mCarInfo.Length; ++i ) {
			if ( mCarInfo[i].mPhysCar == null ) {
				continue;
			}
			// Set Animation Speed
			SetAnimationSpeed(i, 1.0f);
			//Player Activated
			mCarInfo[i].mPhysCar.ActivateKart(true);
			mCarInfo[i].mPhysCar.rigidbody.isKinematic = false;
			mCarInfo[i].mPhysCar.rigidbody.WakeUp();
			mCarInfo[i].mPhysCar.pRampJump = false;
			mCarInfo[i].mPhysCar = null;
		}
	}
}
