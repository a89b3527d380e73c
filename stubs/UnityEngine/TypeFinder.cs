// Stand-in for Unity's script-class lookup (Unity 4 engine): finds a class by name in the assemblies loaded
// beside this one (same load context), the game's included.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Loader;

namespace UnityEngine
{
	internal static class TypeFinder
	{
		static readonly Dictionary<string, Type> cache = new Dictionary<string, Type>();
		static List<Assembly> assemblies;

		/// <summary>The assemblies of this load context and those they reference (not the framework's).</summary>
		static List<Assembly> Assemblies()
		{
			if (assemblies != null) return assemblies;
			AssemblyLoadContext alc = AssemblyLoadContext.GetLoadContext(typeof(Object).Assembly) ?? AssemblyLoadContext.Default;
			List<Assembly> found = new List<Assembly>(alc.Assemblies);
			Assembly entry = Assembly.GetEntryAssembly();
			if (entry != null && AssemblyLoadContext.GetLoadContext(entry) == alc && !found.Contains(entry)) found.Add(entry);
			for (int i = 0; i < found.Count; i++)
			{
				foreach (AssemblyName name in found[i].GetReferencedAssemblies())
				{
					if (IsFramework(name.Name) || found.Exists(a => a.GetName().Name == name.Name)) continue;
					try { found.Add(alc.LoadFromAssemblyName(name)); }
					catch (Exception) { }
				}
			}
			if (!found.Exists(a => a.GetName().Name == "Game"))
			{
				try { found.Add(alc.LoadFromAssemblyName(new AssemblyName("Game"))); }
				catch (Exception) { }
			}
			assemblies = found.FindAll(a => !IsFramework(a.GetName().Name));
			return assemblies;
		}

		static bool IsFramework(string name)
		{
			return name.StartsWith("System") || name.StartsWith("Microsoft") || name == "netstandard" || name == "mscorlib"
				|| name.StartsWith("xunit") || name.StartsWith("testhost");
		}

		/// <summary>A Component class by simple or full name; a game class wins over a same-named stand-in.</summary>
		internal static Type FindComponent(string name)
		{
			Type t;
			if (cache.TryGetValue(name, out t)) return t;
			Type best = null;
			foreach (Assembly a in Assemblies())
			{
				Type[] types;
				try { types = a.GetTypes(); }
				catch (ReflectionTypeLoadException e) { types = Array.FindAll(e.Types, x => x != null); }
				foreach (Type x in types)
				{
					if (!typeof(Component).IsAssignableFrom(x) || x.IsAbstract || x.IsGenericTypeDefinition) continue;
					if (x.FullName != name && x.Name != name) continue;
					if (best == null || (best.Assembly == typeof(Object).Assembly && x.Assembly != typeof(Object).Assembly)) best = x;
				}
			}
			cache[name] = best;
			return best;
		}
	}
}
