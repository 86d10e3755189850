using UnityEngine;

/*
	Camera->Follow->Smooth Follow
	
   	Put this script on the camera object.  Drag the object your want
	the camera to follow into the "target" variable in the inspector.

	This is a smooth follow script.  It's designed to be placed on a 
	camera.  The script will move the camera to remain a fixed distance
	away and a fixed height above the object it is setup to follow.

	Why create this when you could parent the camera to the object
	that it is following?  Because unchanged parent/child relationship
	the camera will have the exact same motion and rotation as the
	character, which will give our players motion sickness.
	
	Instead this script has the camera lag behind, which gives the viewer
	a more stable image to view.
	
*/
public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    private Transform mParent;

	public float distance = 3.0f;
	public float height = 3.0f;
	public float damping = 5.0f;
	public bool smoothRotation = true;
	public float rotationDamping = 10.0f;

	void Start ()
    {
        // Remembers the original parent so Stop can reattach the camera. StartFollowing detaches
        // it so the parent's motion no longer carries it.
        mParent = transform.parent;
    }

    public void StartFollowing()
    {
        transform.parent = null;
        enabled = true;
        gameObject.active = true;
    }
    
    public void Stop()
    {
        transform.parent = mParent;
        enabled = false;
        gameObject.active = false;
    }

	void Update ()
    {
        if(WiiManager.pInstance != null) 
        {
            if(WiiManager.pIsGamePaused || WiiManager.pOnHomeMenu)
                return;
        }
        if (WiiManager.pInstance != null && WiiManager.pInstance.pHomeMenuTime + 0.4f > Time.time)
        {
            return;
        }

        if(WiiDrive.state == WiiDrive.State.Disconnect)
            return;

        // Local offset from the target: height above it and distance behind it along its own axes.
        Vector3 wantedPosition = target.TransformPoint(0, height, -distance);
        // At 60 fps with damping 5, each frame closes about 8% of the remaining gap. Frames longer
        // than 1/damping seconds clamp the factor and snap straight to the target.
        transform.position = Vector3.Lerp (transform.position, wantedPosition, Time.deltaTime * damping);
		
		if (smoothRotation) 
		{
			// Using target.up makes the camera roll with the target.
			Quaternion wantedRotation = Quaternion.LookRotation (target.position - transform.position, target.up);
			transform.rotation = Quaternion.Slerp (transform.rotation, wantedRotation, Time.deltaTime * rotationDamping);
		}
		else transform.LookAt (target, target.up);
	}
}
