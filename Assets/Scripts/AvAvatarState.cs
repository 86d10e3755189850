/// <summary>
/// Lists the avatar's top-level action states, with NONE as the zero default.
/// </summary>
public enum AvAvatarState
{
	NONE = 0,
	IDLE,
	MOVING,
	FALLING,
	ATTACK,
	SWINGING,
	ZIPLINE,
	SLIDING,
	SPRINGBOARD,
	DIVING,
	JUMPBACK,
	TAKEHIT,
	PAUSED,
	BUILDING,
	TASKREWARD,
	SPIN,
}
