using System.Collections;
using System;

[UnityEngine.AddComponentMenu("Mesh/Combine Children")]
public class CombineChildren : UnityEngine.MonoBehaviour {

	// Combine Children
	// > Will combine all meshes being childs of the gameobject when it is started.
	// Useful when you have an object built up from many many parts and you wish to
	// optimize it for speed.
	// Notice - CombineChildren will disable all child renderers as all visible objects
	// are now drawn by the parent.

	public bool generateTriangleStrips = true;
	
	private void Start () {
        // This object's own MeshFilter is also returned, so its mesh is folded into the combined
        // result.
        UnityEngine.Component[] filters = GetComponentsInChildren (typeof(UnityEngine.MeshFilter));
        // Inverse of this object's world transform. Multiplied by each child's localToWorld, it
        // puts child vertices in this object's local space, where the combined mesh is drawn.
        UnityEngine.Matrix4x4 myTransform = transform.worldToLocalMatrix;
        System.Collections.Hashtable materialToMesh = new System.Collections.Hashtable ();

		for (int i=0;i<filters.Length;i++) 
		{
            UnityEngine.MeshFilter filter = (UnityEngine.MeshFilter)filters[i];

            UnityEngine.Renderer curRenderer = filters[i].renderer;

			MeshCombineUtility.MeshInstance instance = new MeshCombineUtility.MeshInstance ();
			instance.mesh = filter.sharedMesh;
			if (curRenderer!=null && curRenderer.enabled && instance.mesh!=null) 
			{
                instance.transform = myTransform * filter.transform.localToWorldMatrix;

                UnityEngine.Material[] materials = curRenderer.sharedMaterials;
				for (int m=0;m<materials.Length;m++) 
				{
					// Materials beyond the submesh count reuse the last submesh, so three
					// materials on a two-submesh mesh give indices 0, 1, 1.
					instance.subMeshIndex = System.Math.Min(m, instance.mesh.subMeshCount - 1);
					
					// Lists are keyed by material, so every part sharing a material ends up in one
					// combined mesh. A key not yet added reads as null.
					ArrayList objects = (ArrayList)materialToMesh[materials[m]];
					if (objects!=null) 
					{
						objects.Add(instance);	
					}
					else
					{
						objects = new ArrayList ();
						objects.Add(instance);
						materialToMesh.Add (materials[m], objects);
					}				
				}
				
				// Disabled only after its parts are recorded, so the original stops drawing
				// alongside the combined copy.
				curRenderer.enabled = false;
			}
		}

        foreach (System.Collections.DictionaryEntry de in materialToMesh) 
		{
			ArrayList elements = (ArrayList)de.Value;
            MeshCombineUtility.MeshInstance[] instances = (MeshCombineUtility.MeshInstance[])elements.ToArray(typeof(MeshCombineUtility.MeshInstance));
			
			// We have a maximum of one material, so just attach the mesh to our own game object
			if (materialToMesh.Count==1)
			{
				// Make sure we have a mesh filter & renderer
				if (GetComponent (typeof(UnityEngine.MeshFilter)) == null)
                    gameObject.AddComponent (typeof(UnityEngine.MeshFilter));

				if ( !((UnityEngine.MeshRenderer)GetComponent ("MeshRenderer")) )
                    gameObject.AddComponent ("MeshRenderer");
                UnityEngine.MeshFilter filter2 = (UnityEngine.MeshFilter)GetComponent (typeof(UnityEngine.MeshFilter));
				filter2.mesh = MeshCombineUtility.Combine(instances, generateTriangleStrips);
				renderer.material = (UnityEngine.Material)de.Key;
				renderer.enabled = true;
			}
			// We have multiple materials to take care of, build one mesh / gameobject for each material
			// and parent it to this object 
			else
			{
                UnityEngine.GameObject go = new UnityEngine.GameObject("Combined mesh");
                go.transform.parent = transform;
				// Identity local transform, since the vertices are already in this object's space.
				go.transform.localScale = UnityEngine.Vector3.one;
                go.transform.localRotation = UnityEngine.Quaternion.identity;
                go.transform.localPosition = UnityEngine.Vector3.zero;
                go.AddComponent(typeof(UnityEngine.MeshFilter));
                go.AddComponent("MeshRenderer");
				go.renderer.material = (UnityEngine.Material)de.Key;
                UnityEngine.MeshFilter filter = (UnityEngine.MeshFilter)go.GetComponent (typeof(UnityEngine.MeshFilter));
				filter.mesh = MeshCombineUtility.Combine(instances, generateTriangleStrips); 
			}
		}		
	}
}
