/*
 * Keeps the animation state for one 2D UI element: frame cycling through _Textures, on/off
 * flickering, and alpha fades. Play, Flicker, FadeIn and FadeOut set timing from Time.time and
 * _TotalLength. UpdateFrame, called each frame, then advances whichever mode is active, and
 * mIsDraw and mAnimIndex tell the drawing code what to show.
 */
using UnityEngine;

[System.Serializable]
public class UiItemSimpleAnim2D
{
	public Texture [] _Textures = null;
	
	//Time for the whole anim
	public float _TotalLength = 0.0f;
	float mTime = 0.0f;

	float mSplitTime = 0.0f;
	
	float mEndTime = 0.0f;
	float mWaitTime = 0.0f;

	[System.NonSerialized]
	public int mAnimIndex = 0;
	
	[System.NonSerialized]
	public bool mIsAnimPlay = false;
	
	[System.NonSerialized]
	public bool mFade = false;
	
	[System.NonSerialized]
	public bool mIsFlicker = false;

	[System.NonSerialized]
	public bool mIsFadeIn = false;

	[System.NonSerialized]
	public bool mIsDraw = true;

	public UiItemSimpleAnim2D ()	{}

	public void UpdateFrame()
	{
		if(mFade)
		{
			DoFade();
		}
		else
		{
			mTime += Time.deltaTime;
		
			if(mTime > mSplitTime)
			{
				mTime = 0.0f;
				
				if(mIsFlicker)
				{
					mIsDraw = !mIsDraw;
					
					// Visibility toggles every split until the end time, and then the item stays
					// hidden.
					if(Time.time > mEndTime)
					{
						mIsFlicker = false;
						
						mIsDraw = false;
					}
				}
				else
				{
					mAnimIndex ++;
				
					if( mAnimIndex == _Textures.Length)
					{
						mAnimIndex = 0;
					}
				}
			}
		}
	}

	void DoFade()
	{
		if(mEndTime > Time.time)
		{
			if(Time.time > mWaitTime)
			{
				// Alpha is the fraction of the fade still remaining. For example, with a total of
				// 2s and 0.5s left it is 0.25 for a fade-out and 0.75 for a fade-in.
				float alpha = (mEndTime - Time.time)/_TotalLength;
				
				alpha = !mIsFadeIn ? alpha : 1.0f-alpha;
				
				Color color = new Color(1.0f,1.0f,1.0f,alpha);
							
				GUI.color = color;
			}
		}
		else
		{
			mFade = false;
			
			if(!mIsFadeIn)
			{
				mIsDraw = false;
			}
		}
	}

	public void FadeIn()
	{
		if(!mFade)
		{
			mIsDraw = true;
			
			mFade = true;
			
			mIsFadeIn = true;

			mEndTime = Time.time + _TotalLength;
		}
	}
		
	public void FadeOut(float waitTime)
	{
		if(!mFade)
		{
			mIsDraw = true;
			
			mFade = true;
			
			mIsFadeIn = false;

			mWaitTime = Time.time + waitTime;

			mEndTime = mWaitTime + _TotalLength;
		}
	}
	
	public void Flicker(float splitTime)
	{
		mSplitTime = splitTime;
	
		mEndTime = Time.time + _TotalLength;
		
		mIsFlicker = true;
	}

	public void Play()
	{
		mIsDraw = true;

		 // An empty texture array counts as one, which avoids dividing by zero; for example, 2s
		 // over 4 textures gives 0.5s per frame.
		 int totalTextures = _Textures.Length !=0 ? _Textures.Length : 1;
		
		mSplitTime = (_TotalLength/totalTextures);
		
		mAnimIndex = 0;

		mIsAnimPlay = true;
	}

	public void Stop()
	{
		mAnimIndex = 0;
	
		mIsAnimPlay = false;
	
		mIsFlicker = false;
	}
	
	public void StopFlicker()
	{
		mIsFlicker = false;
		
		mIsDraw = false;
	}
	
	public bool IsFlickering ()
	{
		return mIsFlicker;
	}
}
