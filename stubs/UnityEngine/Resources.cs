// Stand-in for UnityEngine.Resources (Unity 4 engine): loads src/Resources/<path>.<ext>, case-insensitively:
// .prefab → a template object tree (JSON asset format), .txt/.json/.bytes/.xml/.csv → TextAsset, other files →
// a blank placeholder of the asked type or of the file's kind (audio → AudioClip, image → Texture2D, .mat → Material).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public sealed class Resources
	{
		Resources() { }

		static Dictionary<string, List<string>> s_index;      // "ui/ui_menu" → files
		static Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();

		static string Root { get { return Application.dataPath + "/Resources"; } }

		internal static void ClearCache()
		{
			s_index = null;
			s_loaded = new Dictionary<string, Object>();
		}

		static Dictionary<string, List<string>> Index()
		{
			if (s_index != null) return s_index;
			s_index = new Dictionary<string, List<string>>();
			if (!Directory.Exists(Root)) return s_index;
			foreach (string file in Directory.GetFiles(Root, "*", SearchOption.AllDirectories))
			{
				string rel = Path.GetRelativePath(Root, file).Replace('\\', '/');
				int dot = rel.LastIndexOf('.');
				if (dot > rel.LastIndexOf('/')) rel = rel.Substring(0, dot);
				rel = rel.ToLowerInvariant();
				List<string> list;
				if (!s_index.TryGetValue(rel, out list)) s_index[rel] = list = new List<string>();
				list.Add(file);
			}
			return s_index;
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type systemTypeInstance)
		{
			List<string> files;
			if (path == null || !Index().TryGetValue(path.Trim('/').ToLowerInvariant(), out files)) return null;
			foreach (string file in files)
			{
				Object asset = Fit(LoadFile(file, systemTypeInstance), systemTypeInstance);
				if (asset != null) return asset;
			}
			return null;
		}

		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }

		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			string prefix = path.Trim('/').ToLowerInvariant();
			List<Object> found = new List<Object>();
			foreach (KeyValuePair<string, List<string>> kv in Index())
			{
				if (prefix.Length > 0 && kv.Key != prefix && !kv.Key.StartsWith(prefix + "/")) continue;
				foreach (string file in kv.Value)
				{
					Object asset = Fit(LoadFile(file, systemTypeInstance), systemTypeInstance);
					if (asset != null) found.Add(asset);
				}
			}
			return found.ToArray();
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			return Array.ConvertAll(LoadAll(path, typeof(T)), o => (T)o);
		}

		/// <summary>
		/// The returned operation is already done and nothing is freed, whereas Unity unloads
		/// unused assets over later frames.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { done = true }; }

		/// <summary>
		/// Empty body, so the asset stays in s_loaded and later loads return it, whereas Unity
		/// frees the asset's memory.
		/// </summary>
		public static void UnloadAsset(Object assetToUnload) { }

		static Object Fit(Object asset, Type type)
		{
			if (asset == null) return null;
			if (type.IsInstanceOfType(asset)) return asset;
			GameObject go = asset as GameObject;
			if (go != null && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
			return null;
		}

		/// <summary>The asset in one file, made once (a placeholder of another asked type is made once per type).</summary>
		static Object LoadFile(string file, Type asked)
		{
			string ext = Path.GetExtension(file).ToLowerInvariant();
			Type kind = Placeholder(ext);
			string key = file;
			if (ext != ".prefab" && !IsText(ext) && (kind == null || !asked.IsAssignableFrom(kind)))
			{
				// Unity's Load returns null for an asset that is not of the asked type, but here a
				// file of another kind becomes a blank object of the asked type, cached per type.
				// Only abstract types, Object, GameObject and Component types still give null.
				if (asked.IsAbstract || asked == typeof(Object) || asked == typeof(GameObject) || typeof(Component).IsAssignableFrom(asked)) return null;
				kind = asked;
				key = file + "|" + asked.FullName;
			}
			Object asset;
			if (s_loaded.TryGetValue(key, out asset)) return asset;
			string name = Path.GetFileNameWithoutExtension(file);
			if (ext == ".prefab")
			{
				try
				{
					asset = AssetTree.Build(AssetTree.Parse(File.ReadAllText(file)), file);
				}
				catch (JsonException e)
				{
					Debug.LogError(file + ": " + e.Message);
					return null;
				}
			}
			else if (IsText(ext)) asset = new TextAsset(name, File.ReadAllBytes(file));
			else
			{
				// The file's contents are not read, so an audio clip or texture made here holds no
				// samples or pixels, unlike Unity.
				asset = (Object)Activator.CreateInstance(kind, true);
				asset.name = name;
			}
			s_loaded[key] = asset;
			return asset;
		}

		static bool IsText(string ext)
		{
			return ext == ".txt" || ext == ".json" || ext == ".bytes" || ext == ".xml" || ext == ".csv";
		}

		static Type Placeholder(string ext)
		{
			switch (ext)
			{
				case ".mp3": case ".wav": case ".ogg": case ".aif": case ".aiff": return typeof(AudioClip);
				case ".png": case ".jpg": case ".jpeg": case ".tga": case ".psd": case ".bmp": return typeof(Texture2D);
				case ".mat": return typeof(Material);
				case ".anim": return typeof(AnimationClip);
				case ".shader": return typeof(Shader);
			}
			return null;
		}
	}
}
