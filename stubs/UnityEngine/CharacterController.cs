// Stand-in for the Unity engine: Move shifts the transform without sliding or stopping; it is grounded when a ray down from its centre meets another collider just under it.
namespace UnityEngine
{
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public class CharacterController : Collider
	{
		public float radius = 0.5f, height = 2f;
		public Vector3 center;
		bool mGrounded;

		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return new Vector3(radius * 2f, Mathf.Max(height, radius * 2f), radius * 2f); } }

		public bool isGrounded { get { return mGrounded; } }

		public CollisionFlags Move(Vector3 motion)
		{
			transform.position += motion;
			Bounds b = bounds;
			RaycastHit hit;
			mGrounded = Physics.Raycast((b.min + b.max) * 0.5f, -Vector3.up, out hit, (b.max.y - b.min.y) * 0.5f + 0.1f) && hit.collider != this;
			return mGrounded ? CollisionFlags.Below : CollisionFlags.None;
		}
	}
}
