// Stand-in for UnityEngine.AssetBundle and AssetBundleRequest (Unity 4 engine): a *.assetbundle file is JSON
// {"mainAsset": <tree or text>, "mainType": "<component on the main tree's root>", "assets": {"<name>": <tree or
// "text">}, "scene": <tree named after the scene>}; text values are TextAssets, object values template trees.
// As in Unity, a file whose bundle is still loaded (not yet unloaded) gives no second bundle.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		internal static readonly List<AssetBundle> loaded = new List<AssetBundle>();

		JsonElement m_root;
		readonly Dictionary<string, Object> m_built = new Dictionary<string, Object>();
		Object m_main;
		bool m_mainBuilt;
		string m_source;

		internal static AssetBundle FromBytes(byte[] data, string source)
		{
			if (loaded.Exists(b => b.m_source == source))
			{
				Debug.LogError("The AssetBundle '" + source + "' can't be loaded because another AssetBundle with the same files is already loaded.");
				return null;
			}
			AssetBundle bundle = new AssetBundle();
			bundle.m_source = source;
			try
			{
				bundle.m_root = AssetTree.Parse(TextAsset.Decode(data));
			}
			catch (JsonException e)
			{
				Debug.LogError("The AssetBundle '" + source + "' can't be loaded: " + e.Message);
				return null;
			}
			if (bundle.m_root.ValueKind != JsonValueKind.Object) return null;
			bundle.name = System.IO.Path.GetFileNameWithoutExtension(source);
			loaded.Add(bundle);
			return bundle;
		}

		internal static void UnloadAllBundles() { loaded.Clear(); }

		internal bool TryGetScene(string sceneName, out JsonElement scene)
		{
			JsonElement n;
			if (m_root.TryGetProperty("scene", out scene) && scene.ValueKind == JsonValueKind.Object
				&& scene.TryGetProperty("name", out n) && n.GetString() == sceneName) return true;
			return false;
		}

		Object BuildAsset(JsonElement e, string assetName)
		{
			if (e.ValueKind == JsonValueKind.String) return new TextAsset(assetName, Encoding.UTF8.GetBytes(e.GetString()));
			if (e.ValueKind == JsonValueKind.Object) return AssetTree.Build(e, name + "/" + assetName);
			return null;
		}

		public Object mainAsset
		{
			get
			{
				if (m_mainBuilt) return m_main;
				m_mainBuilt = true;
				JsonElement e, type;
				if (!m_root.TryGetProperty("mainAsset", out e)) return null;
				m_main = BuildAsset(e, name);
				GameObject go = m_main as GameObject;
				if (go != null && m_root.TryGetProperty("mainType", out type))
				{
					Type t = TypeFinder.FindComponent(type.GetString());
					m_main = t == null ? null : go.GetComponent(t);
				}
				return m_main;
			}
		}

		public bool Contains(string name)
		{
			JsonElement assets, e;
			return m_root.TryGetProperty("assets", out assets) && assets.TryGetProperty(name, out e);
		}

		public Object Load(string name) { return Load(name, typeof(Object)); }

		public Object Load(string name, Type type)
		{
			Object asset;
			if (!m_built.TryGetValue(name, out asset))
			{
				JsonElement assets, e;
				if (!m_root.TryGetProperty("assets", out assets) || !assets.TryGetProperty(name, out e)) return null;
				asset = BuildAsset(e, name);
				m_built[name] = asset;
			}
			if (asset == null || type.IsInstanceOfType(asset)) return asset;
			GameObject go = asset as GameObject;
			return go != null && typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : null;
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			loaded.Remove(this);
			if (!unloadAllLoadedObjects) return;
			foreach (Object asset in m_built.Values) if (asset != null) DestroyImmediate(asset);
			if (m_main != null) DestroyImmediate(m_main is Component ? ((Component)m_main).gameObject : m_main);
		}
	}

	public class AssetBundleRequest : AsyncOperation
	{
		/// <summary>
		/// Here asset is a plain public field that anyone can assign. In Unity, asset is a
		/// read-only property holding the loaded object once the request is done.
		/// </summary>
		public Object asset;
	}
}
