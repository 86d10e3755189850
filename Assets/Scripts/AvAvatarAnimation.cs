using UnityEngine;

/// <summary>
/// Settings for one clip, handed to every AvAvatarAnim part; mOffset is a fraction of the clip and
/// mPartList names the parts that play it when INT_SPECIFIC_ANIMATION_MASK is set.
/// </summary>
public class AvAvatarAnimation
{
	public string mName;
	public float mFadeLength;
	public WrapMode mWrapMode;
	public float mSpeed = 1.0f;
	public float mOffset;
	public int mLayer;
	public string[] mPartList;
	public AvAvatarAnimationMask mMask;

	public bool IsEnabled(AvAvatarAnimationMask inMask)
	{
		return (mMask & inMask) != 0;
	}
}
