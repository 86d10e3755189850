using UnityEngine; using System.Reflection; using System.Collections.Generic; using System.Collections;

// Push the kart to ramp path in a spline style
public class SlerpKart : MonoBehaviour {
	private const float KART_WIDTH = 2.5f;	// width between two kart
	
	public Transform _FromPoint;	// start point from which we can start pushing kart 

	public Transform _ToPoint;	// end point to which the kart is pushed

	public Transform _Center;	// center point a point which controls the slerp curve
	
	// velocity at which kart is pushed along the spline path
	public float _VelocityFactor = 130f;

	// duration in seconds, for which we want to slerp the kart over the spline path
	public float _Duration = 2f;
	
	// start timer used internally for slerping
	private float[] mStartTimes = new float[6];		// required for physcar
	
	// flag to identify if to point is set or not
	bool[] mToPointsSet = new bool[6];
	
	//array of to points
	private Vector3[] mToPoints = new Vector3[6];
	
	// physics car
	private PhysCar[] mPhysCars = new PhysCar[6];		// required for physcar
		
	// Start is called on the frame when a script is enabled just before any of the Update methods is called the first time.
	void Start() {	
		// Assigns the to points for spline movement
		for (int i = 0; i < 2; i++) {
			// Lanes sit KART_WIDTH apart along _ToPoint's right axis: slot 0 is 5 units left, slot
			// 1 is 2.5 units left, and slot 2 is on _ToPoint itself.
			mToPoints[i] = _ToPoint.position - _ToPoint.transform.right * KART_WIDTH * ( 2 - i );
		}
		mToPoints[2] = _ToPoint.position;
		for (int i = 3; i < 6; i++) {
			// Slots 3, 4 and 5 sit 2.5, 5 and 7.5 units to the right, so six karts can land side
			// by side.
			mToPoints[i] = _ToPoint.position + _ToPoint.transform.right * KART_WIDTH * ( i + 1 - 3 );
		}
	}
	
	/// <summary>
	/// Claims the first free slot. When all six are taken it returns 0, and the kart already in
	/// slot 0 gets replaced.
	/// </summary>
	int SetToPoint() {
		for (int i = 0; i < 6; i++ ) {
			if (!mToPointsSet[i]) {
				mToPointsSet[i] = true;
				return i;
			}
		}
		return 0;
	}
	
	// Trigger function - Called when some other gameobject collides triggers this.
	void OnTriggerEnter(Collider inColl) {
		if (inColl.gameObject.layer == GameUtilities.mChassisMask && inColl.transform.root != null) {
			int idx = SetToPoint();
			mPhysCars[idx] = inColl.transform.root.GetComponent(typeof(PhysCar)) as PhysCar;
			mPhysCars[idx].ActivateKart(false);
			mStartTimes[idx] = Time.time;
		}		
	}
	
	// Update is called once per frame
	void Update () {
		for (int i = 0; i < 6; i++ ){
			if (mToPointsSet[i]) {
				float lElapsedTime = Time.time - mStartTimes[i];
				Transform lCarTransform = mPhysCars[i].transform;
				
				// Slerping the offsets from _Center bends the path into an arc around _Center. The
				// centre is added back below, and Vector3.Slerp clamps t at 1.
				lCarTransform.position = Vector3.Slerp(_FromPoint.position - _Center.position,mToPoints[i] - _Center.position, lElapsedTime / _Duration);
				lCarTransform.rotation = Quaternion.Slerp(lCarTransform.rotation, _ToPoint.rotation, lElapsedTime / _Duration);
				lCarTransform.position += _Center.position;
				
				// Past _Duration the kart snaps to its lane point, gets control back and is
				// launched forward at _VelocityFactor. Clearing the flag frees the slot.
				if (lElapsedTime > _Duration ) {
					mToPointsSet[i] = false;
					lCarTransform.position = mToPoints[i];
					mPhysCars[i].ActivateKart(true);
					lCarTransform.rigidbody.velocity = lCarTransform.forward * _VelocityFactor;
					mPhysCars[i] = null;
				}
			}
		}
	}
}
