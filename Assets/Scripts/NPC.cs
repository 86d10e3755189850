using UnityEngine;

public class NPC : MonoBehaviour
{
	private	Vector3		mDestination;
	private Vector3		mDirection;

	public Transform	_Node1;
	public Transform	_Node2;
	public float		_Speed		= 5.0f;

	void Start()
	{
		_Node1.LookAt(_Node2.position);
		_Node2.LookAt(_Node1.position);
		SwitchDirection();
	}
	
	void Update()
	{
		// Update my Position
		transform.position = transform.position + (mDirection * _Speed * Time.deltaTime);
		
		// Arrival test: a squared distance under 2 means the walker is within about 1.41 units of
		// the destination.
		if ( (transform.position - mDestination).sqrMagnitude < 2.0f)
		{
			SwitchDirection();
		}
	}
	
	/// <summary>
	/// Heads for whichever node is farther away, so reaching one node turns the walker toward the
	/// other.
	/// </summary>
	void SwitchDirection()
	{
		// Find Distance
		float dist1 = Vector3.Distance(transform.position, _Node1.position);
		float dist2 = Vector3.Distance(transform.position, _Node2.position);
		
		if (dist1 > dist2)
		{
			mDestination= _Node1.position;		// Do not turn around until we hit ndoe1
		}
		else
		{
			mDestination = _Node2.position;		// Do not turn around until we hit node2
		}

		// Update Direction
		mDirection	= mDestination - transform.position;
		mDirection.Normalize();
		
		// Update Look at
		transform.LookAt(mDestination);
	}
	
	// Editor Only Commands
	void OnDrawGizmos()
	{
		Gizmos.color	= Color.red;
		Gizmos.DrawWireCube(mDestination, new Vector3(1.0f, 1.0f, 1.0f));
	}
	
	/// <summary>
	/// Off-screen walkers stop moving until they are seen again.
	/// </summary>
	void OnBecameInvisible()
	{
		enabled = false;
	}
	
	void OnBecameVisible()
	{
		enabled = true;
	}
}
