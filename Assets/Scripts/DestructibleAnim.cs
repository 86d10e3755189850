/*
 * Breaks an obstacle when a car chassis or vehicle enters its trigger, then restores it after a
 * timer. A hit moves the box collider 100 units up, and Update puts it back. END_FRAME_VISIBLE
 * objects swap the intact mesh for piece meshes and then hide the pieces. The other type plays
 * _PlayAnimName once and returns to looping _StillAnimName. OnTriggerEnter sets mIsRespawning and
 * Update counts mTimer until it clears it.
 */
using UnityEngine;

public class DestructibleAnim : MonoBehaviour {	
	public enum DestructibleType
	{
		END_FRAME_VISIBLE,
		END_FRAME_INVISIBLE
	}
	
	public DestructibleType _Type;
	
	//Expose this in case we want a longer respawn.
	public float _RespawnTime = 2.0f;
	
	//Animation references
	public string _StillAnimName = "Still";
	public string _PlayAnimName = "Play";
	
	MeshRenderer mMainRenderer;
	/// <summary>
	/// Slots 4 and 5 stay null unless the object's name contains "Barrier"; every loop skips null
	/// slots.
	/// </summary>
	MeshRenderer[] _PieceMeshRenderers = new MeshRenderer[6];
	bool mIsRespawning = false;
	bool mPiecesInvisible = false;
	float mTimer = 0.0f;
	
	BoxCollider mBoxCollider;
	/// <summary>
	/// Holds the collider centre from before a hit so Update can restore it.
	/// </summary>
	Vector3 mColliderCenter = Vector3.zero;
	
	void Start () {
		mBoxCollider = GetComponent(typeof(BoxCollider)) as BoxCollider;
		if(_Type==DestructibleType.END_FRAME_VISIBLE)//Barrier
		{
			mMainRenderer = GetComponent(typeof(MeshRenderer)) as MeshRenderer;
			_PieceMeshRenderers[0] = transform.FindChild("Piece00").GetComponent(typeof(MeshRenderer)) as MeshRenderer;
			_PieceMeshRenderers[1] = transform.FindChild("Piece01").GetComponent(typeof(MeshRenderer)) as MeshRenderer;
			_PieceMeshRenderers[2] = transform.FindChild("Piece02").GetComponent(typeof(MeshRenderer)) as MeshRenderer;
			_PieceMeshRenderers[3] = transform.FindChild("Piece03").GetComponent(typeof(MeshRenderer)) as MeshRenderer;
			if(gameObject.name.Contains("Barrier"))
			{
				_PieceMeshRenderers[4] = transform.FindChild("Piece04").GetComponent(typeof(MeshRenderer)) as MeshRenderer;
				_PieceMeshRenderers[5] = transform.FindChild("Piece05").GetComponent(typeof(MeshRenderer)) as MeshRenderer;
			}
			TogglePieceRendererState(false);
		}
		else
		{
			animation.Play(_StillAnimName);
			animation.wrapMode=WrapMode.Loop;
		}
		
	}
	
	/// <summary>
	/// Call only for END_FRAME_VISIBLE, since mMainRenderer is only looked up in that case; true
	/// shows the pieces and hides the intact mesh.
	/// </summary>
	void TogglePieceRendererState(bool isActive)
	{
		mMainRenderer.enabled = !isActive;
		for(int i = 0; i < 6; i++)
		{
			if(_PieceMeshRenderers[i]!=null)
			{
				_PieceMeshRenderers[i].enabled = isActive;
			}
		}
	}
	
	void Update () {
		if(mIsRespawning)
		{
			mTimer += Time.deltaTime;
			if(_Type == DestructibleType.END_FRAME_VISIBLE) // Barrier
			{
				//Respawn Timer here should match the animation
				if(mTimer > 0.4f && !mPiecesInvisible)
				{
					for(int i = 0; i < 6; i++)
					{
						if(_PieceMeshRenderers[i]!=null)
						{
							_PieceMeshRenderers[i].enabled = false;
						}
					}				
					
					mPiecesInvisible = true;
				}
				if(mTimer > _RespawnTime - 0.4f)
				{
					mBoxCollider.center = mColliderCenter;
					TogglePieceRendererState(false);
					mTimer = 0.0f;
					mIsRespawning = false;
					mPiecesInvisible = false;
				}	
			}
			else //Football, Balloon
			{
				if(mTimer > _RespawnTime)
				{
					mBoxCollider.center = mColliderCenter;
					animation.Play(_StillAnimName);
					animation.wrapMode = WrapMode.Loop;
					mIsRespawning = false;
					mTimer = 0.0f;				

				}
			}
		}
	}
	
	void OnTriggerEnter ( Collider inColl )
	{
		// Ignores hits until Update finishes the respawn, so one break cannot restart the timer.
		if(mIsRespawning == true)
			return;
		
		if(inColl.gameObject.layer == GameUtilities.mChassisMask || inColl.gameObject.layer == GameUtilities.mVehicleMask )
		{
			if(_Type == DestructibleType.END_FRAME_VISIBLE) //Barrier
			{
				TogglePieceRendererState(true);			
				animation.Play();	
			}
			else //Football, balloon
			{
				animation.Play(_PlayAnimName);
				animation.wrapMode = WrapMode.Once;
			}
			mColliderCenter = mBoxCollider.center;
			// Moving the trigger far above the object stops further hits while the rest of the
			// object stays in place.
			mBoxCollider.center = new Vector3(0.0f,100.0f,0.0f);
			mIsRespawning = true;

			//play break sound
			Transform parent = inColl.gameObject.transform.root;
			if(parent != null)
			{
				PhysCar pPhysCar = parent.GetComponent(typeof(PhysCar)) as PhysCar;
				// The break sound plays only for a USER vehicle.
				if(pPhysCar != null && SoundManager.pInstance != null && pPhysCar.pType == Vehicle.Type.USER)
				{
					SoundManager.pInstance.PlayGameplaySound(SoundType.BREAK_HAZARD, pPhysCar.pPlayerId);	
				}
			}
		}
	}
}
