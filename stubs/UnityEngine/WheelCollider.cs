// Stand-in for the Unity engine: a wheel collider is a sphere of its radius with no suspension; rpm follows its rigidbody's forward speed.
namespace UnityEngine
{
	public class WheelCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, suspensionDistance = 0.1f, steerAngle;

		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return Vector3.one * (radius * 2f); } }
		internal override bool IsRound { get { return true; } }

		public float rpm
		{
			get
			{
				Rigidbody r = attachedRigidbody;
				return r == null || radius <= 0f ? 0f : Vector3.Dot(r.velocity, transform.forward) / (2f * Mathf.PI * radius) * 60f;
			}
		}
	}
}
