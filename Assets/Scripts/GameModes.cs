/// <summary>
/// END is not a mode; it equals the count of modes and can bound loops or arrays.
/// </summary>
public enum GameModes
{
	SINGLERACE = 0,
	COLLECTION_RACE,
	SURVIVAL,
	DASH_AND_SMASH,
	TIMEATTACK,
	GRAND_PRIX,
	END,
	// Named by callers only; no screen sets them. After END so END stays the count.
	GAME_KONAMI,
	FRIENDLY,
	TIME_TRIALS_CHALLENGE,
	RACE_PUC,
	RACE_ARCADE
}
