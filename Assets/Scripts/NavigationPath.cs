/*
 * Marks the start or end of a shortcut path with a trigger. An ENTRY trigger passes its path id
 * and its start and resume node indices to a user-driven PhysCar entering it. An EXIT trigger
 * passes the path id and resume index to one leaving it. The node indices are not set here and
 * come in through the two properties.
 */
using UnityEngine;

public class NavigationPath : MonoBehaviour
{
	public enum Type
	{
		NONE,
		ENTRY,
		EXIT
	};
	
	public int 	_PathID 				= 0;
	
	int			mStartNodeIndex;
	public int pStartNodeIndex	{	get{	return mStartNodeIndex;		}
									set{	mStartNodeIndex = value;	}}
	
	int			mResumeNodeIndex;
	public int pResumeNodeIndex	{	get{	return mResumeNodeIndex;		}
									set{	mResumeNodeIndex = value;		}}
	
	public  Type _Type				= Type.NONE;

	void Start()
	{
		if(_Type == Type.NONE)
		{
			Debug.LogError("You need to set Type for the NavigationPath trigger.");
		}
	}
	
	void OnTriggerEnter(Collider inColl)
	{
		if(_Type == Type.ENTRY && inColl.gameObject.layer == GameUtilities.mChassisMask)
		{
			// The collider belongs to the chassis layer, so the PhysCar is looked up from the root
			// of its hierarchy rather than on the collider itself.
			PhysCar physCar = inColl.gameObject.transform.root.GetComponentInChildren(typeof(PhysCar)) as PhysCar;
			if(physCar != null && physCar.pType == Vehicle.Type.USER)
			{
				physCar.OnEnterShortcutPath(_PathID, mStartNodeIndex, mResumeNodeIndex);
			}
		}
	}
	void OnTriggerExit(Collider inColl)
	{
		if(_Type == Type.EXIT && inColl.gameObject.layer == GameUtilities.mChassisMask)
		{
			PhysCar physCar = inColl.gameObject.transform.root.GetComponentInChildren(typeof(PhysCar)) as PhysCar;
			if(physCar != null && physCar.pType == Vehicle.Type.USER)
			{
				physCar.OnExitShortcutPath(_PathID, mResumeNodeIndex);
			}
		}
	}
}
