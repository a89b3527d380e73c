/*
 * Pools instances of interactive item prefabs listed in the InteractConfig table. PreLoadAsset
 * queues a load for each listed resource, and each loaded prefab gets a queue in itemCache holding
 * one inactive instance under a shared root, with that instance's scale saved. CreateItem hands
 * out an instance from the queue, first cloning the last one, so the queue is never emptied.
 * RecycleItem pushes a model back, deactivated and rescaled. Names not in itemCache give an empty
 * placeholder object instead.
 */
using GameCommon;
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 特殊交互道具资源管理
/// </summary>
public class InteractAssetManager : AssetBufferBase
{
    /// <summary>
    /// Created on the first push and shared by every pooled instance.
    /// </summary>
    public GameObject cacheRoot;
    public Dictionary<string, Queue<GameObject>> itemCache = new Dictionary<string, Queue<GameObject>>();
    /// <summary>
    /// Holds the scale of the first instance of each model; it is restored on each push, so scale
    /// changes made while the object was in use are undone.
    /// </summary>
    public Dictionary<string, Vector3> savedScaleDict = new Dictionary<string, Vector3>();
    public static InteractAssetManager Instance { get; private set; }

    static InteractAssetManager()
    {
        Instance = new InteractAssetManager();
    }

    protected override void LoadAsset(string name, Action<UnityEngine.Object> callback, bool isUrgent, bool insertTop)
    {
        AssetLoader.Instance.LoadAssetAsy(name, AssetLoader.InteractPath, (o) =>
        {
            if (callback != null)
            {
                callback(o);
            }
        });
    }

    public IEnumerator PreLoadAsset()
    {
        List<InteractConfig> configs = DataFileManager.Instance.GetData<InteractConfig>("InteractConfig");
        List<string> nameList = new List<string>();
        foreach(InteractConfig config in configs)
        {
            foreach(string res in config.resList)
            {
                if (string.IsNullOrEmpty(res))
                {
                    continue;
                }
                nameList.Add(res);
            }
        }
        // The cache is cleared before the loads run, and queues are keyed by the loaded prefab's
        // name, not the config string, so CreateItem must be given the prefab name.
        itemCache.Clear();
        nameList.ForEach((r) =>
        {
            GetAsset(r, (obj)=>{
                if (obj)
                {
                    itemCache[obj.name] = new Queue<GameObject>();
                    GameObject newObj = GameObject.Instantiate(obj) as GameObject;
                    newObj.name = obj.name;
                    savedScaleDict[newObj.name] = newObj.transform.localScale;
                    PushInPool(newObj);
                }
            });
        });
        // The wait is loadInterval times the number of names, for example 50 names give 0.5
        // seconds, while the loads themselves run on AssetLoader's queue.
        yield return new WaitForSeconds(AssetLoader.loadInterval * nameList.Count);
    }
    /// <summary>
    /// 模型工厂
    /// </summary>
    /// <param name="modelName"></param>
    /// <param name="initPos"></param>
    /// <returns></returns>

    public GameObject CreateItem(string modelName, Vector3 initPos=default(Vector3))
    {
        if (!itemCache.ContainsKey(modelName))
        {
            // Unknown names get a fresh empty object whose name marks the missing model, so
            // callers always receive something.
            return new GameObject("Use No Config Model:" + modelName);
        }
        //缓存中有对应预制
        if (itemCache[modelName].Count == 1)
        {
            // When one instance is left, a clone of it is pooled first, so the dequeue below
            // leaves a template to copy next time.
            GameObject newObj = GameObject.Instantiate(itemCache[modelName].Peek()) as GameObject;
            newObj.name = modelName;
            PushInPool(newObj);
        }
        GameObject obj=itemCache[modelName].Dequeue();
        // The position is set in world space, and the instance stays under the pool root.
        obj.transform.position = initPos;
        obj.SetActive(true);
        return obj;
    }

    void PushInPool(GameObject go)
    {
        if (cacheRoot == null)
        {
            cacheRoot = new GameObject("_SIPoolingRoot");
        }

        go.transform.parent = cacheRoot.transform;
        // go.name must already be a key in itemCache, or the enqueue below throws.
        if (savedScaleDict.ContainsKey(go.name))
        {
            go.transform.localScale = savedScaleDict[go.name];
        }
        go.SetActive(false);
        itemCache[go.name].Enqueue(go);
    }

    void PullOutPool(string name)
    {
    }

    public void RecycleItem(ScenceInteractItem sii)
    {
        // The model is returned to the pool only if its name is a pool key, and only once: the item
        // lets go of it, so a second recycle (a big coin's after its turn) does not queue it again.
        // The wrapper object itself is always destroyed.
        if (sii.modelObj != null && itemCache.ContainsKey(sii.modelObj.name))
        {
            PushInPool(sii.modelObj);
            sii.modelObj = null;
        }
        if (sii)
        {
            GameObject.Destroy(sii.gameObject);
        }
    }

    public void RecycleItem(GameObject obj)
    {
        if (!obj)
        {
            return;
        }
        ScenceInteractItem sii = obj.GetComponent<ScenceInteractItem>();
        if (sii)
        {
            RecycleItem(sii);
        }
        else
        {
            GameObject.Destroy(obj);
        }
    }

    public void RecycleItem(GameObject obj, float delay)
    {
        // The recycle runs when the timer fires after delay seconds.
        CustomerUpdateMono.Instance.SetTimer(delay, () => { RecycleItem(obj); });
    }

}
