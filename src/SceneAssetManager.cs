/*
 * Loads Unity scenes through coroutines, chains each new scene root onto the end mark of the
 * previous root of the same type, and keeps one list of loaded roots per scene type. LoadScenes
 * turns scene table ids into a queue of LoadData. OnLoadScenes runs OnLoadScene for each entry in
 * order. OnLoadScene finds the freshly loaded root, joins it to its list, may load the shared
 * background, and notifies listeners. The scene table is read in Start, so lookups before Start
 * find nothing. In endless mode, UpdateCache tops up the Normal list and later activates the next
 * root and drops the oldest.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Aperture;
using GameCommon;

public class SceneAssetManager : MonoBehaviour
{
    /// <summary>
    /// One queued load request. Additive false replaces the loaded scenes and triggers preloads.
    /// Active false hides the root once it is joined. Type holds a SceneType cast to int. Interval
    /// is the wait after the load and before the callback.
    /// </summary>
    public class LoadData
    {
        public Action callback;
        public string name = string.Empty;
        public string resName = string.Empty;
        public bool additive = true;
        public bool active;
        public int type = (int)SceneData.SceneType.Normal;
        public float interval = 0f;
    }


    /// <summary>
    /// Scene table rows, filled in Start. Every id, name, group and type lookup filters this list.
    /// </summary>
    List<SceneData> _SceneDataList = new List<SceneData>();

    /// <summary>
    /// Loaded Normal roots in join order, so index 0 is the oldest. Each new root is placed at the
    /// previous last root's end mark. The next three lists do the same for Travel, Reward and Boss.
    /// </summary>
    List<SceneRoot> _SceneRootCache = new List<SceneRoot>();
    List<SceneRoot> _SceneRootCache_Travel = new List<SceneRoot>();
    List<SceneRoot> _SceneRootCache_Reward = new List<SceneRoot>();
    List<SceneRoot> _SceneRootCache_Boss = new List<SceneRoot>();
    List<SceneRoot> _SceneRootCache_Background = new List<SceneRoot>();

    /// <summary>
    /// The single background root shared by all scenes. It is replaced only when a scene's
    /// background name differs.
    /// </summary>
    SceneRoot rootBG;

    //关卡模式专用
    public System.Action<SceneRoot> OnSceneReady;

    // 单例类
    public static SceneAssetManager Instance = null;

    //当前地图组
    public int currentGroup { get; set; }

    //当前场景类型
    public SceneData.SceneType currentType { get; set; }

    /// <summary>
    /// Not assigned in this class. UpdateCache does nothing while it is null.
    /// </summary>
    public SceneRoot SceneRootNow { get; set; }

    /// <summary>
    /// Types without their own list, such as All, give 0.
    /// </summary>
    public int GetCacheCount(SceneData.SceneType type)
    {
        switch (type)
        {
            case SceneData.SceneType.Normal:
                return _SceneRootCache.Count;
            case SceneData.SceneType.Travel:
                return _SceneRootCache_Travel.Count;
            case SceneData.SceneType.Reward:
                return _SceneRootCache_Reward.Count;
            case SceneData.SceneType.Boss:
                return _SceneRootCache_Boss.Count;
            case SceneData.SceneType.Background:
                return _SceneRootCache_Background.Count;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Picks the list from the root's own type field, which FindLoadedScene stamps. Gives -1 when
    /// the root is absent or its type has no list.
    /// </summary>
    public int GetCacheIndex(SceneRoot root)
    {
        switch ((SceneData.SceneType)root.type)
        {
            case SceneData.SceneType.Normal:
                return _SceneRootCache.IndexOf(root);
            case SceneData.SceneType.Travel:
                return _SceneRootCache_Travel.IndexOf(root);
            case SceneData.SceneType.Reward:
                return _SceneRootCache_Reward.IndexOf(root);
            case SceneData.SceneType.Boss:
                return _SceneRootCache_Boss.IndexOf(root);
            case SceneData.SceneType.Background:
                return _SceneRootCache_Background.IndexOf(root);
            default:
                return -1;
        }
    }

    /// <summary>
    /// Instance and the scene table are only set here, so other components calling in before Start
    /// see null or empty data.
    /// </summary>
    void Start()
    {
        Instance = this;
        currentGroup = 1;
        currentType = SceneData.SceneType.Normal;
        _SceneDataList = DataFileManager.Instance.GetData<SceneData>("SceneList");
    }

    /// <summary>
    /// Works only in endless mode. A load starts when loadNext is set or 3 or fewer Normal roots
    /// remain; with 3 roots, the next id from G_EndlessMode is loaded.
    /// </summary>
    public void UpdateCache(bool loadNext = false)
    {
        if (!SceneRootNow)
            return;

        if (GameFlow.Instance.CurrentState == StateType.EndlessMode)
        {
            if (loadNext || GetCacheCount(SceneData.SceneType.Normal) <= 3)
            {
                LoadSceneNext((GameFlow.Instance.GetState(StateType.EndlessMode) as G_EndlessMode).GetNextLoad());
            }

            if (!loadNext)
            {
                // The index is read when the one-second timer fires, so a root joined meanwhile is
                // counted. With [A,B,C,D] and SceneRootNow B: curIndex 1, last 3, so C is
                // activated and A is destroyed at once.
                CustomerUpdateMono.Instance.SetTimer(1f, () =>
                {
                    //避免重置时候去打开正在显示场景的下一个 以至于出现白球不掉落
                    int curIndex = GetCacheIndex(SceneRootNow);
                    int last = GetCacheCount(SceneData.SceneType.Normal) - 1;
                    if (curIndex < last)
                    {
                        _SceneRootCache[curIndex + 1].gameObject.SetActive(true);
                    }
                    if (curIndex > 0)
                    {
                        RemoveCache(SceneData.SceneType.Normal, 0f, 0);
                    }
                });
            }
        }
    }

    /// <summary>
    /// Type is a flag mask, and each bit clears one list, destroying its roots with no delay. Asset
    /// unloading happens only for exactly All. GC.Collect runs on every call. StopAll also halts
    /// loads in progress.
    /// </summary>
    public void Clear(SceneData.SceneType type = SceneData.SceneType.All, bool stopAll = false)
    {
        if ((type & SceneData.SceneType.Normal) > 0)
        {
            for (int i = 0; i < _SceneRootCache.Count; ++i)
            {
                UnLoadScene(_SceneRootCache[i], 0);
            }

            _SceneRootCache.Clear();
        }

        if ((type & SceneData.SceneType.Travel) > 0)
        {
            for (int i = 0; i < _SceneRootCache_Travel.Count; ++i)
            {
                UnLoadScene(_SceneRootCache_Travel[i], 0);
            }

            _SceneRootCache_Travel.Clear();
        }

        if ((type & SceneData.SceneType.Reward) > 0)
        {
            for (int i = 0; i < _SceneRootCache_Reward.Count; ++i)
            {
                UnLoadScene(_SceneRootCache_Reward[i], 0);
            }

            _SceneRootCache_Reward.Clear();
        }

        if ((type & SceneData.SceneType.Boss) > 0)
        {
            for (int i = 0; i < _SceneRootCache_Boss.Count; ++i)
            {
                UnLoadScene(_SceneRootCache_Boss[i], 0);
            }

            _SceneRootCache_Boss.Clear();
        }

        if ((type & SceneData.SceneType.Background) > 0)
        {
            for (int i = 0; i < _SceneRootCache_Background.Count; ++i)
            {
                UnLoadScene(_SceneRootCache_Background[i], 0);
            }

            _SceneRootCache_Background.Clear();
        }

        if (stopAll)
        {
            StopAllCoroutines();
        }

        if (type == SceneData.SceneType.All)
        {
            Resources.UnloadUnusedAssets();
            AssetLoader.Instance.ClearSharedAsset();
        }

        System.GC.Collect();
    }

    /// <summary>
    /// The groupId is stored even when it is -1. CurrentType also steers GetRandomScene.
    /// </summary>
    public void LoadSceneGroup(SceneData.SceneType type, Action callback, int groupId = -1)
    {
        currentGroup = groupId;
        currentType = type;

        int[] groups = GetSceneGroup(type, groupId, true);
        LoadScenes(groups, callback);
    }

    /// <summary>
    /// Only the last entry carries the callback, so it fires after the whole batch. An id with no
    /// table row gives null info, and reading its name throws.
    /// </summary>
    public void LoadScenes(int[] ids, Action callback)
    {
        Queue<LoadData> data = new Queue<LoadData>();

        for (int i = 0; i < ids.Length; i++)
        {
            var info = GetSceneData(ids[i]);

            LoadData d = new LoadData
            {
                name = info.name,
                resName = info.resName,
                callback = (i == ids.Length - 1) ? callback : null,
                type = (int)info.type
            };

            SceneData.SceneType sceneType = info.type;
            
            if (sceneType == SceneData.SceneType.Normal)
            {
                // When the Normal list is empty, the first scene loads non-additively and the rest
                // additively. In Level mode all are active; otherwise only the first two are. Ids
                // [5,8,9] in endless mode give: 5 replaces and is active, 8 is active, 9 is
                // hidden.
                if (_SceneRootCache.Count == 0)
                {
                    d.additive = i == 0 ? false : true;
                    
                    if (GameFlow.Instance.mode == GameFlow.GameMode.Level)
                    {
                        d.active = true;
                    }
                    else
                    {
                        d.active = (i == 0 || i == 1) ? true : false;
                    }
                }
            }
            else
            {
                // Non-Normal scenes keep additive true and are always shown.
                d.active = true;
            }

            d.interval = 0f;

            data.Enqueue(d);
        }

        // Stopping by name drops the rest of an earlier batch still queued, including its
        // callback. Only the latest batch proceeds.
        StopCoroutine("OnLoadScenes");
        StartCoroutine("OnLoadScenes", data);
    }

    /// <summary>
    /// Each scene's full coroutine, including background loading, finishes before the interval wait
    /// and the callback.
    /// </summary>
    IEnumerator OnLoadScenes(Queue<LoadData> data)
    {
        while (data.Count > 0)
        {
            LoadData load = data.Dequeue();
            yield return StartCoroutine("OnLoadScene", load);

            yield return new WaitForSeconds(load.interval);

            if (load.callback != null)
                load.callback();
        }
    }

    /// <summary>
    /// Default origins per type: Normal at zero, Travel 1000 up, Reward 2000 up, Boss 3000 up. This
    /// keeps the chains of different types apart. Other types, Background included, are not joined.
    /// </summary>
    void JoinNewScene(SceneRoot newRoot, int type)
    {
        List<SceneRoot> roots = new List<SceneRoot>();
        Vector3 defaultPosition = Vector3.zero;
        //static
        if (type == (int)SceneData.SceneType.Normal)
        {
            roots = _SceneRootCache;
        }
        //travel
        else if (type == (int)SceneData.SceneType.Travel)
        {
            roots = _SceneRootCache_Travel;
            defaultPosition = Vector3.up * 1000f;
        }
        //reward
        else if (type == (int)SceneData.SceneType.Reward)
        {
            roots = _SceneRootCache_Reward;
            defaultPosition = Vector3.up * 2000f;
        }
        //boss
        else if(type == (int)SceneData.SceneType.Boss)
        {
            roots = _SceneRootCache_Boss;
            defaultPosition = Vector3.up * 3000f;
        }

        else
        {
            return;//类型不正确
        }
        

        if (newRoot != null)
        {
            // Snapping to the last root's end mark gives the new root that mark's position and
            // rotation, so the segments form one continuous chain.
            if (roots.Count > 0)
            {
                SceneRoot lastRoot = roots[roots.Count - 1];

                if (lastRoot._endMark == null)
                {
                    Debuger.LogError("_endMark is null!");
                }

                newRoot.transform.position = lastRoot._endMark.position;
                newRoot.transform.rotation = lastRoot._endMark.rotation;
            }
            else
            {
                newRoot.transform.position = defaultPosition;
                newRoot.transform.rotation = Quaternion.identity;
            }

            roots.Add(newRoot);
        }
        else
        {
            Debuger.LogError("Not Find SceneRoot!sceneName = " + newRoot.resName);
        }
    }

    /// <summary>
    /// Picks a random table row of currentType, within the group if one is given. It runs outside
    /// the OnLoadScenes queue, so LoadScenes does not stop it. Active defaults to false, so the
    /// root ends up hidden.
    /// </summary>
    public void LoadSceneAuto(int group = -1)
    {
        SceneData data = GetRandomScene(group);

        StartCoroutine("OnLoadScene", new LoadData
        {
            name = data.name,
            resName = data.resName,
            additive = true,
            type = (int)data.type
        });
    }

    /// <summary>
    /// Goes through LoadScenes with no callback, so it also cancels any batch still pending.
    /// </summary>
    public void LoadSceneNext(int id)
    {
        LoadScenes(new int[] { id }, null);
    }

    IEnumerator OnLoadScene(LoadData data)
    {
        // Low priority makes background loading yield more frame time to gameplay.
        Application.backgroundLoadingPriority = ThreadPriority.Low;

        //场景列表
        if (data.additive)
        {
            yield return StartCoroutine(AssetLoader.Instance.LoadCachedScene(data.resName, true));
        }
        else
        {
            // A non-additive load is followed by the effect and interact preloads and by touching
            // the DataOwner_WhiteCat instance, all before the root is searched for.
            yield return StartCoroutine(AssetLoader.Instance.LoadCachedScene(data.resName, false));
            yield return StartCoroutine(EffectAssetManager.Instance.PreLoadAsset());
            yield return StartCoroutine(InteractAssetManager.Instance.PreLoadAsset());//这个是个阻塞调用
            DataOwner_WhiteCat dummy = DataOwner_WhiteCat.InstanceObj;//里面会检查白猫数据是不是空的 然后给个初始化值
        }
        // The new root is the one whose resName is still empty. Every root joined earlier has
        // already been stamped, so they are skipped.
        SceneRoot root = FindLoadedScene(data.resName, data.type);
        JoinNewScene(root, root.type);

        if (!data.active)
        {
            root.gameObject.SetActive(false);
        }

        // The background is skipped at the Fuck quality level. Otherwise it loads only after a
        // non-additive load or in LevelMode.
        if (root && RuntimeGlobalValue.QALevel != RuntimeGlobalValue.QualityLevel.Fuck)
        {
            //背景
            if (!data.additive || GameFlow.Instance.CurrentState == StateType.LevelMode)
            {
                yield return StartCoroutine("OnLoadBackground", root);
            }
        }

        ConfigScene(root);


        //交互物
        GlobalEvent.Instance.Notify("Load_Interact_Objects", root);

        if (OnSceneReady != null)
            OnSceneReady(root);
    }

    /// <summary>
    /// Interactive objects are rebuilt for every Normal root, hidden ones included.
    /// </summary>
    public void ReLoadInteractObjects()
    {
        ScenceInteractObjectManager.Instance.Clear();

        _SceneRootCache.ForEach((root) =>
        {
            GlobalEvent.Instance.Notify("Load_Interact_Objects", root);
        });
    }

    /// <summary>
    /// The background name is derived from the scene's resName. An existing background with the
    /// same name is kept, and only its position is updated.
    /// </summary>
    IEnumerator OnLoadBackground(SceneRoot root)
    {
        string backName = AssetLoader.GetBackgroundName(root.resName);

        if (!rootBG || rootBG.resName != backName)
        {
            // In endless mode the screen fades to black for 2 seconds around the swap. The old
            // background is destroyed before the new one loads.
            FollowCamera_BlackScreen fb = FindObjectOfType<FollowCamera_BlackScreen>();
            if (fb && GameFlow.Instance.CurrentState == StateType.EndlessMode)
                fb.ToBlack(null, 2.0f);

            if (rootBG)
                Destroy(rootBG.gameObject);

            yield return StartCoroutine(AssetLoader.Instance.LoadCachedScene(backName, true));

            rootBG = FindLoadedScene(backName, (int)SceneData.SceneType.Background);

            // Below High quality, the background's combineRoot object is removed.
            if (RuntimeGlobalValue.QALevel != RuntimeGlobalValue.QualityLevel.High)
            {
                Destroy(rootBG.combineRoot);
            }

            rootBG.gameObject.name = "Root_BG";

            if (fb && GameFlow.Instance.CurrentState == StateType.EndlessMode)
                fb.ToClear(null, 2.0f);

        }

        if (root)
        {
            // Runs even when the background was reused, so it always follows the given root.
            rootBG.SetBGPosition(root.transform.position);
        }
    }

    /// <summary>
    /// Needs rootBG to exist, because its position is read. With background z 100 and length 500,
    /// an overrun of 600 or more triggers a reload. With an unchanged name, that reload only
    /// repositions the background.
    /// </summary>
    public void LoadBackground(SceneRoot root, float overrun)
    {
        if (RuntimeGlobalValue.QALevel == RuntimeGlobalValue.QualityLevel.Fuck) return;

        string backName = AssetLoader.GetBackgroundName(root.resName);

        bool pastBackdrop = overrun >= (rootBG.transform.position.z + rootBG.length);

        if (!backName.Equals(rootBG.resName) || pastBackdrop)
        {
            StartCoroutine("OnLoadBackground", root);
        }
    }

    /// <summary>
    /// Does nothing when no background is loaded or quality is at the Fuck level.
    /// </summary>
    public void RePlaceBackground()
    {
        if (RuntimeGlobalValue.QALevel == RuntimeGlobalValue.QualityLevel.Fuck) return;

        if (rootBG)
            rootBG.RevertBGPosition();
    }

    /// <summary>
    /// Types without their own list fall back to the Normal list. The root is removed from the list
    /// at once but destroyed after the delay. Idx must be below the count, and an empty list does
    /// nothing.
    /// </summary>
    public void RemoveCache(SceneData.SceneType type, float delay = 1f, int idx = 0)
    {
        List<SceneRoot> roots = _SceneRootCache;

        if (type == SceneData.SceneType.Normal)
        {
            roots = _SceneRootCache;
        }
        else if(type == SceneData.SceneType.Travel)
        {
            roots = _SceneRootCache_Travel;
        }
        else if (type == SceneData.SceneType.Reward)
        {
            roots = _SceneRootCache_Reward;
        }
        else if (type == SceneData.SceneType.Boss)
        {
            roots = _SceneRootCache_Boss;
        }
        else if (type == SceneData.SceneType.Background)
        {
            roots = _SceneRootCache_Background;
        }

        if (roots.Count > 0)
        {
            UnLoadScene(roots[idx], delay);
            roots.RemoveAt(idx);
        }
    }

    void UnLoadScene(SceneRoot root, float delay = 1f)
    {
        // Unity's null check skips roots that are already destroyed.
        if (root)
        {
            Destroy(root.gameObject, delay);
        }
    }
    
    /// <summary>
    /// FindObjectsOfType returns only active objects, so a newly loaded root must still be active.
    /// If none has an empty resName, root stays null and the assignments throw.
    /// </summary>
    public SceneRoot FindLoadedScene(string name, int type)
    {
        SceneRoot[] objs = GameObject.FindObjectsOfType<SceneRoot>();

        SceneRoot root = null;

        for (int i = 0; i < objs.Length; i++)
        {
            if (objs[i].resName == string.Empty)
            {
                root = objs[i];
                break;
            }
        }

        root.resName = name;
        root.type = type;
        return root;
    }

    /// <summary>
    /// Matches both resName and type, and returns the first hit or null.
    /// </summary>
    public SceneRoot FindRootInCache(string name, SceneData.SceneType type)
    {
        switch (type)
        {
            case SceneData.SceneType.Normal:
                return _SceneRootCache.Find((o) => { return o.resName == name && o.type == (int)type; });

            case SceneData.SceneType.Travel:
                return _SceneRootCache_Travel.Find((o) => { return o.resName == name && o.type == (int)type; });

            case SceneData.SceneType.Reward:
                return _SceneRootCache_Reward.Find((o) => { return o.resName == name && o.type == (int)type; });

            case SceneData.SceneType.Boss:
                return _SceneRootCache_Boss.Find((o) => { return o.resName == name && o.type == (int)type; });

            case SceneData.SceneType.Background:
                return _SceneRootCache_Background.Find((o) => { return o.resName == name && o.type == (int)type; });

            default:
                return null;
        }
    }

    /// <summary>
    /// An unknown id gives null SceneData, and reading resName throws.
    /// </summary>
    public SceneRoot FindRootInCache(int id, SceneData.SceneType type)
    {
        return FindRootInCache(GetSceneData(id).resName, type);
    }

    public SceneRoot GetNextSceneFromCache()
    {
        // Seeding with whole seconds since startup repeats the same picks for calls within the
        // same second.
        UnityEngine.Random.seed = (int)Time.realtimeSinceStartup;
        // The integer Range excludes its maximum, so with 5 roots the index is 0 to 2 and the
        // newest two are never taken. The bounds check below covers small counts.
        int index = UnityEngine.Random.Range(0, _SceneRootCache.Count - 2);

        if (index >= 0 && index < _SceneRootCache.Count)
        {
            // The root leaves the list without being destroyed, so the caller now owns it.
            SceneRoot scene = _SceneRootCache[index];
            _SceneRootCache.RemoveAt(index);
            return scene;
        }

        return null;
    }

    /// <summary>
    /// The filter uses currentType, not a parameter. If no row matches, indexing the empty list
    /// throws.
    /// </summary>
    public SceneData GetRandomScene(int group = -1)
    {
        UnityEngine.Random.seed = (int)Time.realtimeSinceStartup;

        List<SceneData> bigscenes;

        if (group == -1)
        {
            bigscenes = _SceneDataList.FindAll((f) => { return f.type == currentType; });
        }
        else
        {
            bigscenes = _SceneDataList.FindAll((f) => { return f.group == group && f.type == currentType; });
        }

        int id = UnityEngine.Random.Range(0, bigscenes.Count);

        return bigscenes[id];
    }

    /// <summary>
    /// Ids keep table order unless random is set, in which case the list goes through
    /// Helper.RandomList before it is copied to the array.
    /// </summary>
    public int[] GetSceneGroup(SceneData.SceneType type, int groupId = -1, bool random = false)
    {
        List<int> result = new List<int>();

        List<SceneData> groups;

        if (groupId == -1)
            groups = _SceneDataList.FindAll((f) => { return f.type == type; });
        else
            groups = _SceneDataList.FindAll((f) => { return f.group == groupId && f.type == type; });

        groups.ForEach((o) =>
        {
            result.Add(o.id);
        });

        if (random)
        {
            Helper.RandomList<int>(result);
        }

        return result.ToArray();
    }

    /// <summary>
    /// First row with that id, or null if there is none.
    /// </summary>
    public SceneData GetSceneData(int id)
    {
        return _SceneDataList.Find((f) => { return f.id == id; });
    }

    /// <summary>
    /// First row with that name, or null if there is none.
    /// </summary>
    public SceneData GetSceneData(string name)
    {
        return _SceneDataList.Find((f) => { return f.name == name; });
    }

    /// <summary>
    /// Counts only the Background rows in the table.
    /// </summary>
    public int GetSceneTypeCount()
    {
        List<SceneData> groups = _SceneDataList.FindAll((f) => { return f.type == SceneData.SceneType.Background; });

        return groups.Count;
    }

    private void ConfigScene(SceneRoot root)
    {
    }
}
