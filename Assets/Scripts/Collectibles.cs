/*
 * A pickup that hides itself when a collider carrying a MonoBehaviour enters its trigger, sends
 * that object an OnCollectiblePickup message with the JSCOIN type, and reappears after a random
 * delay. Start records the spawn position, picks the delay and caches the ObFloat and ObRotate
 * components. Update counts time only while the renderer is off, then restores the renderer and
 * both components half a unit above the start point. Sounds play through SnChannel only when their
 * clips are set.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Collectibles : MonoBehaviour
{
	public float    _Volume            = 2.0f;
	public AudioClip _RespawnSound     = null;
	public AudioClip _PickUpSound      = null;
	
	//Respawning time controls
	public float _minimumTimeToRespawn = 10.0f;
	public float _maximumTimeToRespawn = 20.0f;
	
	Vector3 mStartPosition             = Vector3.zero;
	
	float mElapsedTime = 0;
	float mRespawnDelay = 0;
	
	
	ObFloat mFloatingScript;
	ObRotate mRotateScript;
	
	void Start()
	{
		// The delay is drawn once, so every respawn of this instance waits the same time; with 10
		// and 20 it is one fixed value between them.
		mRespawnDelay = Random.Range(_minimumTimeToRespawn,_maximumTimeToRespawn);
		mStartPosition	   = this.transform.position;
		
		ParticleEmitter lPE = this.GetComponentInChildren(typeof(ParticleEmitter)) as ParticleEmitter;
		
		if(lPE != null)
			lPE.emit = false;
		
		mFloatingScript = this.GetComponent(typeof(ObFloat)) as ObFloat;
		mRotateScript = this.GetComponent(typeof(ObRotate)) as ObRotate;
	}
		
	// Update is called once per frame
	void Update ()
	{
		if (!this.gameObject.renderer.enabled)
		{
			mElapsedTime += Time.deltaTime;
			
			if(mElapsedTime >= mRespawnDelay)
			{
				mElapsedTime = 0;
				this.gameObject.renderer.enabled = true;
				this.transform.position = mStartPosition + Vector3.up * 0.5f;
				mFloatingScript.enabled = true;
				mRotateScript.enabled = true;
				if(_RespawnSound != null)
				{
					SnChannel.Play( _RespawnSound, "SFX_Pool", true);
				}
			}
		}
	}
	
	void OnTriggerEnter(Collider inColl)
	{
		ParticleEmitter lPE = this.GetComponentInChildren(typeof(ParticleEmitter)) as ParticleEmitter;
		if(lPE != null)
			lPE.emit = true;
		
		if(_PickUpSound != null)
		{
			SnChannel.Play( _PickUpSound, "SFX_Pool", true);
		}
		
		// The particles and the pickup sound fire before this check, so they also fire for a
		// collider without a MonoBehaviour, which then neither hides nor gets the message.
		MonoBehaviour lScript = inColl.GetComponent(typeof(MonoBehaviour)) as MonoBehaviour;
		
		if (lScript == null)
			return;	
	
		// Moved 10000 units up while hidden; Update later puts it back relative to mStartPosition.
		this.transform.position = Vector3.up * 10000;
		inColl.gameObject.SendMessage("OnCollectiblePickup", ObPickups.Type.JSCOIN);
		
		//Make this object an inactive
		this.gameObject.renderer.enabled = false;
		mFloatingScript.enabled = false;
		mRotateScript.enabled = false;
		
		mElapsedTime = 0;
	}
}
