/// <summary>
/// Console system states, from STARTUP at zero through the error states.
/// </summary>
public enum WiiState
{
	STARTUP = 0,
	READY,
	RESET,
	SHUTDOWN,
	WAIT,
	DVDERROR,
	FATALERROR,
	WIIMOTEERROR,
	NANDERROR,
}
