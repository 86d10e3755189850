/*
 * Spins the object by _Speed degrees per second about each of its local axes, scaled by frame
 * time.
 */
using UnityEngine;

public class ObRotate : MonoBehaviour 
{
	public Vector3 _Speed;
	private Transform mMyTransform;
	
	void Awake () 
	{
		// Caches the transform so Update does not fetch it every frame.
		mMyTransform = transform;
	}
	
	// Update is called once per frame
	void Update () 
	{
		float _DeltaTime = Time.deltaTime;
		
		mMyTransform.Rotate(_Speed.x * _DeltaTime, _Speed.y * _DeltaTime, _Speed.z * _DeltaTime);
	}
}
