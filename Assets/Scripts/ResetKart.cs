using UnityEngine; using System.Reflection; using System.Collections.Generic; using System.Collections;

// Reset the kart when it crashed
public class ResetKart : MonoBehaviour {
	// Trigger function - Called when some other gameobject collides triggers this.
	void OnTriggerEnter(Collider col) {
		// Both chassis and vehicle colliders count, and the kart is found from the root, so any
		// child collider of the kart triggers the reset.
		if (col.gameObject.layer == GameUtilities.mChassisMask
		|| col.gameObject.layer == GameUtilities.mVehicleMask) {
			// Reset the kart
			PhysCar lPhysCar = col.transform.root.GetComponent(typeof(PhysCar)) as PhysCar;
			if (lPhysCar != null) {
				lPhysCar.Reset(false);
			}
		}	
	}

}
