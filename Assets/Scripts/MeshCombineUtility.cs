/*
 * Merges several meshes, each with a sub-mesh index and a transform, into one new mesh. Combine
 * first sizes the output by counting vertices and either strip or triangle indices. It then fills
 * each vertex attribute in its own pass, with the copy helpers advancing a shared offset by each
 * mesh's vertex count. Finally it rebases indices by the running vertex total. Strips are produced
 * only if every non-null mesh has a non-empty strip; otherwise triangle lists are used. Entries
 * with a null mesh are skipped in every pass.
 */
using UnityEngine;

public partial class MeshCombineUtility
{
    /// <summary>
    /// One input: the mesh, which of its sub-meshes supplies the indices, and the matrix applied to
    /// its positions, whose inverse transpose is applied to normals and tangents.
    /// </summary>
    public struct MeshInstance
    {
        public Mesh    mesh;
        public int     subMeshIndex;
        public Matrix4x4 transform;
    }

	public static Mesh Combine( MeshInstance[] combines , bool generateStrips )
    {
		int vertexCount = 0;
		int triangleCount = 0;
		int stripCount = 0;
        foreach(MeshInstance combine in combines)
        {
			if(combine.mesh)
			{
            	vertexCount += combine.mesh.vertexCount;
				if(generateStrips)
				{
					int curStripCount = combine.mesh.GetTriangleStrip(combine.subMeshIndex).Length;
					if(curStripCount > 0)
					{
						// Between strips, 2 degenerate indices are added, or 3 when the running
						// length is odd so the next strip keeps its winding; a 5-index strip
						// followed by a 4-index one gives 5+3+4 = 12.
						if(stripCount!=0)
						{
							// adjust for degenerate triangle
							if((stripCount&0x00000001) == 0x00000001)
								stripCount+=3;
							else
								stripCount+=2;
						}
						stripCount += curStripCount;
					}
					else
					{
						// One mesh without a strip switches the whole combine to triangle lists;
						// later meshes are no longer strip-counted and the strip array goes
						// unused.
						generateStrips = false;	
					}
				}
			}
		}
		// Triangle indices are counted only for list output, so triangles stays empty when strips
		// are built.
		if(!generateStrips)
		{
			foreach (MeshInstance combine in combines)
	        {
				if(combine.mesh)
				{
	            	triangleCount += combine.mesh.GetTriangles(combine.subMeshIndex).Length;
				}
			}
		}

		Vector3[] vertices = new Vector3[vertexCount];
		Vector3[] normals = new Vector3[vertexCount];
		Vector4[] tangents = new Vector4[vertexCount];
		Vector2[] uv = new Vector2[vertexCount];
		Vector2[] uv1 = new Vector2[vertexCount];

		int[] triangles = new int[triangleCount];
		int[] stripIndices = new int[stripCount];

		int offset;

		offset = 0;
		foreach(MeshInstance combine in combines)
		{
			if(combine.mesh)
				Copy(combine.mesh.vertexCount, combine.mesh.vertices, vertices, ref offset, combine.transform);
		}
		// Each pass restarts at 0 because every helper call adds that mesh's vertex count to
		// offset.
		offset = 0;
		foreach(MeshInstance combine in combines)
		{
			if(combine.mesh)
			{
				Matrix4x4 mat = combine.transform;	
				// Normals use the inverse transpose so they stay perpendicular to surfaces under
				// non-uniform scale.
				mat = mat.inverse.transpose;
				CopyNormal(combine.mesh.vertexCount, combine.mesh.normals, normals, ref offset, mat);
			}
		}

		offset = 0;
		foreach(MeshInstance combine in combines)
		{
			if(combine.mesh)
			{
				Matrix4x4 mat = combine.transform;	
				mat = mat.inverse.transpose;
				CopyTangents(combine.mesh.vertexCount, combine.mesh.tangents, tangents, ref offset, mat);
			}
		}

		offset = 0;
		foreach(MeshInstance combine in combines)
		{
			if(combine.mesh)
				Copy(combine.mesh.vertexCount, combine.mesh.uv, uv, ref offset);
		}
		offset = 0;
		foreach(MeshInstance combine in combines)
		{
			if(combine.mesh)
				Copy(combine.mesh.vertexCount, combine.mesh.uv1, uv1, ref offset);
		}

		int tferVertIdx = 0;
		int tferTriIdx = 0;
		int tferStripIdx = 0;
		foreach(MeshInstance combine in combines)
        {
			if(combine.mesh)
			{
				if(generateStrips)
				{
					int[] stripIds = combine.mesh.GetTriangleStrip(combine.subMeshIndex);
					if(tferStripIdx!=0)
					{
						// if previous strip count is odd, add 3 degenerate, otherwise just 2
						if((tferStripIdx&0x00000001) == 0x00000001)
						{
							// The bridge repeats the previous strip's last index, then the new
							// strip's first vertex, producing zero-area triangles that join the
							// two strips.
							stripIndices[tferStripIdx+0] = stripIndices[tferStripIdx-1];
							stripIndices[tferStripIdx+1] = stripIds[0]+tferVertIdx;
							stripIndices[tferStripIdx+2] = stripIds[0]+tferVertIdx;
							tferStripIdx+=3;
						}
						else
						{
							stripIndices[tferStripIdx+0] = stripIndices[tferStripIdx-1];
							stripIndices[tferStripIdx+1] = stripIds[0]+tferVertIdx;
							tferStripIdx+=2;
						}
					}
					for(int stripIdx = 0; stripIdx < stripIds.Length; ++stripIdx)
					{
						stripIndices[stripIdx+tferStripIdx] = stripIds[stripIdx]+tferVertIdx;
					}
					tferStripIdx += stripIds.Length;
				}
				else
				{
					int[] tris = combine.mesh.GetTriangles(combine.subMeshIndex);
					for (int i=0;i<tris.Length;i++)
					{
						// Indices are shifted by tferVertIdx, the vertices of earlier meshes;
						// index 2 of a mesh that follows a 24-vertex mesh becomes 26.
						triangles[i + tferTriIdx] = tris[i] + tferVertIdx;
					}
					tferTriIdx += tris.Length;
				}
				tferVertIdx += combine.mesh.vertexCount;
			}
        }

		Mesh mesh = new Mesh();
        mesh.name = "Combined Mesh";
		mesh.vertices = vertices;
		mesh.normals = normals;
		mesh.uv = uv;
		mesh.uv1 = uv1;
		mesh.tangents = tangents;
		if(generateStrips)
		{
			mesh.SetTriangleStrip(stripIndices, 0);	
		}
		else
		{
			mesh.triangles = triangles;
		}

		return mesh;
	}

