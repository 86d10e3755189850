/// <summary>
/// Button and pause bit flags that can be combined; NONE is zero.
/// </summary>
public enum WiiSystemFlags
{
	RESET_BUTTON = 1,
	POWER_BUTTON = 2,
	HOME_BUTTON = 4,
	PAUSED = 8,
	NONE = 0,
}
