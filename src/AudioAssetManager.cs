/*
 * Loads audio assets from the audio prefab folder through AssetLoader's deferred queue, as a
 * singleton created in the static constructor. PreLoadAsset asks the base class's GetAsset for
 * every clip named in the SoundList table and reports loading progress at 0.5 and then 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using GameCommon;

/// <summary>
/// 声音资源管理器
/// </summary>
public class AudioAssetManager : AssetBufferBase
{
    public static AudioAssetManager Instance { get; private set; }

    static AudioAssetManager()
    {
        Instance = new AudioAssetManager();
    }

    protected override void LoadAsset(string name, Action<UnityEngine.Object> callback = null, bool isUrgent=false, bool insertTop=false)
    {
        // Every request goes through AssetLoader's queue, so the callback runs on a later drain
        // pass, not during this call.
        AssetLoader.Instance.LoadAssetAsy(name, AssetLoader.AudioPath, (o) => {
            if (callback != null)
            {
                callback(o);
            }
        });
    }

    public IEnumerator PreLoadAsset()
    {
        List<SoundData> sounds = DataFileManager.Instance.GetData<SoundData>("SoundList");
        yield return null;
        UI_LoadingStart.OnProgress("加载中..", 0.5f);

        int len = sounds.Count;
        for (int i = 0; i < len; i++)
        {
            // These requests are only queued here, so the progress value of 1 below can be
            // reported before the clips have loaded.
            GetAsset(sounds[i].ResName);
        }
        yield return null;
        UI_LoadingStart.OnProgress("加载中..", 1);
    }
}
