// Stand-in for the Unity engine: a sphere collider is its center and radius, tested as a world box by Physics.
namespace UnityEngine
{
	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return Vector3.one * (radius * 2f); } }
		internal override bool IsRound { get { return true; } }
	}
}
