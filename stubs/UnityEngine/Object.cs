// Stand-in for UnityEngine.Object (Unity 4 engine): Unity's null, name, Instantiate, Destroy, Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string m_name = "";
		internal bool destroyed;

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName() { return m_name; }
		internal virtual void SetName(string value) { m_name = value ?? ""; }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public override bool Equals(object o)
		{
			if (o == null) return IsNull(this);
			Object other = o as Object;
			return (object)other != null && this == other;
		}

		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		// ---- Instantiate ----

		public static Object Instantiate(Object original)
		{
			if ((object)original == null) throw new ArgumentException("The thing you want to instantiate is null.");
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if (go == null && comp == null)
			{
				// Any object that is not a GameObject or Component gets a shallow MemberwiseClone,
				// so its reference fields, such as arrays and lists, stay shared with the
				// original. Unity's Instantiate instead rebuilds such an object from its
				// serialized data, so the clone gets its own copies.
				Object copy = (Object)original.MemberwiseClone();
				copy.destroyed = false;
				copy.m_name = original.m_name + "(Clone)";
				return copy;
			}
			GameObject source = go ?? comp.gameObject;
			Dictionary<object, object> map;
			GameObject clone = ObjectCloner.CloneTree(source, out map);
			clone.name = source.name + "(Clone)";
			Host.EnterScene(clone);
			return go != null ? (Object)clone : (Object)map[comp];
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			if ((object)original == null) throw new ArgumentException("The thing you want to instantiate is null.");
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if (go == null && comp == null) return Instantiate(original);
			GameObject source = go ?? comp.gameObject;
			Dictionary<object, object> map;
			GameObject clone = ObjectCloner.CloneTree(source, out map);
			clone.name = source.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Host.EnterScene(clone);
			return go != null ? (Object)clone : (Object)map[comp];
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}

		// ---- Destroy ----

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			Host.ScheduleDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (IsNull(obj)) return;
			Host.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null && target is Component) go = ((Component)target).gameObject;
			if (go != null) go.dontDestroyOnLoad = true;
		}

		// ---- Find ----

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		static readonly Dictionary<Type, KeyValuePair<int, Object[]>> s_found = new Dictionary<Type, KeyValuePair<int, Object[]>>();

		/// <summary>Objects of that type on active scene objects (cached until the scene changes).</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			KeyValuePair<int, Object[]> cached;
			if (s_found.TryGetValue(type, out cached) && cached.Key == Host.sceneVersion) return (Object[])cached.Value.Clone();
			List<Object> found = new List<Object>();
			foreach (GameObject go in Host.objects)
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components)
					if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
			}
			Object[] result = found.ToArray();
			s_found[type] = new KeyValuePair<int, Object[]>(Host.sceneVersion, result);
			return (Object[])result.Clone();
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			Object[] all = FindObjectsOfType(typeof(T));
			T[] result = new T[all.Length];
			for (int i = 0; i < all.Length; i++) result[i] = (T)all[i];
			return result;
		}
	}
}
