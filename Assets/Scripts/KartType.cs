/// <summary>
/// Kart model identifiers from zero; END equals the count of eighteen karts.
/// </summary>
public enum KartType
{
	WOOD_CUTTER = 0,
	THUMPER,
	DUSTY,
	SNEAKY,
	BLING_MOBILE,
	BETSY,
	FXR_1000,
	SHORTY,
	SSM5000,
	ALLIGATOR,
	DRAGSTER100,
	P9000,
	JOYRIDER,
	ELIMINATOR,
	ZIPPY,
	DT500,
	TOMAHAWK,
	TM1000,
	END
}
