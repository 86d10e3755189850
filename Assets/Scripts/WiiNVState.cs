/// <summary>
/// Storage operation states: ERROR is minus one, READY is zero, then the busy writing, reading and
/// deleting states.
/// </summary>
public enum WiiNVState
{
	ERROR = -1,
	READY = 0,
	WRITING,
	READING,
	DELETING,
}
