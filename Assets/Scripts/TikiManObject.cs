using UnityEngine;

/// <summary>
/// Uses PowerupRender behaviour unchanged.
/// </summary>
public class TikiManObject : PowerupRender
{
	
}
