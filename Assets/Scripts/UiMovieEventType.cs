/// <summary>
/// Movie playback event kinds, with START at zero.
/// </summary>
public enum UiMovieEventType
{
	START = 0,
	PAUSE,
	END,
	STOP
}
