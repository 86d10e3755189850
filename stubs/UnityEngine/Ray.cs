// Stand-in for the Unity engine: Ray, an origin and a normalized direction as in Unity.
namespace UnityEngine
{
	public struct Ray
	{
		Vector3 mDirection;
		public Vector3 origin;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; mDirection = direction.normalized; }

		public Vector3 direction { get { return mDirection; } set { mDirection = value.normalized; } }
	}
}