	static void Copy (int vertexcount, Vector3[] src, Vector3[] dst, ref int offset, Matrix4x4 transform)
	{
		for ( int i = 0; i < src.Length; i++ )
		{
			// MultiplyPoint applies the full transform, translation included.
			dst[i + offset] = transform.MultiplyPoint(src[i]);
		}
		// Offset advances by vertexcount, not src.Length, so an empty source array (a mesh with no
		// uv1, say) leaves its slot at default values.
		offset += vertexcount;
	}
	
	/// <summary>
	/// Copies the normal.
	/// </summary>
	/// <param name='src'>
	/// Source.
	/// </param>
	/// <param name='dst'>
	/// Destination.
	/// </param>
	/// <param name='offset'>
	/// Offset.
	/// </param>
	/// <param name='transform'>
	/// The inverse transpose of the local to world transform.
	/// </param>
	static void CopyNormal (int vertexcount, Vector3[] src, Vector3[] dst, ref int offset, Matrix4x4 transform)
	{
		for ( int i = 0; i < src.Length; i++ )
		{
			// MultiplyVector ignores translation, and the result is renormalized because scale in
			// the matrix changes its length.
			dst[i + offset] = transform.MultiplyVector(src[i]).normalized;
		}
		offset += vertexcount;
	}
	
	static void Copy (int vertexcount, Vector2[] src, Vector2[] dst, ref int offset)
	{
		for ( int i = 0; i < src.Length; i++ )
		{
			dst[i + offset] = src[i];
		}
		offset += vertexcount;
	}
}
