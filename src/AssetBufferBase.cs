using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 资源缓冲基类: loads each asset by name once and keeps it. A request made while that asset is
/// still loading is answered when the load finishes. Subclasses say where assets come from in
/// LoadAsset.
/// </summary>
public class AssetBufferBase
{
    private Dictionary<string, UnityEngine.Object> _assets = new Dictionary<string, UnityEngine.Object>();
    private Dictionary<string, List<Action<UnityEngine.Object>>> _waiting = new Dictionary<string, List<Action<UnityEngine.Object>>>();

    /// <summary>
    /// Hands the asset to callback: at once when it is kept, else after it has loaded. A missing
    /// asset is handed on as null and asked for again next time.
    /// </summary>
    public void GetAsset(string name, Action<UnityEngine.Object> callback = null, bool isUrgent = false)
    {
        UnityEngine.Object asset;
        if (_assets.TryGetValue(name, out asset) && asset != null)
        {
            if (callback != null)
            {
                callback(asset);
            }
            return;
        }

        List<Action<UnityEngine.Object>> callbacks;
        if (_waiting.TryGetValue(name, out callbacks))
        {
            if (callback != null)
            {
                callbacks.Add(callback);
            }
            return;
        }

        callbacks = new List<Action<UnityEngine.Object>>();
        if (callback != null)
        {
            callbacks.Add(callback);
        }
        _waiting[name] = callbacks;
        LoadAsset(name, (o) =>
        {
            _assets[name] = o;
            _waiting.Remove(name);
            foreach (Action<UnityEngine.Object> cb in callbacks)
            {
                cb(o);
            }
        }, isUrgent);
    }

    /// <summary> Loads from the Resources root; subclasses load from their own folder. </summary>
    protected virtual void LoadAsset(string name, Action<UnityEngine.Object> callback = null, bool isUrgent = false, bool insertTop = false)
    {
        AssetLoader.Instance.LoadAssetAsy(name, AssetLoader.DefaultPath, callback);
    }

    /// <summary>
    /// Called for every asset AssetLoader loads (null for those that are not GameObjects). Device
    /// fitting would swap shaders and textures for the device; nothing is rendered here, so there
    /// is nothing to fit.
    /// </summary>
    public static void OnFitDevice(GameObject go)
    {
    }
}
