/// <summary>
/// Stages reported while a resource loads: progress, completion or error.
/// </summary>
public enum RsResourceLoadEvent
{
	NONE = 0,
	PROGRESS,
	COMPLETE,
	ERROR,
}
