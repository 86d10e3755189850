using UnityEngine;

/// <summary>
/// Blind transition. CLOSE widens the strips, WAITING holds them, OPEN narrows them, and EXIT
/// switches the object off.
/// </summary>
public class UiTransition : MonoBehaviour 
{
	public Texture2D			_Texture					= null;
	public float				_CloseTime					= 1.0f;//In second
	public float				_OpenTime					= 1.0f;//In second
	public float				_HoldTime					= 1.0f;//In second
	
	private float				mElapsedTime				= 0f;
	private float				mWidth						= 0f;
	private int					mFinalWidth					= 0;
	public int					_NumBlinds 					= 16;
	public int					_Offset						= 2;
	private Rect				mPosition					= new Rect();

    SmoothFollow                mSmoothFollowCam;
		
	public enum Status
	{
		CLOSE,
		OPEN,
		WAITING,
		EXIT
	};
	
	Status						mStatus						= Status.CLOSE;
	
	// Use this for initialization
	void Start () 
    {
        mSmoothFollowCam = FindObjectOfType(typeof(SmoothFollow)) as SmoothFollow;

        if (mSmoothFollowCam == null)
            Debug.LogError("Could not find SmoothFollow component under PfPanCamera prefab.");
	}
	
	public void StartEffect()
	{
		//Calculate full width
		mFinalWidth = Screen.width / _NumBlinds + _Offset;
		mPosition.height = Screen.height;

        if (SoundManager.pInstance != null)
        {
            //Turn on countdown sound effect
            SnIChannel channel = SnChannel.AcquireChannel("Pool2", true);
            if (channel != null)
            {
                channel.pAudioSource.volume = 0.5f;
                channel.pAudioSource.maxVolume = 0.5f;
            }

            if (GameManager.pGameMode == GameModes.TIMEATTACK)
            {
                SoundManager.pInstance.PlayGameplaySoundLooped(SoundType.PRE_RACE_SINGLE, (uint)1);
            }
            else
            {
                SoundManager.pInstance.PlayGameplaySoundLooped(SoundType.PRE_RACE_MULTIPLE, (uint)1);
            }
        }
		
		//Reset timer
		mElapsedTime = 0f;
		
		//Enable 
		enabled = true;
		
		//Set dtatus to close
		mStatus = Status.CLOSE;
		
		// Turned back on only when the transition reaches EXIT.
		WiiManager.pIsInGame = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		//Increase elapsed time
		mElapsedTime += Time.deltaTime;
		
		switch (mStatus)
		{
		case Status.CLOSE:
		
			// The width grows linearly and can pass mFinalWidth on the last frame; it is snapped
			// back below.
			mWidth = (mElapsedTime / _CloseTime) * mFinalWidth;
			
			//Check for time elapsed
			if (mElapsedTime >= _CloseTime)
			{
				//Reset and change status
				mElapsedTime = 0f;
				mStatus = Status.WAITING;
				mWidth = mFinalWidth;

                //Show message, this will enable the reset of the UI like restart button, exit button, car player icons etc.
                if (GameManager.pInstance != null)
                {
                    GameManager.pInstance.ShowMessage();
                }

                // The camera is stopped only once the strips fully cover the screen.
                mSmoothFollowCam.Stop();
			}
			break;
			
		case Status.OPEN:
		
			// The width falls linearly and reaches zero at _OpenTime.
			mWidth = (1 - (mElapsedTime / _OpenTime)) * mFinalWidth;
			
			//Check for time elapsed
			if (mElapsedTime >= _OpenTime)
			{
				//Reset and change status
				mElapsedTime = 0f;
				mStatus = Status.EXIT;
			}
			break;
			
		case Status.WAITING:
		
			//Check for time elapsed
			if (mElapsedTime >= _HoldTime)
			{
				//Reset and change status
				mElapsedTime = 0f;
				mStatus = Status.OPEN;
			}
			break;
		
		case Status.EXIT:
		
			WiiManager.pIsInGame = true;
		
			//Will disable this script
			enabled = false;
			
			//Will deactivate the game object
			gameObject.active = false;
			
			//Not racing
			WiiManager.pIsRacing = false;
			
			break;
			
		}
	}
	
	void OnGUI()
	{
		GUI.depth = 2;
		if (_Texture != null)
		{
			for (int i = 0; i < _NumBlinds; i++)
			{
				// Each strip starts at a multiple of the pitch, so the extra _Offset pixels
				// overlap the next strip.
				mPosition.x = mFinalWidth * i;
				mPosition.width = mWidth;
				GUI.DrawTexture(mPosition, _Texture);
			}
		}
	}
}
