using UnityEngine;

public class AiSplineControl : SplineControl
{

    public override void Update()
    {

    }

    public void UpdateSpline()
    {
        if (mSpline != null)
            base.Update();
    }

	public void CalculatePosToNode(Vector3 inDstnNode)
	{
		Vector3 kartPos = transform.position;
        Vector3 nextKartPos;
        Quaternion quat;
        float minDist = (kartPos - inDstnNode).sqrMagnitude;
        // Steps along the spline until within about 2.83 units of the node; if the node is never
        // reached the loop stops once the spline makes no headway.
        float lastPos = float.NegativeInfinity;
        while (minDist > 8.0f)
        {
			float newPos = mSpline.GetPosQuatByDist(CurrentPos, out nextKartPos, out quat);
			if (newPos == lastPos)
				break;
			lastPos = newPos;
			CurrentPos = newPos;
			// Adds the local offset on the kart's own axes, the same way the base control places
			// the kart.
			kartPos = nextKartPos + (transform.right * _Offset.x + transform.up * _Offset.y + transform.forward * _Offset.z);
            minDist = (kartPos - inDstnNode).sqrMagnitude;
            CurrentPos += Time.deltaTime * Speed;
        }
	}

}
