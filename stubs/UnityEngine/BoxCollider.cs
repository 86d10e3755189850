// Stand-in for the Unity engine: a box collider is its center and size, tested as a world box by Physics.
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;

		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return size; } }
	}
}
