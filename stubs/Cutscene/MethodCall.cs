// Stand-in for the cutscene library's data-driven calls (Aperture.DataDriven): finds a component's method by name and calls it with arguments read from text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

namespace Aperture.DataDriven
{
	public static class MethodCall
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public;

		/// <summary>
		/// Calls the public method of that name whose parameter count fits the arguments (missing
		/// trailing ones take their defaults), skipping methods marked CutsceneEventExclude.
		/// Object paths are looked up under root first, then in the whole scene.
		/// </summary>
		public static void Invoke(Component target, string method, List<string> arguments, Transform root)
		{
			int count = arguments != null ? arguments.Count : 0;
			MethodInfo best = null;
			foreach (MethodInfo m in target.GetType().GetMethods(Flags))
			{
				if (m.Name != method || m.IsDefined(typeof(CutsceneEventExcludeAttribute), true))
					continue;
				ParameterInfo[] ps = m.GetParameters();
				int required = 0;
				foreach (ParameterInfo p in ps)
					if (!p.IsOptional) required++;
				if (count < required || count > ps.Length)
					continue;
				if (best == null || ps.Length == count)
					best = m;
			}
			if (best == null)
			{
				Debug.LogWarning("Cutscene: no method " + method + " with " + count + " arguments on " + target.GetType().Name);
				return;
			}
			ParameterInfo[] pars = best.GetParameters();
			object[] values = new object[pars.Length];
			for (int i = 0; i < pars.Length; i++)
				values[i] = i < count ? Parse(arguments[i], pars[i].ParameterType, root) : pars[i].DefaultValue;
			best.Invoke(target, values);
		}

		/// <summary>
		/// Calls the one-float method named either by its C# name or by its CutsceneAction name.
		/// </summary>
		public static void InvokeAction(Component target, string method, float value)
		{
			foreach (MethodInfo m in target.GetType().GetMethods(Flags))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length != 1 || ps[0].ParameterType != typeof(float))
					continue;
				CutsceneActionAttribute a = (CutsceneActionAttribute)Attribute.GetCustomAttribute(m, typeof(CutsceneActionAttribute));
				if (m.Name == method || (a != null && a.name == method))
				{
					m.Invoke(target, new object[] { value });
					return;
				}
			}
			Debug.LogWarning("Cutscene: no action " + method + " on " + target.GetType().Name);
		}

		static object Parse(string text, Type type, Transform root)
		{
			CultureInfo inv = CultureInfo.InvariantCulture;
			if (type == typeof(string))
				return text;
			if (type.IsEnum)
				return Enum.Parse(type, text, true);
			if (type == typeof(Vector3))
			{
				string[] p = text.Split(',');
				return new Vector3(float.Parse(p[0], inv), float.Parse(p[1], inv), p.Length > 2 ? float.Parse(p[2], inv) : 0f);
			}
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				if (string.IsNullOrEmpty(text))
					return null;
				Transform t = root != null ? root.Find(text) : null;
				GameObject go = t != null ? t.gameObject : GameObject.Find(text);
				if (go == null || type == typeof(GameObject))
					return go;
				return go.GetComponent(type);
			}
			if (typeof(UnityEngine.Object).IsAssignableFrom(type))
				return string.IsNullOrEmpty(text) ? null : Resources.Load(text, type);
			return Convert.ChangeType(text, type, inv);
		}
	}
}
