/*
 * Places a floating sign in front of a camera every frame, bobbing it up and down and turning it
 * to face the camera. It shows either the final-lap or the wrong-way renderer. Update does nothing
 * until pTarget is set, and the position itself is taken from the camera given through pCamera.
 */
using UnityEngine;


public class Pet : MonoBehaviour
{	
	public enum State
	{
		WRONG_WAY,
		FINAL_LAP	
	}
	
	public 		float	_DistanceFromCamera 	= 6.0f;
	
	public 		float	_FloatDistance			= 0.25f;
	public 		float	_Height					= -0.5f;
	public 		float	_FloatSpeed				= 0.5f;
	public 		float	_DirOffset				= 0.2f;
	
	
	public		Transform _FinalLap;
	public		Transform _WrongWay;
	
	private		Transform mTarget;
	public 		Transform pTarget				{	set	{	mTarget 	= value;	}}
	
	private		Transform mCamera;
	public		Transform pCamera				{	set	{	mCamera 	= value;	}}
	
	private		State	mState;
	
	public		int		pLayer					{	set	{	GameUtilities.SetLayerRecursively(gameObject, value);	}}
	
	// Update is called once per frame
	void Update ()
	{
		if ( mTarget == null  )
		{
			return;
		}
		
		Vector3 lDestination				= GetDestination();
		
		
		float t								= Time.timeSinceLevelLoad;
		float finalTime						= t * Mathf.PI * 2.0f;
	
		if(_FloatSpeed != 0 && _FloatDistance != 0)
		{
			// The bob is -cos(2π·t·_FloatSpeed)·_FloatDistance. With speed 0.5, one cycle takes 2
			// seconds and the sign moves ±0.25 around its point.
			lDestination.y						+= (-Mathf.Cos(finalTime * _FloatSpeed)) * _FloatDistance;	
		}
		
		transform.position					= lDestination;
		
		if(mCamera != null) {
			transform.LookAt(mCamera.position);
		}
	}
	
	// Show Pet on the specified position
	public void Show(State state)
	{
		mState = state;
		
		if(mState == State.FINAL_LAP) {
			_FinalLap.renderer.enabled	= true;
			_WrongWay.renderer.enabled	= false;
		} 
		else 
		{
			
			_WrongWay.renderer.enabled	= true;
			_FinalLap.renderer.enabled	= false;
		}

		enabled 						= true;
		gameObject.active				= true;
		gameObject.SetActiveRecursively(true);
	}
	
	// Hide Pet and disable updates
	public void Hide()
	{
		enabled 						= false;
		gameObject.active				= false;
		gameObject.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// The sign is hidden once no camera renders it, and Show must be called again to bring it
	/// back.
	/// </summary>
	void OnBecameInvisible()
	{
		Hide();
	}
	
	private Vector3 GetDestination()
	{
		Vector3 lDestPos				= Vector3.zero;
		// offset in front of the Camera
		
		if(mState == State.WRONG_WAY) {
			lDestPos							= mCamera.position + (mCamera.forward * _DistanceFromCamera);	
		} 
		else 
		{
			// For the final lap the point is shifted left by _DirOffset per unit of distance, so
			// 0.2 × 6 puts it 1.2 units left of straight ahead.
			lDestPos 						= mCamera.position + ((mCamera.forward + (-mCamera.right * _DirOffset)) * _DistanceFromCamera);
		}
		// offset by _height
		
		lDestPos.y							+= _Height;
		
		return lDestPos;
	}
}
