// Stand-in for the Unity engine: textures, materials, meshes, renderers, cameras, lights and particles as plain data; nothing is rendered.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Shader : Object
	{
		/// <summary>
		/// Unity returns null for an unknown shader name; here any name gives a new Shader.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
		readonly Dictionary<string, Color> mColors = new Dictionary<string, Color>();

		public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }

		public Color color
		{
			get { Color c; return mColors.TryGetValue("_Color", out c) ? c : Color.white; }
			set { SetColor("_Color", value); }
		}

		public void SetColor(string propertyName, Color value) { mColors[propertyName] = value; }
		public bool HasProperty(string propertyName) => propertyName == "_Color" || propertyName == "_MainTex" || mColors.ContainsKey(propertyName);
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Vector2[] uv1 = new Vector2[0];
		public Vector4[] tangents = new Vector4[0];
		public int[] triangles = new int[0];
		int[] mStrip = new int[0];

		public int vertexCount => vertices.Length;
		public int subMeshCount => 1;
		public int[] GetTriangles(int submesh) => triangles;
		public int[] GetTriangleStrip(int submesh) => mStrip;
		public void SetTriangleStrip(int[] strip, int submesh) { mStrip = strip; }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
		public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = new Material[0];

		public Material material
		{
			// Unity's getter returns a per-renderer copy of the first material; here edits reach
			// the shared one.
			get { return materials.Length > 0 ? materials[0] : null; }
			set { materials = new[] { value }; }
		}
		public Material[] sharedMaterials { get { return materials; } set { materials = value; } }
		public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
	}

	public class MeshRenderer : Renderer { }

	public class ParticleRenderer : Renderer { }

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public void ClearParticles() { }
	}

	public class ParticleAnimator : Component
	{
		public bool autodestruct;
	}

	public class GUITexture : Behaviour { }

	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public float fieldOfView = 60f;

		public static Camera[] allCameras => EngineHost.AllComponents().OfType<Camera>().Where(c => c.enabled).ToArray();
		public static Camera main
		{
			get
			{
				Camera[] all = allCameras;
				// With no enabled camera tagged MainCamera, Unity gives null; this stub falls back
				// to the first enabled camera.
				return all.FirstOrDefault(c => c.tag == "MainCamera") ?? all.FirstOrDefault();
			}
		}
		public static Camera mainCamera => main;
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 0.5f;
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static Color fogColor = Color.gray;
		public static float fogDensity = 0.01f;
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
		public static Material skybox;
	}

	public static class Gizmos
	{
		public static Color color = Color.white;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawIcon(Vector3 center, string name) { }
	}
}
