// Stand-in for the Unity engine: a collider is only a box, its world bounds taken from its transform and size; Physics tests those bounds.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true, isTrigger;

		internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
		internal virtual Vector3 LocalSize { get { return Vector3.one; } }
		internal virtual bool IsRound { get { return false; } }

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody r = t.GetComponent<Rigidbody>();
					if (r != null)
						return r;
				}
				return null;
			}
		}

		// World axis-aligned box around the rotated, scaled shape.
		public Bounds bounds
		{
			get
			{
				// The world box is worked out from the transform every time, even while the
				// collider is disabled, whereas Unity gives an empty box then.
				Vector3 s = Vector3.one;
				for (Transform t = transform; t != null; t = t.parent)
				{
					Vector3 l = t.localScale;
					s = new Vector3(s.x * Mathf.Abs(l.x), s.y * Mathf.Abs(l.y), s.z * Mathf.Abs(l.z));
				}
				Vector3 e = LocalSize * 0.5f;
				if (IsRound)
					return new Bounds(transform.TransformPoint(LocalCenter), Vector3.one * (e.x * 2f * Mathf.Max(s.x, Mathf.Max(s.y, s.z))));
				Quaternion q = transform.rotation;
				Vector3 ax = q * new Vector3(e.x * s.x, 0f, 0f), ay = q * new Vector3(0f, e.y * s.y, 0f), az = q * new Vector3(0f, 0f, e.z * s.z);
				Vector3 size = new Vector3(Mathf.Abs(ax.x) + Mathf.Abs(ay.x) + Mathf.Abs(az.x), Mathf.Abs(ax.y) + Mathf.Abs(ay.y) + Mathf.Abs(az.y), Mathf.Abs(ax.z) + Mathf.Abs(ay.z) + Mathf.Abs(az.z)) * 2f;
				return new Bounds(transform.TransformPoint(LocalCenter), size);
			}
		}

		public bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			return Physics.HitBox(this, ray.origin, ray.direction, distance, out hit);
		}
	}
}
