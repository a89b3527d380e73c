// Stand-in for Unity's script messaging (Unity 4 engine): finds methods by name (any access), cached per type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

		/// <summary>Methods of that name with at most one parameter, most derived first (base-class privates too).</summary>
		static MethodInfo[] Methods(Type type, string name)
		{
			MethodInfo[] found;
			if (cache.TryGetValue((type, name), out found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(Flags))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) list.Add(m);
			}
			found = list.ToArray();
			cache[(type, name)] = found;
			return found;
		}

		/// <summary>The method to call with this value: a one-parameter method that takes it, else a parameterless one.</summary>
		internal static MethodInfo FindMethod(Type type, string name, object value, bool allowParam)
		{
			MethodInfo none = null, one = null;
			foreach (MethodInfo m in Methods(type, name))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0) { if (none == null) none = m; continue; }
				if (!allowParam || one != null) continue;
				if (value == null || ps[0].ParameterType.IsInstanceOfType(value)) one = m;
			}
			return value == null ? (none ?? one) : (one ?? none);
		}

		/// <summary>Calls a lifecycle callback; an exception is logged; an IEnumerator result runs as a coroutine.</summary>
		internal static void Call(Component target, Callback cb)
		{
			object result;
			try
			{
				result = cb.invoke(target);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				return;
			}
			// Any lifecycle callback that returns an IEnumerator is run as a coroutine in this
			// stub, including Update, FixedUpdate and LateUpdate, while Unity allows a coroutine
			// from Start but reports a script error when Update is one.
			IEnumerator routine = result as IEnumerator;
			if (routine != null && target is MonoBehaviour && !target.destroyed && target.gameObject.activeInHierarchy)
				Coroutines.Start((MonoBehaviour)target, routine, cb.method.Name);
		}

		internal static void Call(Component target, MethodInfo m)
		{
			object result;
			try
			{
				result = m.Invoke(target, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
				return;
			}
			IEnumerator routine = result as IEnumerator;
			if (routine != null && target is MonoBehaviour && !target.destroyed && target.gameObject.activeInHierarchy)
				Coroutines.Start((MonoBehaviour)target, routine, m.Name);
		}

		internal static void CallByName(Component target, string methodName)
		{
			MethodInfo m = FindMethod(target.GetType(), methodName, null, false);
			if (m == null)
			{
				Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + methodName + " couldn't be called.");
				return;
			}
			Call(target, m);
		}

		/// <summary>SendMessage to every component of one object; returns whether any had the method.</summary>
		internal static bool Send(GameObject go, string methodName, object value)
		{
			if (go == null || go.destroyed || !go.activeInHierarchy) return false;
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				if (c.destroyed) continue;
				MethodInfo m = FindMethod(c.GetType(), methodName, value, true);
				if (m == null) continue;
				received = true;
				object result;
				try
				{
					result = m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { ConvertArg(value, m.GetParameters()[0].ParameterType) });
				}
				catch (TargetInvocationException e)
				{
					Debug.LogException(e.InnerException ?? e);
					continue;
				}
				catch (ArgumentException e)
				{
					Debug.LogException(e);
					continue;
				}
				IEnumerator routine = result as IEnumerator;
				if (routine != null && c is MonoBehaviour) Coroutines.Start((MonoBehaviour)c, routine, methodName);
			}
			return received;
		}

		static object ConvertArg(object value, Type pt)
		{
			if (value == null && pt.IsValueType) return Activator.CreateInstance(pt);
			return value;
		}
	}

	/// <summary>A compiled call of one parameterless method; returns its result (null for void).</summary>
	internal sealed class Callback
	{
		internal readonly MethodInfo method;
		internal readonly Func<Component, object> invoke;

		internal Callback(Type type, MethodInfo m)
		{
			method = m;
			ParameterExpression c = Expression.Parameter(typeof(Component), "c");
			Expression call = Expression.Call(Expression.Convert(c, m.DeclaringType), m);
			Expression body = m.ReturnType == typeof(void)
				? (Expression)Expression.Block(call, Expression.Constant(null))
				: Expression.Convert(call, typeof(object));
			invoke = Expression.Lambda<Func<Component, object>>(body, c).Compile();
		}
	}

	/// <summary>The lifecycle callbacks a component type declares, looked up once per type.</summary>
	internal sealed class Callbacks
	{
		internal Callback Awake, OnEnable, Start, Update, FixedUpdate, LateUpdate, OnDisable, OnDestroy, OnApplicationQuit;
		internal Callback[] perFrame;   // FixedUpdate, Update, LateUpdate
		internal bool any;

		static readonly Dictionary<Type, Callbacks> cache = new Dictionary<Type, Callbacks>();

		internal static Callbacks Of(Type type)
		{
			Callbacks cb;
			if (cache.TryGetValue(type, out cb)) return cb;
			cb = new Callbacks
			{
				Awake = Find(type, "Awake"),
				OnEnable = Find(type, "OnEnable"),
				Start = Find(type, "Start"),
				Update = Find(type, "Update"),
				FixedUpdate = Find(type, "FixedUpdate"),
				LateUpdate = Find(type, "LateUpdate"),
				OnDisable = Find(type, "OnDisable"),
				OnDestroy = Find(type, "OnDestroy"),
				OnApplicationQuit = Find(type, "OnApplicationQuit"),
			};
			cb.perFrame = new[] { cb.FixedUpdate, cb.Update, cb.LateUpdate };
			cb.any = cb.Awake != null || cb.OnEnable != null || cb.Start != null || cb.Update != null || cb.FixedUpdate != null
				|| cb.LateUpdate != null || cb.OnDisable != null || cb.OnDestroy != null || cb.OnApplicationQuit != null;
			cache[type] = cb;
			return cb;
		}

		static Callback Find(Type type, string name)
		{
			MethodInfo m = Messages.FindMethod(type, name, null, false);
			return m == null ? null : new Callback(type, m);
		}
	}
}
