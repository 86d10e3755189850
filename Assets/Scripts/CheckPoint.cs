/*
 * Reports the first car chassis to enter this trigger to the PhysCar on its root object, passing
 * _GraceTime and _Id.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour {
	
	[System.NonSerialized]public bool _Used = false;

	public float _GraceTime = 2;
	public int _Id = -1;
	
	void Start () {
	
	}
	
	void OnTriggerEnter ( Collider inColl )
	{
		if( !_Used && inColl.gameObject.layer == GameUtilities.mChassisMask )
		{
			// Set before the lookup, so later entries are ignored even if no PhysCar is found.
			_Used = true;
			PhysCar pPhysCar = inColl.transform.root.GetComponent(typeof(PhysCar)) as PhysCar;
			if(pPhysCar != null)
			{
				pPhysCar.OnReachCheckPoint(_GraceTime, _Id);	
			}
			else
			{
				Debug.LogError("Could not find PhysCar.....");	
			}
		}
	}
}
