/*
 * Gathers InteractItem data owners from every cached "LMAssets_*.assetbundle" file: PreloadAsset
 * loads the files one after another, the first loaded asset becomes the static store, and later
 * ones append their _DataCache to it. LoadFile then finds an entry by resName.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class LMAssets : MonoBehaviour
{
    private static LMAssets lm;
	public List<TextAsset> sourceList = new List<TextAsset>();
	[HideInInspector]
	public List<DataOwner_InteractItem> _DataCache = new List<DataOwner_InteractItem>();

	public DataOwner_InteractItem GetFile(string name)
	{
		// When several files hold the same resName, the first match in the combined list wins.
		return _DataCache.Find((DataOwner_InteractItem ii) => ii.resName == name);
	}

    public static IEnumerator PreloadAsset()
    {
        var files = Directory.GetFiles(AssetLoader.Instance.GetCachedAssetFolder("/Config"), "LMAssets_*.assetbundle");
        for (int i = 0; i < files.Length; ++i)
        {
			var name = Path.GetFileNameWithoutExtension(files[i]);
            yield return AssetLoader.Instance.StartCoroutine(AssetLoader.Instance.LoadCachedAsset(
                "/Config/" + name,
                delegate(Object o)
                {
                    AddLM(o as LMAssets);
                }));
        }
    }
    
	private static void AddLM(LMAssets lmAsset)
	{
        if(lm == null)
        {
            lm = lmAsset;
        }
        else
        {
            lm._DataCache.AddRange(lmAsset._DataCache);
        }
    }
    
	/// <summary>
	/// Returns null before any file has loaded or when no entry's resName matches.
	/// </summary>
	public static DataOwner_InteractItem LoadFile(string name)
	{
		if (lm == null)
			return null;

		return lm.GetFile(name);
	}
}
