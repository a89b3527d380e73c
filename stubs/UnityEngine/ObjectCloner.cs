// Stand-in for Unity's Instantiate copy (Unity 4 engine): copies an object tree; references into the tree
// point at the copies. Game scripts copy what Unity serializes (public or [SerializeField] fields of
// serializable types); the stand-ins' own components copy all their fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class ObjectCloner
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		const int MaxDepth = 10;

		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		/// <summary>Copies the tree under source (not in the scene yet); map holds original → copy.</summary>
		internal static GameObject CloneTree(GameObject source, out Dictionary<object, object> map)
		{
			map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> pairs = new List<Component>();
			GameObject root = CopyNode(source, null, map, pairs);
			for (int i = 0; i < pairs.Count; i += 2) CopyFields(pairs[i], pairs[i + 1], map, 0);
			Host.ComputeActive(root);
			return root;
		}

		static GameObject CopyNode(GameObject src, Transform parent, Dictionary<object, object> map, List<Component> pairs)
		{
			GameObject go = new GameObject(src.name, true);
			go.tag = src.tag;
			go.layer = src.layer;
			go.activeSelfValue = src.activeSelfValue;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.CopyLocalFrom(src.transform);
			if (parent != null) go.transform.AttachRaw(parent);
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component copy = go.AddComponentNoCallbacks(c.GetType());
				map[c] = copy;
				pairs.Add(c);
				pairs.Add(copy);
				if (c is Behaviour) ((Behaviour)copy).SetEnabledRaw(((Behaviour)c).enabled);
			}
			foreach (Transform child in src.transform.children)
				if (!child.gameObject.destroyed) CopyNode(child.gameObject, go.transform, map, pairs);
			return go;
		}

		static bool IsStub(Type t) { return t.Assembly == typeof(Object).Assembly; }

		static bool Marked(Type t) { return t.IsDefined(typeof(SerializableAttribute), false); }

		/// <summary>The fields to copy: declared below Component/Behaviour/MonoBehaviour.</summary>
		static FieldInfo[] Fields(Type type)
		{
			FieldInfo[] found;
			if (fieldCache.TryGetValue(type, out found)) return found;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(Flags))
				{
					if (f.IsLiteral) continue;
					if (IsStub(t) || IsSerialized(f)) list.Add(f);
				}
			}
			found = list.ToArray();
			fieldCache[type] = found;
			return found;
		}

		static bool IsSerialized(FieldInfo f)
		{
			if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
			if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) return false;
			return SerializableType(f.FieldType, 0);
		}

		static bool SerializableType(Type t, int depth)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType) return true;
			if (typeof(Object).IsAssignableFrom(t)) return true;
			if (depth == 0 && t.IsArray) return SerializableType(t.GetElementType(), 1);
			if (depth == 0 && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SerializableType(t.GetGenericArguments()[0], 1);
			return t.IsClass && !t.IsAbstract && (Marked(t) || IsStub(t)) && !typeof(Delegate).IsAssignableFrom(t)
				&& (t.Namespace == null || !t.Namespace.StartsWith("System"));
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map, int depth)
		{
			foreach (FieldInfo f in Fields(from.GetType()))
			{
				object value;
				if (TryCopy(f.GetValue(from), IsStub(f.DeclaringType), map, depth, out value)) f.SetValue(to, value);
			}
		}

		/// <summary>A copy of one field value; false leaves the new object's own value.</summary>
		static bool TryCopy(object v, bool full, Dictionary<object, object> map, int depth, out object result)
		{
			result = v;
			// A null field value stays null in the copy. Unity 4 does not keep null for a
			// serialized field of a custom class and gives the clone a new instance there instead.
			if (v == null) return true;
			object mapped;
			if (map.TryGetValue(v, out mapped)) { result = mapped; return true; }
			if (v is Object) return true;
			Type vt = v.GetType();
			if (vt.IsValueType || v is string || v is Type) return true;
			Delegate d = v as Delegate;
			if (d != null)
			{
				if (!full) return false;
				result = Rebind(d, map);
				return true;
			}
			if (depth >= MaxDepth) return full;
			if (vt.IsArray)
			{
				Array src = (Array)v;
				Array arr = Array.CreateInstance(vt.GetElementType(), src.Length);
				map[v] = arr;
				for (int i = 0; i < src.Length; i++)
				{
					object e;
					if (TryCopy(src.GetValue(i), full, map, depth + 1, out e)) arr.SetValue(e, i);
				}
				result = arr;
				return true;
			}
			if (vt.IsGenericType && vt.Namespace == "System.Collections.Generic")
			{
				Type def = vt.GetGenericTypeDefinition();
				if (def == typeof(List<>) || (full && (def == typeof(HashSet<>) || def == typeof(Dictionary<,>))))
				{
					object coll = Activator.CreateInstance(vt);
					map[v] = coll;
					if (v is IDictionary)
					{
						foreach (DictionaryEntry e in (IDictionary)v)
						{
							object k, val;
							TryCopy(e.Key, full, map, depth + 1, out k);
							TryCopy(e.Value, full, map, depth + 1, out val);
							((IDictionary)coll)[k] = val;
						}
					}
					else
					{
						MethodInfo add = vt.GetMethod("Add");
						foreach (object e in (IEnumerable)v)
						{
							object c;
							if (TryCopy(e, full, map, depth + 1, out c)) add.Invoke(coll, new object[] { c });
						}
					}
					result = coll;
					return true;
				}
				return full;
			}
			bool own = IsStub(vt) || (Marked(vt) && (vt.Namespace == null || !vt.Namespace.StartsWith("System")));
			if (!own) return full;
			object copy = vt.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(vt, true)
				: RuntimeHelpers.GetUninitializedObject(vt);
			// Each copied value is recorded in map, so two fields that shared one instance of a
			// custom class still share one copy. Unity 4 serializes such instances inline, so
			// after its Instantiate each field holds a separate copy.
			map[v] = copy;
			CopyFields(v, copy, map, depth + 1);
			result = copy;
			return true;
		}

		static Delegate Rebind(Delegate d, Dictionary<object, object> map)
		{
			Delegate result = null;
			foreach (Delegate part in d.GetInvocationList())
			{
				object target;
				Delegate one = part;
				if (part.Target != null && map.TryGetValue(part.Target, out target))
					one = Delegate.CreateDelegate(part.GetType(), target, part.Method);
				result = Delegate.Combine(result, one);
			}
			return result;
		}
	}
}
