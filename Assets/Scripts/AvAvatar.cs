/*
 * Builds one settings object and passes it to every AvAvatarAnim under this object, including
 * inactive parts only if Unity's default lookup does. StopAnimationEvent stops each part's
 * "ProcessAnimationEvents" coroutine by name.
 */
using UnityEngine;

/// <summary>
/// Plays a clip on every animated part (AvAvatarAnim) under this object.
/// </summary>
public class AvAvatar : MonoBehaviour
{
	public void PlayAnim(string inName, float inOffset, float inFadeLength, WrapMode inWrapMode, float inSpeed)
	{
		AvAvatarAnimation settings = new AvAvatarAnimation();
		settings.mName = inName;
		settings.mOffset = inOffset;
		settings.mFadeLength = inFadeLength;
		settings.mWrapMode = inWrapMode;
		settings.mSpeed = inSpeed;
		// Layer and part-specific flags stay off, so IsEnabled reports false for mLayer and
		// mPartList.
		settings.mMask = AvAvatarAnimationMask.FADE_ANIMATION_MASK | AvAvatarAnimationMask.WRAP_MODE_ANIMATION_MASK
			| AvAvatarAnimationMask.SPEED_ANIMATION_MASK | AvAvatarAnimationMask.OFFSET_ANIMATION_MASK;
		foreach (AvAvatarAnim part in GetComponentsInChildren(typeof(AvAvatarAnim)))
		{
			part.Animate(settings);
		}
	}

	public void StopAnimationEvent()
	{
		foreach (AvAvatarAnim part in GetComponentsInChildren(typeof(AvAvatarAnim)))
		{
			part.StopCoroutine("ProcessAnimationEvents");
		}
	}
}
