// Stand-in for the Unity engine: what Physics reports to OnCollisionEnter, with one contact at the middle of the overlap of the two boxes.
namespace UnityEngine
{
	public struct ContactPoint
	{
		public Vector3 point, normal;
	}

	public class Collision
	{
		public Collider collider;
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts;

		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}
}
