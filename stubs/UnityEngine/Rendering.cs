// Stand-in for UnityEngine.Light, Renderer (MeshRenderer, SkinnedMeshRenderer, TrailRenderer),
// Material, Shader, Texture (Texture2D, RenderTexture), RenderSettings, Skybox, ParticleSystem
// and Gizmos (Unity 4 engine): they hold their values; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Light : Behaviour
	{
		public float intensity = 1f;
		public Color color = Color.white;
		public float range = 10f;
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_Found = new Dictionary<string, Shader>();

		public Shader() { }

		/// <summary>A shader of that name (the same one for the same name).</summary>
		public static Shader Find(string name)
		{
			if (name == null) return null;
			Shader s;
			// Makes and keeps a shader for any non-null name, whereas Unity's Shader.Find returns
			// null for a name it does not know.
			if (!s_Found.TryGetValue(name, out s))
			{
				s = new Shader();
				s.name = name;
				s_Found[name] = s;
			}
			return s;
		}
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class RenderTexture : Texture
	{
		public int depth;

		public RenderTexture() { }
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
	}

	public class Material : Object
	{
		public Shader shader;
		public int renderQueue = 2000;

		Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();

		public Material() { shader = Shader.Find("Diffuse"); }

		public Material(Shader shader) { this.shader = shader; }

		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			renderQueue = source.renderQueue;
			m_Colors = new Dictionary<string, Color>(source.m_Colors);
			m_Floats = new Dictionary<string, float>(source.m_Floats);
			m_Textures = new Dictionary<string, Texture>(source.m_Textures);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		/// <summary>True for a property set before, and for the usual _Color / _MainTex.</summary>
		public bool HasProperty(string propertyName)
		{
			// The _Color and _MainTex names count whatever the shader is, whereas Unity answers
			// from the properties of the material's shader.
			return propertyName == "_Color" || propertyName == "_MainTex" || m_Colors.ContainsKey(propertyName)
				|| m_Floats.ContainsKey(propertyName) || m_Textures.ContainsKey(propertyName);
		}

		public void SetColor(string propertyName, Color color) { m_Colors[propertyName] = color; }

		/// <summary>White for a colour never set.</summary>
		public Color GetColor(string propertyName)
		{
			Color c;
			return m_Colors.TryGetValue(propertyName, out c) ? c : Color.white;
		}

		public void SetFloat(string propertyName, float value) { m_Floats[propertyName] = value; }

		public float GetFloat(string propertyName)
		{
			float f;
			return m_Floats.TryGetValue(propertyName, out f) ? f : 0f;
		}

		public void SetTexture(string propertyName, Texture texture) { m_Textures[propertyName] = texture; }

		public Texture GetTexture(string propertyName)
		{
			Texture t;
			return m_Textures.TryGetValue(propertyName, out t) ? t : null;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;

		Material[] m_Shared;
		// Marks the materials as this renderer's own copies; a copied renderer (Instantiate) sees
		// another owner and makes its own copies at first use.
		class Own { public Renderer renderer; }
		Own m_Own;

		bool m_Instanced
		{
			get { return m_Own != null && m_Own.renderer == this; }
			set { m_Own = value ? new Own { renderer = this } : null; }
		}

		Material[] Shared
		{
			get
			{
				// A renderer with no materials gets a new material named Default-Material here,
				// whereas Unity's sharedMaterial gives null for such a renderer.
				if (m_Shared == null || m_Shared.Length == 0)
				{
					Material m = new Material();
					m.name = "Default-Material";
					m_Shared = new Material[] { m };
				}
				return m_Shared;
			}
		}

		public Material sharedMaterial
		{
			get { return Shared[0]; }
			set { m_Shared = new Material[] { value }; m_Instanced = false; }
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])Shared.Clone(); }
			set { m_Shared = value != null ? (Material[])value.Clone() : null; m_Instanced = false; }
		}

		/// <summary>This renderer's own copies of its materials, made at first use.</summary>
		public Material[] materials
		{
			get
			{
				if (!m_Instanced)
				{
					Material[] own = new Material[Shared.Length];
					for (int i = 0; i < own.Length; i++)
					{
						own[i] = Shared[i] != null ? new Material(Shared[i]) : null;
						if (own[i] != null) own[i].name = Shared[i].name + " (Instance)";
					}
					m_Shared = own;
					m_Instanced = true;
				}
				return (Material[])m_Shared.Clone();
			}
			set { sharedMaterials = value; m_Instanced = true; }
		}

		public Material material
		{
			get { return materials[0]; }
			set { sharedMaterial = value; m_Instanced = true; }
		}

		/// <summary>A unit box at the object's world position, scaled by its lossy scale.</summary>
		public Bounds bounds
		{
			get
			{
				// The mesh is ignored and the box is a unit cube, whereas Unity builds the world
				// box from the mesh's own bounds.
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
			}
		}

		/// <summary>
		/// Only the enabled flag and active state count here, whereas Unity means rendered by some
		/// camera.
		/// </summary>
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class TrailRenderer : Renderer
	{
		public float time = 5f;
	}

	public class Skybox : Behaviour
	{
		public Material material;
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static Color fogColor;
		public static FogMode fogMode;
		public static float fogDensity;
		public static float fogStartDistance;
		public static float fogEndDistance;
		public static Material skybox;

		static RenderSettings()
		{
			Host.OnReset += Clear;
			Clear();
		}

		static void Clear()
		{
			fog = false;
			fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
			fogMode = FogMode.ExponentialSquared;
			fogDensity = 0.01f;
			fogStartDistance = 0f;
			fogEndDistance = 300f;
			skybox = null;
		}
	}

	public class ParticleSystem : Component
	{
		bool m_Playing;

		public bool isPlaying { get { return m_Playing; } }

		public void Play() { Play(true); }

		public void Play(bool withChildren)
		{
			m_Playing = true;
			if (withChildren) ForChildren(p => p.m_Playing = true);
		}

		public void Stop() { Stop(true); }

		public void Stop(bool withChildren)
		{
			m_Playing = false;
			if (withChildren) ForChildren(p => p.m_Playing = false);
		}

		void ForChildren(System.Action<ParticleSystem> act)
		{
			foreach (ParticleSystem p in gameObject.GetComponentsInChildren<ParticleSystem>())
			{
				if (p != this) act(p);
			}
		}
	}

	public static class Gizmos
	{
		public static Color color = Color.white;

		/// <summary>
		/// Empty body, so nothing is drawn; Unity draws the ray as a gizmo line in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 from, Vector3 direction)
		{
		}
	}
}
