/*
 * Streams interactive scene objects in and out around the local player as it moves along the z
 * axis. When the "Load_Interact_Objects" event arrives, AddObjects loads one layout file, records
 * revive and spawn points in world space, and passes every other entry to AddObject. AddObject
 * either sets an item up at once under the scene root or queues it in readyQueue with a deferred
 * DoLoad. LateUpdate then runs DoLoad on the head of readyQueue once it is within forwardMax ahead
 * of the player, which moves it to doneQueue. It recycles the head of doneQueue once that item is
 * more than backMax behind. Because only the queue heads are examined, items load and recycle in
 * the order the file lists them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Aperture;
using GameCommon;
using UnityEngine;

[RequireComponent(typeof(DontDestroy))]
public class ScenceInteractObjectManager : MonoBehaviour
{
    /// <summary>
    /// Orders InteractItem entries by ascending position.z: for z values 5 and 3 it returns 1, for
    /// 3 and 5 it returns -1, and for equal z it returns 0.
    /// </summary>
    public class ZOrderComparer : IComparer<InteractItem>
    {
        public int Compare(InteractItem x, InteractItem y)
        {
            float _v1 = x.position.z;
            float _v2 = y.position.z;

            if (_v1 > _v2)
            {
                return 1;
            }
            else if (_v1 < _v2)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// Static item counter. AddObjects resets it to 0 for each file, and AddObject pre-increments
    /// it, so the first item of a file gets id 1 and ids are unique only within one loaded file.
    /// </summary>
    static int _Guid = 0;

    /// <summary>
    /// Replaced in Start by the "InteractConfig" data table. GetObjectConfig searches this list.
    /// </summary>
    List<InteractConfig> _InteractDefines = new List<InteractConfig>();
    /// <summary>
    /// Assigned in Start, not Awake, so Instance stays null until this component's Start has run.
    /// </summary>
    static ScenceInteractObjectManager _Instance = null;
    /// <summary>
    /// Created lazily by the first AddObject call and used as the parent of all streamed items.
    /// SetVisible toggles it, LateUpdate does nothing while it is inactive, and Clear destroys it,
    /// after which the next AddObject makes a new one.
    /// </summary>
    GameObject allRoot = null;
    /// <summary>
    /// Queued items whose DoLoad has not run yet, kept in the order AddObject added them. Their
    /// InnerData is still null.
    /// </summary>
    Queue<ScenceInteractItem> readyQueue = new Queue<ScenceInteractItem>();
    /// <summary>
    /// Loaded items waiting to fall far enough behind the player to be recycled, kept in load
    /// order.
    /// </summary>
    Queue<ScenceInteractItem> doneQueue = new Queue<ScenceInteractItem>();
    Transform mTrans;

    public List<Vector3> revivePoints = new List<Vector3>();
    public Vector3 spawnPoint = Vector3.zero;
    public Vector3 endPoint = Vector3.zero;

    public static ScenceInteractObjectManager Instance { get { return _Instance; } }
    /// <summary>
    /// Caches the local player's transform. Unity's null check makes it fetch the transform again
    /// once the cached player object is destroyed.
    /// </summary>
    public Transform cachedTransform
    {
        get
        {
            if (mTrans == null)
            {
                mTrans = GameFlow.Instance.LocalPlayerObj.transform;
            }

            return mTrans;
        }
    }

    #region public Method
    public void SetVisible(bool b)
    {
        if (allRoot)
        {
            allRoot.SetActive(b);
        }
    }
    #endregion

    #region Mono Method
    void Start()
    {
        _Instance = this;
        _InteractDefines = DataFileManager.Instance.GetData<InteractConfig>("InteractConfig");

        GlobalEvent.Instance.Subscribe("Load_Interact_Objects", OnEvent);
    }

    void OnDestroy()
    {
        GlobalEvent.Instance.Unsubscribe("Load_Interact_Objects", OnEvent);
    }

    void OnEvent(string eventId, System.Object para)
    {
        switch (eventId)
        {
            case "Load_Interact_Objects":
                {
                    StartCoroutine("AddObjects", para as SceneRoot);
                }
                break;
        }
    }

    /// <summary>
    /// Load distance ahead of the player: 15 units in the EndlessMode state and 30 in any other
    /// state.
    /// </summary>
    int forwardMax
    {
        get
        {
            switch (GameFlow.Instance.CurrentState)
            {
                case StateType.EndlessMode:
                    return 15;
            }
            return 30;
        }
    }

    /// <summary>
    /// Recycle distance behind the player, with the same 15/30 split as forwardMax.
    /// </summary>
    int backMax
    {
        get
        {
            switch (GameFlow.Instance.CurrentState)
            {
                case StateType.EndlessMode:
                    return 15;
            }
            return 30;
        }
    }

    /// <summary>
    /// Runs at most one load and one recycle per frame, because only the head of each queue is
    /// checked. For example, with the player at z 20, a head at z 40 and forwardMax 30, the gap is
    /// 20 &lt; 30, so the head loads.
    /// </summary>
    void LateUpdate()
    {
        if (!GameFlow.Instance)
        {
            return;
        }
        if (!GameFlow.Instance.LocalPlayerObj)
        {
            return;
        }
        if (!allRoot || allRoot.activeInHierarchy == false)
        {
            return;
        }

        // Cave levels and the BossMode state in Endless mode load everything at once in AddObject,
        // so streaming is skipped.
        if (GameFlow.Instance.CurrentState == StateType.TravelMode || (GameFlow.Instance.CurrentState == StateType.BossMode && GameFlow.Instance.mode == GameFlow.GameMode.Endless))
        {
            return;
        }

        if (readyQueue.Count != 0)
        {

            // DoLoad dequeues this same head itself, which is why only Peek is used here.
            ScenceInteractItem readyRoot = readyQueue.Peek();

            //向前加载
            if (readyRoot.worldPos.z - cachedTransform.position.z < forwardMax)
            {
                readyRoot.DoLoad();
            }
        }

        if (doneQueue.Count != 0)
        {
            ScenceInteractItem doneRoot = doneQueue.Peek();
            // A destroyed Unity object compares equal to null, so a head removed elsewhere is
            // dropped without being recycled.
            if (doneRoot == null)
            {
                doneQueue.Dequeue();
            }
            else if ((cachedTransform.position.z - doneRoot.worldPos.z) > backMax)//回收
            {
                InteractAssetManager.Instance.RecycleItem(doneRoot);
                doneQueue.Dequeue();
            }
        }
    }
    #endregion

    #region Private Method
    /// <summary>
    /// Clears both queues and the revive points, but spawnPoint and endPoint keep their values.
    /// </summary>
    public void Clear()
    {
        readyQueue.Clear();
        doneQueue.Clear();
        revivePoints.Clear();
        Destroy(allRoot);
    }

    /// <summary>
    /// Started by its name through StartCoroutine, so renaming the method breaks the event handler.
    /// It waits one frame first. When the layout file is missing, it logs the error and stops
    /// without sending the load-complete event.
    /// </summary>
    private IEnumerator AddObjects(SceneRoot sRoot)
    {
        yield return null;

        _Guid = 0;
        string fileName = string.Empty;
        if (GameFlow.Instance.mode == GameFlow.GameMode.Level)
        {
            // Level mode takes the next queued file name from the level state. Any other mode
            // builds "lm_" + the scene's resName + the endless state's next file suffix.
            fileName = (GameFlow.Instance.GetState(StateType.LevelMode) as G_LevelMode).fileQueue.Dequeue();
        }
        else
        {
            fileName = "lm_" + sRoot.resName + (GameFlow.Instance.GetState(StateType.EndlessMode) as G_EndlessMode).GetNextFile();
        }
        DataOwner_InteractItem iiContainer = LMAssets.LoadFile(fileName);

        if (iiContainer == null)
        {
            Debuger.LogError("Not Find File:" + fileName);
            yield break;
        }
		
        foreach (var item in iiContainer.items)
        {
            //特殊道具——复活点
            if (item.type == InteractItemType.RevivePoint)
            {
                // Revive points are converted to world space through the scene root's transform
                // and accumulate across files until Clear runs.
                revivePoints.Add(sRoot.transform.TransformPoint(item.position));
            }
            else if (item.type == InteractItemType.SpawnPoint)
            {
                // When a file has several spawn entries, the last one wins.
                spawnPoint = sRoot.transform.TransformPoint(item.position);
            }
            else
            {
                // Every other type, including EndPoint, becomes a scene item.
                AddObject(item.GetII(), sRoot);
            }
        }

        //通知区块加载完成
        GlobalEvent.Instance.Notify("Event_Load_Scene_Ok_G", null);
    }

    /// <summary>
    /// Returns before creating anything when sRoot is null, so _Guid does not advance in that case.
    /// </summary>
    private void AddObject(InteractItem ii, SceneRoot sRoot)
    {
        if (sRoot == null)
        {
            return;
        }

        // Runs before the branch, so allRoot exists even when the first item is attached to the
        // scene root.
        if (allRoot == null)
        {
            allRoot = new GameObject("_ScenceInteractObjects");
        }

        GameObject root = new GameObject("[Interact Item]");
        ScenceInteractItem scenceInteractItem = root.AddComponent<ScenceInteractItem>();
        scenceInteractItem.id = ++_Guid;

        // Abyss items and all items of the travel, reward and boss stages are set up at once under
        // the scene root and never enter the queues.
        if (ii.type == InteractItemType.Abyss || GameFlow.Instance.CurrentState == StateType.TravelMode || GameFlow.Instance.CurrentState == StateType.RewardMode || GameFlow.Instance.CurrentState == StateType.BossMode)
        {
            root.transform.parent = sRoot.transform;
            // worldPos is the item's layout position transformed by the scene root at load time.
            // LateUpdate compares it with the player's z.
            scenceInteractItem.worldPos = sRoot.transform.TransformPoint(Helper.ToUnityVector3(ii.position));
            scenceInteractItem.InnerData = ii;

            ConfigMode(scenceInteractItem);
        }
        else
        {
            root.transform.parent = allRoot.transform;
            scenceInteractItem.worldPos = sRoot.transform.TransformPoint(Helper.ToUnityVector3(ii.position));
            // The closure captures ii and the item, so InnerData is assigned only when the item
            // streams in.
            scenceInteractItem.DoLoad = () =>
            {
                scenceInteractItem.InnerData = ii;
                ConfigMode(scenceInteractItem);
                // Assumes this item is the head of readyQueue. That holds because LateUpdate calls
                // DoLoad only on the head it peeked.
                doneQueue.Enqueue(readyQueue.Dequeue());
            };
            readyQueue.Enqueue(scenceInteractItem);
        }
    }

    /// <summary>
    /// Returns the first config whose type matches, or null when the table has none.
    /// </summary>
    public InteractConfig GetObjectConfig(InteractItemType t)
    {
        return _InteractDefines.Find(c => c.type == t);
    }

    //对象模式配置
    void ConfigMode(ScenceInteractItem item)
    {
        // Both callers set InnerData before calling, which the switch below requires.
        if (item == null)
        {
            return;
        }

        // Attaches the behaviour script for the item's type. RollingStone, the coin types and any
        // type not listed get no script here.
        switch (item.InnerData.type)
        {
            case InteractItemType.Missile:
                {
                    item.gameObject.AddComponent<MissileControl>();
                }
                break;
            case InteractItemType.RollingStone:
                break;
            case InteractItemType.ActivityBlock:
                {
                    item.gameObject.AddComponent<ActivityBlockControl>();
                }
                break;
            case InteractItemType.BigMonster:
            case InteractItemType.SmallMonster:
                {
                    item.gameObject.AddComponent<MonsterControl>();
                }
                break;
            case InteractItemType.Coin:
            case InteractItemType.CopperCoin:
            case InteractItemType.SilverCoin:
                break;
            case InteractItemType.Ponding:
                {
                    item.gameObject.AddComponent<PondingControl>();
                }
                break;
            case InteractItemType.Watercart:
                {
                    item.gameObject.AddComponent<WatercartControl>();
                }
                break;
            case InteractItemType.Transport:
                {
                    item.gameObject.AddComponent<TransportControl>();
                }
                break;
            case InteractItemType.Rope:
                {
                    item.gameObject.AddComponent<RopeControl>();
                }
                break;
            case InteractItemType.StoneFigures:
                {
                    item.gameObject.AddComponent<StoneFiguresControl>();
                }
                break;
            case InteractItemType.TrvalPath:
                {
                    // Setting a tag requires "CD_Path" to exist in the project's tag list, or
                    // Unity raises an error.
                    item.gameObject.tag = "CD_Path";
                    item.gameObject.name = "CD_Path";
                }
                break;
            case InteractItemType.Stalactite:
                {
                    item.gameObject.AddComponent<StalactiteControl>();
                }
                break;
            case InteractItemType.BrickDisintegrate:
                {
                    item.gameObject.AddComponent<BrickDisintegrateControl>();
                }
                break;
            case InteractItemType.Mushroom:
                {
                    // In BossMode state the mushroom's skinned mesh is hidden; it is checked first
                    // since not every model has one.
                    if (GameFlow.Instance.CurrentState == StateType.BossMode)
                    {
                        if (item.GetComponentInChildren<SkinnedMeshRenderer>())
                        {
                            item.GetComponentInChildren<SkinnedMeshRenderer>().enabled = false;
                        }
                    }
                }
                break;
            case InteractItemType.Bramble:
                {
                    item.gameObject.AddComponent<BrambleControl>();
                }
                break;

        }
    }

    /// <summary>
    /// Get scence interact objects by type.
    /// </summary>
    /// <returns>The items by type.</returns>
    /// <param name="type">Type.</param>
    public List<ScenceInteractItem> GetItemsByType(InteractItemType type)
    {
        // Builds a snapshot from both queues. Items still waiting to load have null InnerData and
        // are filtered out, and items set up at once never enter the queues, so neither kind is
        // returned.
        List<ScenceInteractItem> _items = new List<ScenceInteractItem>();
        _items.AddRange(readyQueue);
        _items.AddRange(doneQueue);
        _items = _items.FindAll(f => { return f != null && f.InnerData != null && f.InnerData.type == type; });
        return _items;
    }

    /// <summary>
    /// Builds a standalone item at worldPos that is neither parented nor queued. A modelId of -1
    /// becomes 0, and the layout data uses zero position and rotation with unit scale.
    /// </summary>
    public ScenceInteractItem CreatItem(InteractItemType itemType, Vector3 worldPos, int modelId = -1)
    {
        var obj = new GameObject("CreatItem");
        var interactItem = obj.AddComponent<ScenceInteractItem>();
        var setItem = new InteractItem();
        setItem.type = itemType;
        setItem.modelId = modelId == -1 ? 0 : modelId;
        setItem.position = new InteractVector3<float>(0f, 0f, 0f);
        setItem.rotation = new InteractVector3<float>(0f, 0f, 0f);
        setItem.scale = new InteractVector3<float>(1f, 1f, 1f);
        setItem.AddParam<IIParam_Collider>();
        interactItem.InnerData = setItem;
        interactItem.transform.position = worldPos;
        if (itemType == InteractItemType.SceneStartPoint)
        {
            // Expects the InnerData setup with IIParam_Collider to have added a BoxCollider. The
            // collider is then widened to 60 × 30 × 0.2.
            interactItem.gameObject.GetComponent<BoxCollider>().size = new Vector3(60, 30, 0.2f);
        }
        return interactItem;
    }


    /// <summary>
    /// Creates the random item.
    /// </summary>
    public ScenceInteractItem CreateRandomItem(Vector3 startPos)
    {
        ScenceInteractItem interactItem = null;
        // The integer overload of Random.Range excludes its upper bound, so the value is 0 to 4.
        // Magnet fills two of the five cases, giving it a 40% chance and the other types 20% each.
        var type = UnityEngine.Random.Range(0, 5);
        switch (type)
        {
            case 0:
                interactItem = CreatItem(InteractItemType.Shield, startPos);
                break;
            case 1:
                interactItem = CreatItem(InteractItemType.Magnet, startPos);
                break;
            case 2:
                interactItem = CreatItem(InteractItemType.Magnet, startPos);
                break;
            case 3:
                interactItem = CreatItem(InteractItemType.FullScreenCoin, startPos);
                break;
            case 4:
                interactItem = CreatItem(InteractItemType.Diamond, startPos);
                break;
            default:
                break;
        }
        return interactItem;
    }
    #endregion
}
