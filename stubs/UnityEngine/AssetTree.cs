// Stand-in for Unity's prefab/scene loading (Unity 4 engine): builds an object tree from the JSON asset format
// (DESIGN.md "The asset format"). The tree is a template (not in the scene, no callbacks) until it enters the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	internal static class AssetTree
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static readonly JsonDocumentOptions Options = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };

		internal static JsonElement Parse(string text)
		{
			using (JsonDocument doc = JsonDocument.Parse(text, Options)) return doc.RootElement.Clone();
		}

		/// <summary>The scene tree of that name: from a loaded AssetBundle, else src/Scenes/&lt;name&gt;.scene.</summary>
		internal static GameObject LoadScene(string name)
		{
			foreach (AssetBundle bundle in AssetBundle.loaded)
			{
				JsonElement scene;
				if (bundle.TryGetScene(name, out scene)) return Build(scene, name);
			}
			string path = Application.dataPath + "/Scenes/" + name + ".scene";
			if (!File.Exists(path)) return null;
			try
			{
				return Build(Parse(File.ReadAllText(path)), path);
			}
			catch (JsonException e)
			{
				Debug.LogError(path + ": " + e.Message);
				return null;
			}
		}

		/// <summary>Builds a template tree; component fields are set once every object of the tree exists.</summary>
		internal static GameObject Build(JsonElement node, string source)
		{
			List<KeyValuePair<Component, JsonElement>> pending = new List<KeyValuePair<Component, JsonElement>>();
			List<GameObject> all = new List<GameObject>();
			GameObject root = BuildNode(node, null, pending, all, source);
			foreach (KeyValuePair<Component, JsonElement> p in pending) SetMembers(p.Key, p.Value, root, source);
			foreach (GameObject go in all) Host.RequireComponents(go);
			Host.ComputeActive(root);
			return root;
		}

		static GameObject BuildNode(JsonElement node, Transform parent, List<KeyValuePair<Component, JsonElement>> pending, List<GameObject> all, string source)
		{
			JsonElement v;
			string name = node.TryGetProperty("name", out v) && v.ValueKind == JsonValueKind.String ? v.GetString() : "GameObject";
			GameObject go = new GameObject(name, true);
			all.Add(go);
			if (node.TryGetProperty("tag", out v) && v.ValueKind == JsonValueKind.String) go.tag = v.GetString();
			if (node.TryGetProperty("layer", out v) && v.ValueKind == JsonValueKind.Number) go.layer = v.GetInt32();
			if (node.TryGetProperty("active", out v) && v.ValueKind == JsonValueKind.False) go.activeSelfValue = false;
			object value;
			if (node.TryGetProperty("position", out v) && Convert(v, typeof(Vector3), go, source, out value)) go.transform.localPosition = (Vector3)value;
			if (node.TryGetProperty("euler", out v) && Convert(v, typeof(Vector3), go, source, out value)) go.transform.localEulerAngles = (Vector3)value;
			if (node.TryGetProperty("scale", out v) && Convert(v, typeof(Vector3), go, source, out value)) go.transform.localScale = (Vector3)value;
			if (parent != null) go.transform.AttachRaw(parent);
			if (node.TryGetProperty("components", out v) && v.ValueKind == JsonValueKind.Array)
			{
				foreach (JsonElement c in v.EnumerateArray())
				{
					JsonElement typeName;
					string type = c.TryGetProperty("type", out typeName) ? typeName.GetString() : null;
					Type t = type == null ? null : TypeFinder.FindComponent(type);
					if (t == null)
					{
						// An unknown type is dropped with a warning, and the object gets no
						// component for it. Unity instead keeps an empty missing-script slot on
						// the object and warns that the referenced script is missing.
						Debug.LogWarning(source + ": unknown component type '" + type + "' on '" + name + "', skipped.");
						continue;
					}
					pending.Add(new KeyValuePair<Component, JsonElement>(go.AddComponentNoCallbacks(t), c));
				}
			}
			if (node.TryGetProperty("children", out v) && v.ValueKind == JsonValueKind.Array)
				foreach (JsonElement child in v.EnumerateArray()) BuildNode(child, go.transform, pending, all, source);
			return go;
		}

		/// <summary>Sets the object's fields/properties named by the JSON keys (all but "type").</summary>
		static void SetMembers(object target, JsonElement json, GameObject root, string source)
		{
			foreach (JsonProperty p in json.EnumerateObject())
			{
				if (p.Name == "type") continue;
				Type memberType;
				MemberInfo m = FindMember(target.GetType(), p.Name, out memberType);
				if (m == null)
				{
					Debug.LogWarning(source + ": " + target.GetType().Name + " has no field '" + p.Name + "'.");
					continue;
				}
				object value;
				if (!Convert(p.Value, memberType, root, source, out value))
				{
					Debug.LogWarning(source + ": " + target.GetType().Name + "." + p.Name + ": can't read " + p.Value.GetRawText());
					continue;
				}
				if (m is PropertyInfo) ((PropertyInfo)m).SetValue(target, value);
				else ((FieldInfo)m).SetValue(target, value);
			}
		}

		static MemberInfo FindMember(Type type, string name, out Type memberType)
		{
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				PropertyInfo prop = t.GetProperty(name, Flags);
				if (prop != null && prop.CanWrite && prop.GetIndexParameters().Length == 0) { memberType = prop.PropertyType; return prop; }
				FieldInfo field = t.GetField(name, Flags);
				if (field != null && !field.IsLiteral) { memberType = field.FieldType; return field; }
			}
			memberType = null;
			return null;
		}

		/// <summary>A path of an object in the same tree, relative to its root ("Mask/A"), or a name found below it.</summary>
		internal static GameObject FindInTree(GameObject root, string path)
		{
			if (path == root.name) return root;
			Transform t = root.transform.Find(path);
			if (t == null && path.StartsWith(root.name + "/")) t = root.transform.Find(path.Substring(root.name.Length + 1));
			if (t != null) return t.gameObject;
			return FindByName(root.transform, path);
		}

		static GameObject FindByName(Transform t, string name)
		{
			foreach (Transform child in t.children)
			{
				if (child.name == name) return child.gameObject;
				GameObject found = FindByName(child, name);
				if (found != null) return found;
			}
			return null;
		}

		/// <summary>Reads one JSON value as the given type; false when it can't.</summary>
		static bool Convert(JsonElement v, Type t, GameObject root, string source, out object result)
		{
			result = null;
			if (v.ValueKind == JsonValueKind.Null) return !t.IsValueType;
			Type under = Nullable.GetUnderlyingType(t);
			if (under != null) t = under;
			try
			{
				if (t == typeof(string))
				{
					result = v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
					return true;
				}
				if (t == typeof(bool))
				{
					if (v.ValueKind == JsonValueKind.Number) result = v.GetDouble() != 0;
					else result = v.GetBoolean();
					return true;
				}
				if (t.IsEnum)
				{
					result = v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString(), true) : Enum.ToObject(t, v.GetInt64());
					return true;
				}
				if (t.IsPrimitive || t == typeof(decimal))
				{
					double d = v.ValueKind == JsonValueKind.String ? double.Parse(v.GetString(), CultureInfo.InvariantCulture) : v.GetDouble();
					result = System.Convert.ChangeType(d, t, CultureInfo.InvariantCulture);
					return true;
				}
				if (t == typeof(object))
				{
					if (v.ValueKind == JsonValueKind.String) result = v.GetString();
					else if (v.ValueKind == JsonValueKind.Number) result = v.GetDouble();
					else if (v.ValueKind == JsonValueKind.True || v.ValueKind == JsonValueKind.False) result = v.GetBoolean();
					else return false;
					return true;
				}
				if (typeof(Object).IsAssignableFrom(t)) return ConvertObject(v, t, root, source, out result);
				if (t.IsArray && v.ValueKind == JsonValueKind.Array)
				{
					Type e = t.GetElementType();
					Array arr = Array.CreateInstance(e, v.GetArrayLength());
					int i = 0;
					foreach (JsonElement item in v.EnumerateArray())
					{
						object x;
						if (Convert(item, e, root, source, out x)) arr.SetValue(x, i);
						i++;
					}
					result = arr;
					return true;
				}
				if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && v.ValueKind == JsonValueKind.Array)
				{
					Type e = t.GetGenericArguments()[0];
					IList list = (IList)Activator.CreateInstance(t);
					foreach (JsonElement item in v.EnumerateArray())
					{
						object x;
						if (Convert(item, e, root, source, out x)) list.Add(x);
					}
					result = list;
					return true;
				}
				if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>) && v.ValueKind == JsonValueKind.Object)
				{
					Type[] args = t.GetGenericArguments();
					IDictionary dict = (IDictionary)Activator.CreateInstance(t);
					foreach (JsonProperty p in v.EnumerateObject())
					{
						object key, x;
						if (!Convert(Parse(JsonSerializer.Serialize(p.Name)), args[0], root, source, out key)) continue;
						if (Convert(p.Value, args[1], root, source, out x)) dict[key] = x;
					}
					result = dict;
					return true;
				}
				if (t.IsValueType && v.ValueKind == JsonValueKind.Array) return ConvertStruct(v, t, out result);
				if (v.ValueKind == JsonValueKind.Object && !t.IsAbstract && !t.IsInterface)
				{
					object obj = Activator.CreateInstance(t, true);
					SetMembers(obj, v, root, source);
					result = obj;
					return true;
				}
			}
			catch (Exception e) when (e is FormatException || e is InvalidOperationException || e is ArgumentException || e is OverflowException || e is InvalidCastException || e is MissingMethodException)
			{
				return false;
			}
			return false;
		}

		/// <summary>Vector2/3/4, Color, Quaternion, Rect... from [a, b, c...]: the constructor with that many numbers.</summary>
		static bool ConvertStruct(JsonElement v, Type t, out object result)
		{
			result = null;
			int n = v.GetArrayLength();
			foreach (ConstructorInfo ctor in t.GetConstructors())
			{
				ParameterInfo[] ps = ctor.GetParameters();
				if (ps.Length != n || !Array.TrueForAll(ps, p => p.ParameterType.IsPrimitive)) continue;
				object[] args = new object[n];
				int i = 0;
				foreach (JsonElement item in v.EnumerateArray())
				{
					args[i] = System.Convert.ChangeType(item.GetDouble(), ps[i].ParameterType, CultureInfo.InvariantCulture);
					i++;
				}
				result = ctor.Invoke(args);
				return true;
			}
			return false;
		}

		/// <summary>GameObject/Component: a path in the tree (or a Resources path); other assets: a Resources path,
		/// a TextAsset's text, or a JSON object of its fields.</summary>
		static bool ConvertObject(JsonElement v, Type t, GameObject root, string source, out object result)
		{
			result = null;
			if (v.ValueKind == JsonValueKind.Object)
			{
				if (typeof(Component).IsAssignableFrom(t) || t == typeof(GameObject)) return false;
				object obj = Activator.CreateInstance(t, true);
				SetMembers(obj, v, root, source);
				result = obj;
				return true;
			}
			if (v.ValueKind != JsonValueKind.String) return false;
			string path = v.GetString();
			if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
			{
				GameObject go = FindInTree(root, path);
				if (go == null) go = Resources.Load(path, typeof(GameObject)) as GameObject;
				if (go == null) return false;
				result = t == typeof(GameObject) ? (object)go : go.GetComponent(t);
				return result != null;
			}
			Object asset = Resources.Load(path, t);
			if (asset == null && t.IsAssignableFrom(typeof(TextAsset))) asset = new TextAsset("", System.Text.Encoding.UTF8.GetBytes(path));
			result = asset;
			return asset != null;
		}
	}
}
