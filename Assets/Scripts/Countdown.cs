/*
 * Shows a four-image countdown in the middle of the screen before a race. StartCountdown clears
 * the Wii in-game and racing flags, plays the countdown sound and starts the DoCountdown
 * coroutine. The coroutine grows each texture from the starting size to the texture's own size,
 * holds it, then moves to the next. OnGUI draws the image mTexIndex points at. After the fourth
 * image the game starts and the racing flags are set again.
 */
using UnityEngine;
using System.Collections;

public class Countdown : MonoBehaviour
{
    public int _StartingWidth;
    public int _StartingHeight;

    public Texture2D[] _CountdownTextures = new Texture2D[4];

    public float _AnimLength = 0.6f;
    public float _IdleTime = 0.4f;

    private float mCurrentWidth;
    private float mCurrentHeight;
    private int mFinalWidth = 200;
    private int mFinalHeight = 200;
    /// <summary>
    /// Index of the image being shown: values 0 to 3 are drawn and 4 marks the end, so
    /// _CountdownTextures needs at least four entries.
    /// </summary>
    private uint mTexIndex;

	public void StartCountdown()
	{
		WiiManager.pIsInGame = false;
		WiiManager.pIsRacing = false;
		// Enabled must be set before the coroutine starts, because DoCountdown's loop stops as
		// soon as enabled is false.
		enabled = true;
	    mCurrentWidth = _StartingWidth;
	    mCurrentHeight = _StartingHeight;
	    mTexIndex = 0;
	    mFinalWidth = _CountdownTextures[mTexIndex].width;
	    mFinalHeight = _CountdownTextures[mTexIndex].height;
        if(SoundManager.pInstance != null)
	        SoundManager.pInstance.PlayGameplaySound(SoundType.COUNTDOWN, 0u);
	    StartCoroutine(DoCountdown());
        BackgroundAudio.StopBackgroundMusic();
    }

    void OnGUI()
    {
        if(mTexIndex < 4)
        {
            // Centres the image: on a 1280-wide screen with width 200, xPos is 640 - 100 = 540.
            int xPos = Screen.width / 2 - (int)mCurrentWidth / 2;
            int yPos = Screen.height / 2 - (int)mCurrentHeight / 2;

            Rect texRect = new Rect(xPos, yPos, mCurrentWidth, mCurrentHeight);
            GUI.DrawTexture(texRect, _CountdownTextures[mTexIndex]);
        }
    }

    IEnumerator DoCountdown()
    {
        while(mTexIndex < 4 && enabled)
        {
            float animStart = Time.time;
            // scale it to full size
            while(Time.time < animStart + _AnimLength)
            {
                float t = Mathf.InverseLerp(animStart, animStart + _AnimLength, Time.time);
                // Lerps from the current size rather than the starting size, so each frame covers
                // fraction t of the distance still left and the growth eases out near the end.
                mCurrentWidth = Mathf.Lerp(mCurrentWidth, mFinalWidth, t);
                mCurrentHeight = Mathf.Lerp(mCurrentHeight, mFinalHeight, t);
                yield return 0;
            }
            yield return new WaitForSeconds(_IdleTime);
            // reset size
            mCurrentWidth = _StartingWidth;
            mCurrentHeight = _StartingHeight;

            // time for next texture
            ++mTexIndex;
            if(mTexIndex < 4)
            {
                mFinalWidth = _CountdownTextures[mTexIndex].width;
                mFinalHeight = _CountdownTextures[mTexIndex].height;
            }

            if(mTexIndex == 4)
            {
                // With enabled false the outer loop ends, and OnGUI is not called while the
                // component is disabled.
                mTexIndex = 0;
                enabled = false;

                if(GameManager.pInstance)
                {
                    GameManager.pLevelManager.StartGame();
                    GameManager.pInstance.ShowGameUI(true);
                }

                if(SoundManager.pInstance != null)
                    SoundManager.pInstance.PlayGameplaySound(SoundType.RACING_STARTS, 0u);

                BackgroundAudio.PlayAmbientRacingSound();

                WiiCursorManager.pShowCursor = true;

				WiiManager.pIsRacing = true;
				WiiManager.pIsInGame = true;

                SnIChannel acqChannel = SnChannel.AcquireChannel("Pool2", true);
                if(acqChannel != null)
                {
                    acqChannel.pAudioSource.volume = 1.0f;
                    acqChannel.pAudioSource.maxVolume = 1.0f;
                }

                SnChannel.StopPool("Pool2");
            }                
        }
    }
}
