/*
 * A powerup type whose Init only calls the base Init and whose other overrides and methods have
 * empty bodies, so Use, Update, Done and the trigger callbacks do nothing.
 */
using UnityEngine;

public class DartPowerup : Powerup 
{
	public DartPowerup()
	{
	}
	// Use this for initialization
	public override void Init()
	{
		base.Init();
	}

	public override void Use(Transform obj)
	{
	}
	
	public override void Update()
	{
	}
	
	public override void Done()
	{
	}
	
	public override void OnPowerupPickedUp() 
	{
	}
	
	public override void OnEnterTrigger(Collider inColl, MonoBehaviour inCaller) 
	{
	}
	
	public override void OnExitTrigger(Collider inColl, MonoBehaviour inCaller) 
	{
	}
	
	private void DisableDart(MonoBehaviour inDart)
	{
	}
	
	public void Reset()
	{
	}
}
