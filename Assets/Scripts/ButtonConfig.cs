/// <summary>
/// String constants naming the back, next and previous buttons.
/// </summary>
public class ButtonConfig
{
	public const string BTN_BACK = "BtnBack";
	public const string BTN_NEXT = "BtnNext";
	public const string BTN_PREVIOUS = "BtnPrevious";
}
