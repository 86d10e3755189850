using UnityEngine;

/// <summary>
/// Marker behaviour for the prefab; it has no logic of its own.
/// </summary>
public class SpinningTopObject : MonoBehaviour
{
}
