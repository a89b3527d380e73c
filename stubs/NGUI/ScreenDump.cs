// Stand-in for the screen NGUI would draw: a text dump of the shown screens, their labels, sprites and clickable objects.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class ScreenDump
{
	/// <summary>
	/// For each active root holding a UIRoot or UIPanel (or a UICamera below it): each shown
	/// screen (an object with a UIBase script) as a header line, then, indented, one line for each
	/// active object below it in hierarchy order: "label NAME: TEXT", "sprite NAME: SPRITE",
	/// "click NAME". Objects under the root but outside every screen come first, under the
	/// root's name.
	/// </summary>
	public static string Text()
	{
		StringBuilder sb = new StringBuilder();
		foreach (Transform root in Roots())
		{
			if (root.GetComponent<UIRoot>() == null && root.GetComponent<UIPanel>() == null
				&& root.GetComponentInChildren<UICamera>() == null) continue;

			List<string> loose = new List<string>();
			StringBuilder screens = new StringBuilder();
			for (int i = 0; i < root.childCount; i++) Walk(root.GetChild(i), loose, screens);

			if (loose.Count > 0) Section(sb, root.name, loose);
			sb.Append(screens);
		}
		return sb.ToString();
	}

	static void Walk(Transform t, List<string> lines, StringBuilder screens)
	{
		if (!t.gameObject.activeSelf) return;
		if (IsScreen(t.gameObject))
		{
			List<string> own = new List<string>();
			StringBuilder inner = new StringBuilder();
			Items(t.gameObject, own);
			for (int i = 0; i < t.childCount; i++) Walk(t.GetChild(i), own, inner);
			Section(screens, t.name, own);
			screens.Append(inner);
			return;
		}
		Items(t.gameObject, lines);
		for (int i = 0; i < t.childCount; i++) Walk(t.GetChild(i), lines, screens);
	}

	static void Section(StringBuilder sb, string header, List<string> lines)
	{
		sb.Append(header).Append('\n');
		foreach (string line in lines) sb.Append("  ").Append(line).Append('\n');
	}

	static void Items(GameObject go, List<string> lines)
	{
		UILabel label = go.GetComponent<UILabel>();
		if (label != null && label.enabled)
		{
			string text = (label.text ?? "").Replace("\r", "").Replace("\n", "\\n");
			lines.Add("label " + go.name + ": " + text);
		}
		UISprite sprite = go.GetComponent<UISprite>();
		if (sprite != null && sprite.enabled) lines.Add("sprite " + go.name + ": " + sprite.spriteName);
		if (UICamera.Clickable(go)) lines.Add("click " + go.name);
	}

	/// <summary>
	/// A screen is an object holding a script derived from the game's UIBase.
	/// </summary>
	static bool IsScreen(GameObject go)
	{
		foreach (Component comp in go.GetComponents<Component>())
		{
			if (comp == null) continue;
			for (System.Type type = comp.GetType(); type != null; type = type.BaseType)
			{
				if (type.Name == "UIBase") return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The active root objects, in the order the scene holds them.
	/// </summary>
	static List<Transform> Roots()
	{
		List<Transform> roots = new List<Transform>();
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
		{
			if (t.parent == null && t.gameObject.activeSelf) roots.Add(t);
		}
		return roots;
	}

	/// <summary>
	/// Every active object, roots first, each followed by what lies below it (hierarchy order).
	/// </summary>
	internal static List<GameObject> ActiveObjects()
	{
		List<GameObject> list = new List<GameObject>();
		foreach (Transform root in Roots()) AddActive(root, list);
		return list;
	}

	static void AddActive(Transform t, List<GameObject> list)
	{
		if (!t.gameObject.activeSelf) return;
		list.Add(t.gameObject);
		for (int i = 0; i < t.childCount; i++) AddActive(t.GetChild(i), list);
	}
}
