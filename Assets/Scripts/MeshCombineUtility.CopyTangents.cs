using UnityEngine;

public partial class MeshCombineUtility
{
	/// <summary>
	/// Like CopyNormal for the tangent direction; w, the sign of the binormal, is kept.
	/// </summary>
	static void CopyTangents (int vertexcount, Vector4[] src, Vector4[] dst, ref int offset, Matrix4x4 transform)
	{
		for ( int i = 0; i < src.Length; i++ )
		{
			Vector4 tangent = src[i];
			Vector3 direction = transform.MultiplyVector(new Vector3(tangent.x, tangent.y, tangent.z)).normalized;
			dst[i + offset] = new Vector4(direction.x, direction.y, direction.z, tangent.w);
		}
		offset += vertexcount;
	}
}
