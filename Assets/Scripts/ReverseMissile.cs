/*
 * Adds nothing to Powerup, so its type stays NONE after Init.
 */
using UnityEngine;

public class ReverseMissile : Powerup
{

    public ReverseMissile() {}
}
