// Stand-in for the Unity engine: the result of a ray test against collider boxes.
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
	}
}
