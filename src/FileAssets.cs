/*
 * Holds named text files as two parallel lists on a loaded asset; PreloadAsset stores that asset
 * in a static field, and LoadFile reads from it, returning an empty string until the asset is
 * stored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FileAssets : MonoBehaviour
{
	private static FileAssets _loaded;
	public List<string> Keys = new List<string>();
	public List<string> Values = new List<string>();

	public void Clear()
	{
		Keys.Clear();
		Values.Clear();
	}

	public void Add(string key, string value)
	{
		Keys.Add(key);
		Values.Add(value);
	}

	public string GetFile(string name)
	{
		// A name not in Keys makes IndexOf return -1, and Values[-1] throws.
		return Values[Keys.IndexOf(name)];
	}

	public static string LoadFile(string name)
	{
		if (_loaded == null)
			return string.Empty;

		return _loaded.GetFile(name);
	}
	
	public static IEnumerator PreloadAsset()
	{
		yield return AssetLoader.Instance.StartCoroutine(AssetLoader.Instance.LoadCachedAsset(
            "/Config/FileAssets",
			delegate(Object o) {
				_loaded = o as FileAssets;
			}));
	}
}
