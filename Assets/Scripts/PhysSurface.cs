/*
 * Tells the root of a chassis or vehicle-layer collider, through OnEnterPhysSurface or
 * OnExitPhysSurface, when it enters or leaves this trigger. It passes this component so the
 * receiver can read the surface type and friction.
 */
using UnityEngine;

public class PhysSurface : MonoBehaviour
{
	public		SurfaceType	_Type				= SurfaceType.NONE;
	public		float 		_SurfaceFriction	= 10.0f;
	
	void OnTriggerEnter(Collider inColl)
	{
		if(	inColl.gameObject.layer == GameUtilities.mChassisMask ||
			inColl.gameObject.layer == GameUtilities.mVehicleMask)
		{
			inColl.gameObject.transform.root.SendMessage("OnEnterPhysSurface", this);
		}
	}
	void OnTriggerExit(Collider inColl)
	{
		if(	inColl.gameObject.layer == GameUtilities.mChassisMask ||
			inColl.gameObject.layer == GameUtilities.mVehicleMask)
		{
			inColl.gameObject.transform.root.SendMessage("OnExitPhysSurface", this);
		}
	}
}
