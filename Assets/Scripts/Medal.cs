/// <summary>
/// Medal ranks ordered best first from GOLD at zero; NONE follows BRONZE.
/// </summary>
public enum Medal
{
	GOLD = 0,
	SILVER,
	BRONZE,
	NONE
}
