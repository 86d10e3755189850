/*
 * Speed boost: while the component is enabled, Update adds a forward impulse of mForce each frame
 * whenever the kart is grounded and faster than 1. Done resets pBoostFactor to 1, clears mUsed and
 * disables the component.
 */
using UnityEngine;

public class SpeedBooster : Powerup {
	private float mForce = 0.0f;
	
	public float pForce
	{
		set
		{
			mForce = value;
		}
	}
	public SpeedBooster ():base() 
	{
		_Duration = 2.0f;
		mForce = 25000.0f;
	}
	
	public override void Init ()
	{
		base.Init();
	}
	
	public override void Update () {
		if(mPhysCar != null && mPhysCar.IsOnGround() && mPhysCar.pSpeed > 1.0f)
		{
			mPhysCar.transform.rigidbody.AddForce(mPhysCar.transform.forward * mForce, ForceMode.Impulse);
		}
		
		base.Update();
	}
	
	public override void Use (Transform obj)
	{
		if (mUsed == true)
			return;
	}
	public override void Done()
	{
		if (mPhysCar != null)
		mPhysCar.pBoostFactor = 1.0f;
		mUsed = false;
		enabled = false;
	}
}
