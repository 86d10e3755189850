/*
 * Node-following AI car type that adds no behaviour but requires a CharacterController.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class AiNodeMovement : AiBehaviour 
{
}
