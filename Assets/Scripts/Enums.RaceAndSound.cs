/*
 * Declares the enums shared by race code for powerups, result screens, sounds, stat messages,
 * steering models and surfaces.
 */
using System;

public enum PowerupType
{
    /// <summary>
    /// NONE at -1 makes DRAGON start at 0, so END equals 12, the number of entries between them.
    /// </summary>
    NONE = -1,
    DRAGON,
	WHIRL_WIND,
	K9MISSILE,
	LIGHTNING,
	FAKE_POWERUP,
	TOMATO,
	SHIELD,
	OIL_SPILL,
	FROST_BLOCK,
	EMP,
    BOXING_GLOVE,
    BOOMERANG,
	END
}

enum ResultScreen : byte
{
    NONE = 0,
    CURRENT_PTS = 1,
    ACCUM_PTS = 2
}

/// <summary>
/// Explicit values pin each sound's number, so reordering the entries does not change it.
/// </summary>
[Serializable]
public enum SoundType
{
	RAMP = 0,
	TRACK_BOOST = 1,
	KART_BOOST = 2,
	BEAM_IN = 3,
	POWERUP_COLLECT = 4,
	BOOST_COLLECT = 5,
	ROAD_THICK = 6,
	WRONG_WAY = 7,
	COUNTDOWN = 8,
	TIRE_LAND = 9,
	FLY_THROUGH = 10,
	PRE_RACE_SINGLE = 11,
	PRE_RACE_MULTIPLE = 12,
	DINO_JAW_OPEN = 13,
	KART_SPLINE_JUMP = 14,
	TELEPORT_GO = 15,
	BREAK_HAZARD = 16,
	RACING_STARTS = 17,
	POWERUP_INCOMING = 18,
	POWERUP_USE = 19,
	REVERSER = 20,
	SOMERSAULT = 21,
	HURRY_UP = 22,
	RESET = 23
}

public enum StatMessages
{
    AIRTIME = 0,
    AWESOME_DRIFT,
    GOOD_DRIFT,
    GREAT_DRIFT,
	INSANE_DRIFT,
	FINAL_LAP,
	PERFECT_LAP,
	YOU_WIN,
	YOU_LOSE
}

public enum SteerModelType
{
	DEFAULT,
	COMBO
}

public enum SurfaceType
{
	LEAVES,
	SAND,
    SPARKS,
	SNOW,
	OIL,
	/// <summary>
	/// Unlike PowerupType, NONE comes last here, with the value 5.
	/// </summary>
	NONE
}
