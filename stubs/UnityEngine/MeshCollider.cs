// Stand-in for the Unity engine: a mesh collider has no mesh here; it is the unit box of its transform.
namespace UnityEngine
{
	public class MeshCollider : Collider
	{
	}
}
