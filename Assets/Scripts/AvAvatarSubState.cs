/// <summary>
/// Secondary avatar modes that qualify the main state, with NORMAL as zero.
/// </summary>
public enum AvAvatarSubState
{
	NORMAL = 0,
	SWIMMING,
	FLYING,
	DIVESUIT,
	SCUBA,
	ATTACK,
	MANTARAY,
}
