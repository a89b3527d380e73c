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
		foreach (KeyValuePair<string, List<GameObject>> section in Sections())
		{
			sb.Append(section.Key).Append('\n');
			foreach (GameObject go in section.Value)
			{
				foreach (string line in Items(go)) sb.Append("  ").Append(line).Append('\n');
			}
		}
		return sb.ToString();
	}

	/// <summary>
	/// The clickable objects of that name, in the order the dump lists them.
	/// </summary>
	internal static List<GameObject> Clickables(string objectName)
	{
		List<GameObject> found = new List<GameObject>();
		foreach (KeyValuePair<string, List<GameObject>> section in Sections())
		{
			foreach (GameObject go in section.Value)
			{
				if (go.name == objectName && UICamera.Clickable(go)) found.Add(go);
			}
		}
		return found;
	}

	/// <summary>
	/// The dump's sections in order, each a header and the objects that give it a line.
	/// </summary>
	static List<KeyValuePair<string, List<GameObject>>> Sections()
	{
		List<KeyValuePair<string, List<GameObject>>> sections = new List<KeyValuePair<string, List<GameObject>>>();
		foreach (Transform root in Roots())
		{
			if (root.GetComponent<UIRoot>() == null && root.GetComponent<UIPanel>() == null
				&& root.GetComponentInChildren<UICamera>() == null) continue;

			List<GameObject> loose = new List<GameObject>();
			List<KeyValuePair<string, List<GameObject>>> screens = new List<KeyValuePair<string, List<GameObject>>>();
			for (int i = 0; i < root.childCount; i++) Walk(root.GetChild(i), loose, screens);

			if (loose.Count > 0) sections.Add(new KeyValuePair<string, List<GameObject>>(root.name, loose));
			sections.AddRange(screens);
		}
		return sections;
	}

	static void Walk(Transform t, List<GameObject> objects, List<KeyValuePair<string, List<GameObject>>> screens)
	{
		if (!t.gameObject.activeSelf) return;
		if (IsScreen(t.gameObject))
		{
			List<GameObject> own = new List<GameObject>();
			List<KeyValuePair<string, List<GameObject>>> inner = new List<KeyValuePair<string, List<GameObject>>>();
			if (Items(t.gameObject).Count > 0) own.Add(t.gameObject);
			for (int i = 0; i < t.childCount; i++) Walk(t.GetChild(i), own, inner);
			screens.Add(new KeyValuePair<string, List<GameObject>>(t.name, own));
			screens.AddRange(inner);
			return;
		}
		if (Items(t.gameObject).Count > 0) objects.Add(t.gameObject);
		for (int i = 0; i < t.childCount; i++) Walk(t.GetChild(i), objects, screens);
	}

	static List<string> Items(GameObject go)
	{
		List<string> lines = new List<string>();
		UILabel label = go.GetComponent<UILabel>();
		if (label != null && label.enabled)
		{
			string text = (label.text ?? "").Replace("\r", "").Replace("\n", "\\n");
			lines.Add("label " + go.name + ": " + text);
		}
		UISprite sprite = go.GetComponent<UISprite>();
		if (sprite != null && sprite.enabled) lines.Add("sprite " + go.name + ": " + sprite.spriteName);
		if (UICamera.Clickable(go)) lines.Add("click " + go.name);
		return lines;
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
