/*
 * Drives the endless run, feeding road scene pieces to the player in a fixed order and tracking
 * distance run. On the first entry it builds a queue of scene ids, from the EndlessLogic data or
 * from GameFlow.loadQueue when that is set, and preloads MaxCount pieces. Every 40 units of
 * forward travel, the next recorded id becomes the current road, with its background, weather and
 * a scene event. Exit stores position and distance, so a later Enter resumes without reloading.
 * Run switches to travel mode when a reward is due and the player is running normally.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class G_EndlessMode : G_BaseMode
{
    public const long MODEID = StateType.EndlessMode;
    public const int MaxCount = 8;
    public const int MinCount = 3;

    /// <summary>
    /// Distance saved by Exit and restored on the next Enter.
    /// </summary>
    float lastOverrun;
    GameObject npc;
    int playerId;

    /// <summary>
    /// Pieces waiting to be loaded; entries with loopFlag set are put back at the end after
    /// loading, so they repeat forever.
    /// </summary>
    Queue<GameCommon.EndlessLogic> loadQueue = new Queue<GameCommon.EndlessLogic>();
    /// <summary>
    /// Ids and file suffixes of loaded pieces, filled together by GetNextLoad in load order and
    /// consumed as the player reaches each road.
    /// </summary>
    Queue<int> runQueue = new Queue<int>();
    Queue<string> fileQueue = new Queue<string>();

    /// <summary>
    /// Starts at -1 so that the first Run, where distance 0 gives count 0, differs and enters the
    /// first road.
    /// </summary>
    int _overrunCount = -1;

    public G_EndlessMode(long id) : base(id) { }

    public static int StartIndex = 0;

    public override void Reset()
    {
        base.Reset();
        startPos = new Vector3(0f, 0f, 4f);
        lastOverrun = 0f;
        UI_ActionPro.ClearUserCount();
    }

    public override void Enter(GameFlow owner)
    {
        base.Enter(owner);

        // Set before any loading so that every loaded root's length adds to totalDistance;
        // totalDistance therefore stays zero here until something has loaded, which the check
        // below uses to spot a first entry.
        SceneAssetManager.Instance.OnSceneReady = root =>
        {
            totalDistance += root.length;
        };

        if (totalDistance == 0f)
        {
            CreateLoadQueue();
            List<int> ids = new List<int>();
            // Preloads MaxCount pieces, each call also recording its id and suffix for later
            // roads.
            for (int i = 0; i < MaxCount; i++)
            {
                ids.Add(GetNextLoad());
            }
            SceneAssetManager.Instance.LoadScenes(ids.ToArray(), () =>
            {
                OnBegin(owner);
                CameraControl.BeginCA(CameraControl.CANames.CA_Begin);
            });
        }
        else
        {
            // Coming back from travel mode keeps the current background; other returns replace it
            // and reset the scene type to Normal.
            if (GameFlow.Instance.GetLastState() != StateType.TravelMode)
            {
                SceneAssetManager.Instance.RePlaceBackground();
            }
            SceneAssetManager.Instance.currentType = GameCommon.SceneData.SceneType.Normal;
            overrunDistance = lastOverrun;
            OnBegin(owner);
        }
    }

    void OnBegin(GameFlow owner)
    {
        Debuger.Log("G_EndlessMode:OnBegin");
        playerId = SaveDataManager.CurrentRoleID;
        pb = owner.LocalPlayerObj.GetComponent<PlayerBehaviour>();
        pb.PawnContorl.Reset();
        pb.transform.position = startPos + Vector3.up * 0.1f;
        pb.transform.rotation = Quaternion.identity;
        pb.ResetPetPosition();
        FollowCameraBase.SetCamera(FollowCameraBase.CamType.Normal, pb.transform, 0);

        pb.PawnContorl.OnMoveDelta = v =>
        {
            overrunDistance += v.z;
            GameFlow.Instance.OneTurnData.meters = (int)overrunDistance;
            UIManager.UIEventNotify(UIEventType.ShowDisctance, overrunDistance);
            GlobalEvent.NotifyTaskChanged(GameCommon.TaskData.eTaskConditionType.RunOverMeter, (int)overrunDistance);
            GlobalEvent.NotifyAchieveChanged(GameCommon.AchieveData.eAchieveConditionType.RunOverMeter, (int)overrunDistance);
            if (playerId == 2 || playerId == 4)
            {
                GlobalEvent.NotifyTaskChanged(GameCommon.TaskData.eTaskConditionType.RunOverMeterByBoy, (int)overrunDistance);
            }
        };

        // The coroutine runs on the owner's scheduler, passing through GameFlow.
        owner.StartCoroutine(CloseLoading());

        if (npc != null)
        {
            Object.Destroy(npc);
        }

        pb.transform.position = startPos;
        pb.SetState((long)PlayerState.eRun);

        // RollControl is added only once and not when returning from travel mode.
        if (owner.GetLastState() != StateType.TravelMode && !pb.gameObject.GetComponent<RollControl>())
        {
            pb.gameObject.AddComponent<RollControl>();
        }
    }

    IEnumerator CloseLoading()
    {
        // While GuideProgress is non-zero the loading screen stays up for two more seconds; at
        // zero it closes at once.
        if (SaveDataManager.GuideProgress != 0)
        {
            yield return new WaitForSeconds(2f);
        }
        UIManager.Instance.CloseUI("UI_Loading", true);
    }

    public override void Run(GameFlow owner)
    {
        // pb stays unset until OnBegin runs, which on first entry waits for the scene loads, so
        // Run does nothing until then.
        if (pb == null || pb.PawnContorl == null)
        {
            return;
        }

        base.Run(owner);

        // Assigning the property triggers a road change whenever the 40-unit step changes; for
        // example a distance of 85 gives step 2. A jump across several steps in one frame consumes
        // only one queued road.
        overrunCount = Mathf.FloorToInt(overrunDistance / 40f);

        if (owner.OneTurnData.isRewardTime
            && pb.CurrentState == (long)PlayerState.eRun
            && !pb.RelayOrGhostState
            && pb.CurrentState != PawnState.TurboState
            && !pb.ringRoadState)
        {
            // Clearing the flag first makes each reward start travel mode only once.
            owner.OneTurnData.isRewardTime = false;
            owner.gameObject.AddComponent<TransferControl>().IntoTravelMode();
        }
    }

    public override void Exit(GameFlow owner)
    {
        base.Exit(owner);
        if (!pb)
        {
            return;
        }
        // Saved so the next OnBegin places the player back where they left.
        startPos = pb.transform.position;
        lastOverrun = overrunDistance;
        SceneAssetManager.Instance.OnSceneReady = null;
    }

    public void Resume(PlayerBehaviour _pb)
    {
        pb = _pb;
        AudioController.Instance.SetAudioSource(pb.gameObject);
        pb.ResetPetPosition();
        pb.PawnContorl.enablePawnMove = true;
        (RuntimeGlobalValue.FollowCamera as FollowCamera_Normal).ForceSmoothY = false;
        FollowCameraBase.SetCamera(FollowCameraBase.CamType.Normal, pb.transform, 0);

        pb.PawnContorl.OnMoveDelta = v =>
        {
            overrunDistance += v.z;
            GameFlow.Instance.OneTurnData.meters = (int)overrunDistance;
            UIManager.UIEventNotify(UIEventType.ShowDisctance, overrunDistance);
            GlobalEvent.NotifyTaskChanged(GameCommon.TaskData.eTaskConditionType.RunOverMeter, (int)overrunDistance);
            GlobalEvent.NotifyAchieveChanged(GameCommon.AchieveData.eAchieveConditionType.RunOverMeter, (int)overrunDistance);
            if (playerId == 2 || playerId == 4)
            {
                GlobalEvent.NotifyTaskChanged(GameCommon.TaskData.eTaskConditionType.RunOverMeterByBoy, (int)overrunDistance);
            }
        };

        // Distance is taken from the player's z position rather than from lastOverrun, and
        // playerId keeps the value set by the last OnBegin.
        overrunDistance = pb.transform.position.z;
        pb.SetState((long)PlayerState.eRun);
    }

    void CreateLoadQueue()
    {
        loadQueue.Clear();
        runQueue.Clear();
        fileQueue.Clear();
        // Resets the step counter so the first road is entered again from a fresh queue.
        _overrunCount = -1;

        List<GameCommon.EndlessLogic> logics = GameCommon.DataFileManager.Instance.GetData<GameCommon.EndlessLogic>("EndlessLogic");
        for (int i = 0; i < logics.Count; i++)
        {
            // Each logic row expands into its scene group, and every id inherits the row's suffix
            // and loop flag.
            int[] group = SceneAssetManager.Instance.GetSceneGroup(GameCommon.SceneData.SceneType.Normal, logics[i].id, false);
            for (int j = 0; j < group.Length; j++)
            {
                loadQueue.Enqueue(new GameCommon.EndlessLogic()
                {
                    id = group[j],
                    fileSuffix = logics[i].fileSuffix,
                    loopFlag = logics[i].loopFlag
                });
            }
        }

        int[] customQueue = GameFlow.Instance.loadQueue;
        // A non-empty custom queue replaces the data-driven one entirely; every entry loops and
        // has no suffix.
        if (customQueue.Length > 0)
        {
            loadQueue.Clear();
            for (int i = 0; i < customQueue.Length; i++)
            {
                loadQueue.Enqueue(new GameCommon.EndlessLogic()
                {
                    id = customQueue[i],
                    fileSuffix = string.Empty,
                    loopFlag = true
                });
            }
        }
    }

    public int GetNextLoad()
    {
        // Example: with queue A (looping) and B (not looping), calls return A, B, A, A and so on,
        // because B is dropped after its one load.
        if (loadQueue.Count > 0)
        {
            GameCommon.EndlessLogic logic = loadQueue.Dequeue();
            if (logic.loopFlag)
            {
                loadQueue.Enqueue(logic);
            }
            runQueue.Enqueue(logic.id);
            fileQueue.Enqueue(logic.fileSuffix);
            return logic.id;
        }
        // Id 1 is the fallback when nothing is queued, and it is not recorded in runQueue.
        return 1;
    }

    public int GetNextRun()
    {
        if (runQueue.Count > 0)
        {
            return runQueue.Dequeue();
        }
        return 1;
    }

    public string GetNextFile()
    {
        if (fileQueue.Count > 0)
        {
            return fileQueue.Dequeue();
        }
        return string.Empty;
    }

    public int overrunCount
    {
        get { return _overrunCount; }
        set
        {
            // Setting the same value again does nothing, so each change consumes exactly one
            // runQueue entry.
            if (_overrunCount != value)
            {
                _overrunCount = value;
                OnEnterNewRoad(GetNextRun());
            }
        }
    }

    void OnEnterNewRoad(int id)
    {
        // The root is looked up in the cache of preloaded scenes, then made current before the
        // cache is updated and the background is loaded for the present distance.
        SceneRoot root = SceneAssetManager.Instance.FindRootInCache(id, GameCommon.SceneData.SceneType.Normal);
        SceneAssetManager.Instance.SceneRootNow = root;
        SceneAssetManager.Instance.UpdateCache(false);
        SceneAssetManager.Instance.LoadBackground(root, overrunDistance);
        GlobalEvent.Instance.Notify("Enter_New_Scene", root.resName);
        WeatherAssets.LoadFile(root.resName);
    }
}
