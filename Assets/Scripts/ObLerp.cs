/*
 * Moves the object back and forth along its forward axis. Update eases it toward mDestination.
 * Every tenth frame, once it is within 2 units, SwitchDirection aims _Distance the other way from
 * wherever it now is.
 */
using UnityEngine;

public class ObLerp : MonoBehaviour 
{
	public float _Speed = 5f;
	public float _Distance = 25f;
	
	private Vector3 mDestination;
	private bool mIsFromOrg = false;
	
	// Use this for initialization
	void Start () 
	{
		SwitchDirection();
	}	
	
	void Update () 
	{
		// Lerps a fixed fraction of the remaining gap each frame, so the motion slows as it closes
		// in.
		transform.position = Vector3.Lerp(transform.position, mDestination, _Speed * Time.deltaTime);
		
		if(Time.frameCount %10 == 0)
		{
			// A squared distance under 4 means within 2 units of the destination.
			if((transform.position - mDestination).sqrMagnitude < 4f)
			{
				SwitchDirection();
			}
		}
		
	}
	
	void SwitchDirection()
	{
		mIsFromOrg = !mIsFromOrg;
		
		Vector3	offset = transform.forward * _Distance;
		
		// Because the offset starts from the current position, each leg can begin up to 2 units
		// short of the last target.
		mDestination = transform.position + ((mIsFromOrg) ? offset: -offset);
		mDestination.y = transform.position.y;
	}
	
}
