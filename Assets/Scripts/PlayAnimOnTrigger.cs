using UnityEngine;

public class PlayAnimOnTrigger : MonoBehaviour
{
	public Transform _AnimObject;
	
	public string _OpenAnim				= "DinoOpen";
	public string _CloseAnim			= "DinoClose";
	
	/// <summary>
	/// Counts colliders inside the trigger: the jaw opens on the first and closes when the count
	/// returns to zero; any collider counts.
	/// </summary>
	int mKartCount = 0;
	
	void OnTriggerEnter(Collider inColl)
	{
		if(_AnimObject != null)
		{
			// The first kart entered, open the jaw.
			if(mKartCount == 0)
			{
				if(SoundManager.pInstance != null)
				{
					SoundManager.pInstance.PlayGameplaySound(SoundType.DINO_JAW_OPEN, 0);
				}
				_AnimObject.animation.Play(_OpenAnim);
			}
			
			mKartCount++;
		}
	}
	
	void OnTriggerExit(Collider inColl)
	{
		if(_AnimObject != null)
		{
			mKartCount--;
			if(mKartCount < 0)
			    mKartCount = 0;
			
			if(mKartCount == 0)
			{
				//Play play the close animation if this is the last kart
				_AnimObject.animation.Play(_CloseAnim);
			}
		}
	}
}
