/// <summary>
/// Playable character identifiers numbered from zero; END equals the count of sixteen characters.
/// </summary>
public enum Characters
{
	CJ = 0,
	DARK_KNIGHT,
	DINO,
	DOG_TOUGH,
	ELEANOR,
	FRANKIE,
	HOPS,
	JACK,
	KISHA,
	MUMMY,
	NINJA,
	NINJA_PINK,
	PIERRE,
	RAG_DOLL,
	SKELEY,
	TEDDY_BEAR,
	END
}
