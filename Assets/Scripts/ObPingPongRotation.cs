/*
 * Rocks the object's local rotation back and forth on each axis between _MinRotation and
 * _MaxRotation.
 */
using UnityEngine;

public class ObPingPongRotation : MonoBehaviour 
{
	public Vector3 _Speed = Vector3.zero;
	public Vector3 _MinRotation = Vector3.zero;
	public Vector3 _MaxRotation = Vector3.zero;
	
	// Update is called once per frame
	void Update () 
	{
		Vector3 _Rotation = Vector3.zero;
		for(int i = 0; i < 3; i++)
		{
			float _Diff = _MaxRotation[i] - _MinRotation[i];
			// An axis with max not above min stays fixed at min.
			if(_Diff > 0)
			{
				// With min 0, max 30 and speed 10, the angle is 20 at t=2 and 20 again at t=4, on
				// the way back.
				_Rotation[i] = _MinRotation[i] + Mathf.PingPong(Time.time * _Speed[i], _Diff);
			}
			else
			{
				_Rotation[i] = _MinRotation[i];
			}
		}
		
		// Overwrites the whole local rotation each frame, so other rotation changes do not
		// persist.
		transform.localEulerAngles = _Rotation;
	}
}
