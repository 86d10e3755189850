/// <summary>
/// Theme identifiers from zero; END equals the count of four themes.
/// </summary>
public enum Themes
{
	SNOWYPEAK = 0,
	DESERT,
	PREHISTORIC,
	SCUBA,
	END
}
