using UnityEngine;

/// <summary>
/// Builds a Spline from this object's children (in name order) and moves this object along it at
/// Speed units per second, placed with _Offset on its own axes.
/// </summary>
public class SplineControl : MonoBehaviour
{
	public float Speed = 10.0f;
	public float CurrentPos = 0.0f;
	public Vector3 _Offset = Vector3.zero;
	public bool _AlignTangent = false;
	public bool FlipDirOnBackward = true;
	public bool SmoothMovement = false;
	public bool GroundCheck = false;
	public float GroundCheckDist = 10.0f;
	public float GroundCheckStartHeight = 2.0f;

	[System.NonSerialized]
	public Spline mSpline = null;

	void Awake()
	{
		Transform[] points = PathManager.GetSortedChildren(transform);
		if (points.Length >= 2)
		{
			mSpline = new Spline(points, _AlignTangent);
		}
	}

	public virtual void Update()
	{
		if (mSpline == null)
		{
			return;
		}
		Vector3 pos;
		Quaternion rot;
		CurrentPos = mSpline.GetPosQuatByDist(CurrentPos + Speed * Time.deltaTime, out pos, out rot);
		if (Speed < 0.0f && FlipDirOnBackward)
		{
			rot = rot * Quaternion.Euler(0.0f, 180.0f, 0.0f);
		}
		if (GroundCheck)
		{
			pos.y += GroundCheckStartHeight;
			UtUtilities.GetGroundHeight(pos, GroundCheckDist, out pos.y);
		}
		transform.rotation = SmoothMovement ? Quaternion.Slerp(transform.rotation, rot, Time.deltaTime * 5.0f) : rot;
		transform.position = pos + transform.right * _Offset.x + transform.up * _Offset.y + transform.forward * _Offset.z;
	}
}
