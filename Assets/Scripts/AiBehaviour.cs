/*
 * Base class for AI cars built on PhysCar. It holds tuning values for a forward detection arc and
 * offers InitAi as an empty override hook. It also scans LevelManager.pAllPhysCars for another car
 * inside that arc.
 */
using UnityEngine;

/// <summary>
/// Defines all the common attributes and properties for a Ai behaviour
/// </summary>
public class AiBehaviour : PhysCar
{
	public bool _LogTraces = false;

	public enum AIState:int
	{
		eNone,
		eNotRace,
		eRunnning,
		eCollided
	}

	public float _SafeDistance = 4;
	public float _ArcAngle = 45;

	protected float mAccumTime = 0;
    
	[System.NonSerialized]
	public Transform mSplineObject = null;
	
	protected CollisionFlags mCollStatus;


    public virtual void InitAi (Vector3 inOffset, bool inUpdateOffset)
	{

	}
	
	/// <summary>
	/// Returns the first other car, in pAllPhysCars order, that lies inside the arc; it does not
	/// compare distances. Returns null when no car is inside the arc.
	/// </summary>
	protected virtual PhysCar GetClosestCar()
	{
		PhysCar _carClosest = null;
		
		int _livePlayers = LevelManager.pAllPhysCars.Count;
		
		Vector3 _iMyPosition = transform.position;
		
		for (int i = 0; i < _livePlayers; ++i)
		{
			PhysCar _nextCar = LevelManager.pAllPhysCars[i];
			if (_nextCar == this)
			{
				continue;
			}
			
			// The yaw and _ArcAngle are both converted from degrees to radians before the arc
			// test.
			bool _isWithinArc = GameUtilities.IsPointWithinArc(_iMyPosition, _SafeDistance, 5f, Mathf.Deg2Rad * transform.eulerAngles.y, Mathf.Deg2Rad * _ArcAngle,	_nextCar.transform.position);
			
			if (_isWithinArc)
			{
				_carClosest = _nextCar;
				break;
			}
		}
		
		return _carClosest;
	}
}
