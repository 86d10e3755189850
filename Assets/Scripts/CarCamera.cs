using UnityEngine;

/// <summary>
/// A player's camera (on the kart's "Eye"): TRACK follows behind the kart (ahead while looking
/// back), ORBIT circles it, SPECTATING follows another kart. The field of view widens with speed.
/// </summary>
public class CarCamera : MonoBehaviour
{
	public enum State
	{
		TRACK,
		ORBIT,
		SPECTATING
	}

	public float _Height = 2.5f;
	public float _HeightDisplacement = 1.0f;
	public float _Distance = 6.0f;
	public float _Damping = 5.0f;
	public float _OrbitSpeed = 30.0f;
	public float _MinFOV = 60.0f;
	public float _MaxFOV = 75.0f;

	private State mState = State.TRACK;
	private PhysCar mTarget = null;
	private Transform mSpectatingTarget = null;
	private bool mLookBack = false;
	private float mOrbitAngle = 0.0f;

	public State pState
	{
		get { return mState; }
		set { mState = value; }
	}

	public Transform pSpectatingTarget
	{
		set { mSpectatingTarget = value; }
	}

	public PhysCar pTarget
	{
		set { mTarget = value; }
	}

	public bool pLookBack
	{
		set { mLookBack = value; }
	}

	/// <summary>
	/// Puts the camera straight at its place, without damping.
	/// </summary>
	public void Reset()
	{
		Follow(1.0f);
	}

	void LateUpdate()
	{
		Follow(Time.deltaTime * _Damping);
	}

	private void Follow(float inBlend)
	{
		Transform target = (mState == State.SPECTATING && mSpectatingTarget != null) ? mSpectatingTarget : (mTarget != null ? mTarget.transform : null);
		if (target == null)
		{
			return;
		}
		Vector3 back = mLookBack ? target.forward : -target.forward;
		if (mState == State.ORBIT)
		{
			mOrbitAngle += _OrbitSpeed * Time.deltaTime;
			back = Quaternion.Euler(0.0f, mOrbitAngle, 0.0f) * back;
		}
		transform.position = Vector3.Lerp(transform.position, target.position + back * _Distance + Vector3.up * _Height, inBlend);
		transform.LookAt(target.position + Vector3.up * _HeightDisplacement);
		if (camera != null && mTarget != null)
		{
			camera.fieldOfView = Mathf.Lerp(_MinFOV, _MaxFOV, mTarget.pSpeed / mTarget._TopSpeed);
		}
	}
}
