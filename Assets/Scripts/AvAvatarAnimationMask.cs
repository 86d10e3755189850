/// <summary>
/// Which settings of an AvAvatarAnimation a part applies.
/// </summary>
[System.Flags]
public enum AvAvatarAnimationMask
{
	FADE_ANIMATION_MASK = 1,
	WRAP_MODE_ANIMATION_MASK = 2,
	SPEED_ANIMATION_MASK = 4,
	OFFSET_ANIMATION_MASK = 8,
	LAYER_ANIMATION_MASK = 16,
	INT_SPECIFIC_ANIMATION_MASK = 32
}
