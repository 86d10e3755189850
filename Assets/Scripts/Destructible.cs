/*
 * A breakable prop whose child rigidbodies sit hidden at their recorded start poses while the
 * object's own renderer shows it whole. When a car chassis enters its trigger, the pieces become
 * visible and fall under gravity, the whole renderer is hidden, and each piece is pushed outward.
 * After _RespawnTime seconds, Update puts every piece back and restores the intact look. Triggers
 * are ignored while that timer runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class Destructible : MonoBehaviour
{
	public float			_RespawnTime = 5.0f;
	public float			_Brittleness = 20.0f;
	public GameObject		_ExplodeParticle;
	
	public struct DestructiblePiece	
	{
		public Vector3		mInitPos;
		public Quaternion	mRotation;
		public Rigidbody	mRigidbody;
	}
	
	
	private float						mTimer;
	private List<DestructiblePiece>		mRigidbodies;
	
	public void Start()
	{
		mRigidbodies = new List<DestructiblePiece>();
		
		Component[] btmRigidbodies = gameObject.GetComponentsInChildren(typeof(Rigidbody));
		
		Rigidbody rb;
		
		foreach(Rigidbody rgd in btmRigidbodies)
		{
			rb = rgd;
			DestructiblePiece piece;
			
			piece.mInitPos = rb.position;
			piece.mRotation = rb.rotation;
			piece.mRigidbody = rb;
			mRigidbodies.Add(piece);
		}
		
		ToggleRigidbody(false);
	}
	
	private void Update()
	{		
		if(mTimer > 0.0f)
		{
			mTimer = Mathf.Max(0.0f, mTimer - Time.deltaTime);
			if(mTimer == 0.0f)
			{
				ToggleRigidbody(false);
			}
		}
	}
	
	private void OnTriggerEnter(Collider inColl)
	{
		if(mTimer > 0.0f)
		{
			return;	
		}
		
		if(inColl.gameObject.layer == GameUtilities.mChassisMask)
		{
			ToggleRigidbody(true);
			
			PhysCar phyCar = inColl.transform.root.GetComponent(typeof(PhysCar)) as PhysCar;
			
			if(phyCar != null)
			{
				for(int i = 0; i < mRigidbodies.Count; i++)
				{
					// The force grows with car speed and is capped at 500: speed 10 with
					// brittleness 20 gives 200, while speed 30 would give 600 and is cut to 500.
					float	mag = Mathf.Min((phyCar.pSpeed * _Brittleness), 500.0f);
					
					mRigidbodies[i].mRigidbody.AddExplosionForce(mag, transform.position, 2.0f);
				}
				
				if(_ExplodeParticle != null)
				{
					StartCoroutine(GameUtilities.SetParticleEmit(_ExplodeParticle, _ExplodeParticle.transform.position, 0.7f));
				}
			}
			
			// The timer starts even when no PhysCar was found, leaving the pieces visible but
			// unpushed until it ends.
			mTimer = _RespawnTime;
		}
	}

	private void ToggleRigidbody(bool inEnabled)
	{
		for(int i = 0; i < mRigidbodies.Count; i++)
		{
			DestructiblePiece piece = mRigidbodies[i];
			piece.mRigidbody.useGravity = inEnabled;
			piece.mRigidbody.renderer.enabled = inEnabled;
			
			if(inEnabled == false)
			{
				piece = mRigidbodies[i];
				piece.mRigidbody.velocity = Vector3.zero;
				piece.mRigidbody.angularVelocity = Vector3.zero;
				piece.mRigidbody.position = mRigidbodies[i].mInitPos;
				piece.mRigidbody.rotation = mRigidbodies[i].mRotation;
			}
		}
		
		renderer.enabled = !inEnabled;
	}
}
