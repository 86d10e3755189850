/*
 * Spline control point holding a position, an orientation, and timing and distance values.
 */
using UnityEngine;

public class SplineNode
{
	public Vector3 mPoint;
	public Quaternion mQuat;
	public float mTime;
	public float mTimeFactor;
	public float mDistance;
}
