/// <summary>
/// Keeps running counts of visible objects, triangles and vertices in static fields shared by every
/// instance. It adds an object's mesh totals when Unity reports the object visible to a camera and
/// subtracts them when it becomes invisible. OnGUI draws the totals.
/// </summary>
public class IsRendered : UnityEngine.MonoBehaviour {

	private static int mCount = 0;
	private static int mTris = 0;
	private static int mVerts = 0;
	public UnityEngine.Texture2D Background;
	// Use this for initialization
	void Start () {
	
	}

	void OnBecameInvisible()
	{
		// when this object is no longer rendered, update count
		mCount--;
		UnityEngine.Debug.LogError("I am invisible : " + gameObject.name + " .." + mCount.ToString());
		
		int tris = 0;
		int verts = 0;
		// The totals are computed again here rather than stored, so the subtraction only matches
		// if the mesh is unchanged since it became visible.
		GetCount(ref tris, ref verts);
		mTris -= tris;
		mVerts -= verts;
	}

	void OnBecameVisible()
	{
		// when this object is rendered, update count
		mCount++;
		UnityEngine.Debug.LogError("I am visible : " + gameObject.name + " .." + mCount.ToString());
		
		int tris = 0;
		int verts = 0;
		GetCount(ref tris, ref verts);
		mTris += tris;
		mVerts += verts;
	}

	void OnGUI()
	{
		if ( Background != null)
		{
			UnityEngine.Rect backRect = new UnityEngine.Rect(0, 0, 200, 50);
			UnityEngine.GUI.DrawTexture(backRect, Background);
		}

		UnityEngine.Rect rect = new UnityEngine.Rect(10, 10, 200, 20);
		UnityEngine.GUI.Label(rect, "Obj Count : " + mCount.ToString());

		UnityEngine.Rect triRect = new UnityEngine.Rect(10, 20, 200, 20);
		UnityEngine.GUI.Label(triRect, "Tris : " + mTris.ToString());

		UnityEngine.Rect vertRect = new UnityEngine.Rect(10, 30, 200, 20);
		UnityEngine.GUI.Label(vertRect, "Verts : " + mVerts.ToString());
	}

	private void GetCount(ref int tris, ref int verts) 
	{
		// Only MeshFilters on this object are summed, not those on its children.
		UnityEngine.Component[] filters = gameObject.GetComponents(typeof(UnityEngine.MeshFilter));
		foreach (UnityEngine.MeshFilter filter in filters)
		{
			// triangles holds three indices per triangle, so 36 indices add 12.
			tris += filter.sharedMesh.triangles.Length / 3;
			verts += filter.sharedMesh.vertexCount;
		}
	}
}
