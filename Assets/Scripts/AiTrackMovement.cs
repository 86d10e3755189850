/*
 * Declares an AI behaviour subclass that adds no members.
 */
using UnityEngine;

public class AiTrackMovement : AiBehaviour
{
}
