using UnityEngine; using System.Reflection; using System.Collections.Generic; using System.Collections;

// For short cut count
public class ShortcutTrigger : MonoBehaviour {
	// Trigger function - Called when some other gameobject collides triggers this.
	void OnTriggerEnter(Collider inColl)	{
		// Take shortcut
		inColl.transform.root.BroadcastMessage("OnShortcutRoute");
	}
}
