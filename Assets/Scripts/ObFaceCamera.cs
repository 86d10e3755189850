/*
 * Turns this object each frame to face the assigned camera, if one is set.
 */
using UnityEngine;

public class ObFaceCamera : MonoBehaviour 
{
	public GameObject _Camera;
	
	void Update () 
	{
		if(_Camera != null)
			transform.LookAt(_Camera.transform);	
	}
}
