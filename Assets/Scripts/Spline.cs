using UnityEngine;

/// <summary>
/// A path through node points, walked by distance along its straight segments.
/// </summary>
public class Spline
{
	public SplineNode[] mNodes;
	public float mLinearLength;
	public bool mHasQ;
	public bool mAlignTangent;

	/// <summary>
	/// Takes the world pose of each transform, with the distance to it along the segments; walking
	/// the spline needs at least two.
	/// </summary>
	public Spline(Transform[] inPoints, bool inAlignTangent)
	{
		mNodes = new SplineNode[inPoints.Length];
		for (int i = 0; i < inPoints.Length; i++)
		{
			if (i > 0)
			{
				mLinearLength += Vector3.Distance(inPoints[i - 1].position, inPoints[i].position);
			}
			mNodes[i] = new SplineNode();
			mNodes[i].mPoint = inPoints[i].position;
			mNodes[i].mQuat = inPoints[i].rotation;
			mNodes[i].mDistance = mLinearLength;
		}
		mHasQ = true;
		mAlignTangent = inAlignTangent;
	}

	/// <summary>
	/// Pose at inDist from the first node; returns the distance clamped to the spline.
	/// </summary>
	public float GetPosQuatByDist(float inDist, out Vector3 outPos, out Quaternion outQuat)
	{
		inDist = Mathf.Clamp(inDist, 0.0f, mLinearLength);
		int i = 1;
		while (i < mNodes.Length - 1 && mNodes[i].mDistance < inDist)
		{
			i++;
		}
		SplineNode from = mNodes[i - 1];
		SplineNode to = mNodes[i];
		float segment = to.mDistance - from.mDistance;
		float t = (segment > 0.0f) ? (inDist - from.mDistance) / segment : 0.0f;
		outPos = Vector3.Lerp(from.mPoint, to.mPoint, t);
		if (mAlignTangent && segment > 0.0f)
		{
			outQuat = Quaternion.LookRotation(to.mPoint - from.mPoint);
		}
		else
		{
			outQuat = Quaternion.Slerp(from.mQuat, to.mQuat, t);
		}
		return inDist;
	}
}
