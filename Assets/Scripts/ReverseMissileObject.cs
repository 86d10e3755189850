/*
 * Reverse missile; all of its behaviour comes from NodeMovement.
 */
using UnityEngine;

public class ReverseMissileObject : NodeMovement
{
}
