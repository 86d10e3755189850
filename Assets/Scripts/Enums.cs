/*
 * Shared enums for AI classes, collectibles, collisions, effects, difficulty, control mode, lap
 * phases, grand prix cups and menu screens, plus a struct holding one node's position, rotation
 * and distance. An END member's integer value equals the count of members before it.
 */
using UnityEngine;

//AI Types of Positions
public enum AiClass { GOOD, BAD, UGLY, NONE };

public enum CollectibleItems { CANDIES, CHOCOLATES, COOKIES, CUP_CAKES, ICE_CANDIES, ICE_CREAMS, END }

public enum CollisionType { NONE, WALL, VEHICLE, OBSTALCE, POWERUP_FLIP };

public enum FadeEffect { FADE_IN, FADE_OUT };

public enum EffectStyle { FADE_IN, FADE_OUT, FLICKER, END };

public enum Difficulty { EASY, MEDIUM, HARD, END };

public enum AvAvatarControlMode { KEYBOARD, MOUSE, BOTH, NONE };

public enum LapPhase { PHASE_1, PHASE_2, END };


/// <summary>
/// None is set to -1, so the cups keep the values 0 to 5 and None falls outside that range.
/// </summary>
public enum GrandPrixCup { Bronze, Silver, Gold, Platinum, Supreme, Ultimate, None = -1 }

public enum MenuScreen
{
    NONE,
    MAIN_MENU,
    GAMEMODE_SP,
    GAMEMODE_MP,
}

public struct NodeInfo
{
	public Vector3			mPosition;
	public Quaternion		mRotation;
	public float			mDistance;
}
