/*
 * Fades one material of this object's renderer in and out. Start copies the renderer's materials
 * and disables the component if there is no renderer or no material. After _FadeoutStartDelay
 * seconds, Update alternately ramps alpha up and then down over _Time seconds each, forever.
 * Fading in comes first, because mFadeOut starts false.
 */
using UnityEngine;

public class ObFade : MonoBehaviour
{
	public float _Time = 1f;
	/// <summary>
	/// Must be below the renderer's material count, since Update indexes with it unchecked.
	/// </summary>
	public int _MaterialIndex = 0;
	public float _FadeoutStartDelay = 3f;
	
	private bool mFadeOut = false;
	private Material[] mMaterials = null;
	/// <summary>
	/// Time into the current fade phase, reset to zero at each phase flip.
	/// </summary>
	private float mFadeoutStartTime = 0f;
	private float mElapsedTime = 0f;
	
	void Start()
	{
		mElapsedTime = 0f;
		mFadeoutStartTime = 0f;
		if(gameObject.renderer != null)
		{
			if(gameObject.renderer.materials.Length > 0)
			{
				mMaterials = new Material[gameObject.renderer.materials.Length];
				
				for(int i = 0;  i < gameObject.renderer.materials.Length; i++)
					mMaterials[i] = gameObject.renderer.materials[i];
			}
			else
			{
				Debug.LogError("No Material found under renderer for : " + this.name);		
				enabled = false;
			}
		}
		else
		{
			Debug.LogError("Renderer not found under : " + this.name);		
			enabled = false;
		}
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		mElapsedTime += Time.deltaTime;
		if(mElapsedTime >= _FadeoutStartDelay)
		{
			mFadeoutStartTime += Time.deltaTime;
			
			Color _Color = mMaterials[_MaterialIndex].color;
			
			if(mFadeOut)
			{
				// With _Time 1 and 0.25 s into the phase, alpha is 0.75 here and 0.25 in the
				// fade-in branch.
				_Color.a = 1f - (mFadeoutStartTime / _Time);	
			}
			else
			{
				_Color.a = mFadeoutStartTime / _Time;	
			}
			
			mMaterials[_MaterialIndex].color = _Color;
			// The last frame of a phase may push alpha slightly past 0 or 1 before the direction
			// flips.
			if(mFadeoutStartTime >= _Time)
			{
				mFadeOut = !mFadeOut;
				mFadeoutStartTime = 0f;
			}	
		}
	}
}
