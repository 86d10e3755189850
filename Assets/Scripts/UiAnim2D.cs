/*
 * Keeps mTime, scaled by the speed given to Play, and shows the texture for the share of
 * _TotalLength that has passed; a limited run stops on its last frame and calls OnAnimEnd.
 */
using UnityEngine;

// Shows the frames of one of its _Anims over that anim's _TotalLength; loops -1 plays for ever.
public class UiAnim2D : UiItem
{
	protected int mAnimIdx = 0;
	protected int mLoops = 0;
	protected float mSpeed = 1;
	protected float mTime = 0;
	protected bool mPlaying = false;

	public UiAnim2D(UiItemInfoC uidata) : base(uidata)
	{
		mItemInfo._Type = UiItemType.ANIM2D;
	}

	public UiAnim2D(UiAnimInfo[] anims, float px, float py, int priority) : base(px, py, priority)
	{
		mItemInfo._Anims = anims;
		mItemInfo._Type = UiItemType.ANIM2D;
		ShowFrame();
	}

	public void Play(int animIdx, int loops, float speed)
	{
		mAnimIdx = animIdx;
		mLoops = loops;
		mSpeed = speed;
		mTime = 0;
		mPlaying = true;
		ShowFrame();
	}

	public void Stop()
	{
		mPlaying = false;
	}

	public override void Update()
	{
		if (mPlaying)
		{
			float length = mItemInfo._Anims[mAnimIdx]._TotalLength;
			mTime += Time.deltaTime * mSpeed;
			if (mTime >= length)
			{
				// Loops 2 wraps at the first end and stops at the second; loops 0 stops at the
				// first end, like 1.
				if (mLoops >= 0 && --mLoops <= 0)
				{
					mTime = length;
					mPlaying = false;
					mInterface.OnAnimEnd(this, mAnimIdx);
				}
				else
					mTime %= length;
			}
			ShowFrame();
		}
		base.Update();
	}

	void ShowFrame()
	{
		UiAnimInfo anim = mItemInfo._Anims[mAnimIdx];
		// Length 1 with 4 textures: mTime 0.6 gives frame 2, and mTime 1 gives 4, clamped to 3.
		int frame = (int)(mTime / anim._TotalLength * anim._Textures.Length);
		SetTexture(anim._Textures[Mathf.Min(frame, anim._Textures.Length - 1)]);
	}
}
