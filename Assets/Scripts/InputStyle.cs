/// <summary>
/// Controller setups; END equals the number of styles and is not itself a style.
/// </summary>
public enum InputStyle
{
	NUNCHUK = 0,
	REMOTE,
	CLASSIC,
	NUNCHUK_WITH_BALANCE_BOARD,
	REMOTE_WITH_BALANCE_BOARD,
	END,
	// No device found yet; after END so END stays the count.
	UNKNOWN
}
