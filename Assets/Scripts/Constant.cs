/*
 * Shared read-only values: an all-zero Rect and a Vector2 of ones.
 */
using UnityEngine;

public class Constant
{
	public static readonly Rect RectZero = new Rect(0, 0, 0, 0);
	public static readonly Vector2 Vector2One = new Vector2(1, 1);
}
