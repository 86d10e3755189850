/*
 * Bobs the object around a centre point on each axis that has both a speed and a distance set.
 * Each offset is -cos(2π·t·speed)·distance, so each axis starts at centre minus distance.
 * pStartPosition lets other code move the centre.
 */
using UnityEngine;

public class ObFloat : MonoBehaviour 
{
	public Vector3 _Speed;
	public Vector3 _Distance;
	private Vector3 mStartPosition;
	
	public Vector3	pStartPosition
	{
		get { return mStartPosition;}
		set { mStartPosition = value;}
	}
	
	// Use this for initialization
	void Start () 
	{
		mStartPosition = transform.position;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Recomputes only on even frames, halving the work at the cost of smoothness.
		if(Time.frameCount % 2 == 0)
		{
			Vector3 _Position =  mStartPosition;
			
	        var _ElapsedTime = Time.timeSinceLevelLoad;
			var _Angle       = _ElapsedTime * Mathf.PI * 2; 
			
			if((_Speed.x != 0) && (_Distance.x != 0))
			_Position.x = mStartPosition.x + (-Mathf.Cos(_Angle * _Speed.x)* _Distance.x);
			if((_Speed.y != 0) && (_Distance.y != 0))
			_Position.y = mStartPosition.y + (-Mathf.Cos(_Angle * _Speed.y)* _Distance.y);
			if((_Speed.z != 0) && (_Distance.z != 0))
			_Position.z = mStartPosition.z + (-Mathf.Cos(_Angle * _Speed.z)* _Distance.z);
			
			transform.position = _Position;		
		}
	}
}
