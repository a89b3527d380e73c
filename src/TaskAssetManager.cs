/*
 * Tracks progress for three kinds of tasks: one main task, four daily slots and two timed slots,
 * all drawn from the "TaskList" data. Gameplay events arrive through GlobalEvent and are folded
 * into per-run, per-period and lifetime counters, which normalCondition and otherCondition turn
 * into progress fractions where 1 means done. Before a run, GetTmpData and GetGlobalData load the
 * saved counters and progress caches, and RemoveAllShotcondition clears the per-run ones. SaveData
 * writes everything back after the run. A one-second timer started in Start opens timed slots at
 * set online times and counts down their time limit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GameCommon;

public class TaskAssetManager : MonoBehaviour
{
    /// <summary>
    /// Filled once in Start and then split by task type; the three lists below must be loaded
    /// before any task property is read.
    /// </summary>
    private List<GameCommon.TaskData> AllTaskList = new List<GameCommon.TaskData>();
    private List<GameCommon.TaskData> _MainTaskList = new List<GameCommon.TaskData>();
    private List<GameCommon.TaskData> _DailyTaskList = new List<GameCommon.TaskData>();
    private List<GameCommon.TaskData> _TimeTaskList = new List<GameCommon.TaskData>();

    private GameCommon.TaskData mainTask;
    private GameCommon.TaskData timeTask;
    private List<GameCommon.TaskData> dailyTask;

    /// <summary>
    /// Totals of the non-numeric condition kinds, fed only by Task_Condition_Change_Other events.
    /// </summary>
    private Dictionary<TaskData.eTaskConditionType_Other, int> tmpOtherCondition = new Dictionary<TaskData.eTaskConditionType_Other, int>();
    /// <summary>
    /// Values from the current run only; RemoveAllShotcondition empties it.
    /// </summary>
    private Dictionary<TaskData.eTaskConditionType, int> oneShotCondition = new Dictionary<TaskData.eTaskConditionType, int>();
    /// <summary>
    /// Totals for the current task period: saved values loaded by GetTmpData, plus this run's
    /// events.
    /// </summary>
    private Dictionary<TaskData.eTaskConditionType, int> addUpCondition = new Dictionary<TaskData.eTaskConditionType, int>();
    /// <summary>
    /// Lifetime totals, holding only the main task's condition types when GetGlobalData seeds them,
    /// plus any key a later event adds.
    /// </summary>
    private Dictionary<TaskData.eTaskConditionType, int> globalAddUpCondition = new Dictionary<TaskData.eTaskConditionType, int>();
    private List<TaskData.eTaskConditionType> typesOfRunning = new List<TaskData.eTaskConditionType>();
    private List<TaskData.eTaskConditionType_Other> typesOfOther = new List<TaskData.eTaskConditionType_Other>();
    public bool timeReceived = false;
    private int expendMainID = -1;
    private int receiveTaskTime;
    private int receiveFailTime;
    private float timeControl;
    private int loadedLevelId;

    public static TaskAssetManager Instance = null;
    /// <summary>
    /// Lazily read from the level-mode game state while the cached value is 0, so 0 counts as "not
    /// known yet" and is re-read on every access.
    /// </summary>
    int LoadedLevelId
    {
        get
        {
            if (loadedLevelId == default(int))
            {
                G_LevelMode le = (G_LevelMode)GameFlow.Instance.GetState(StateType.LevelMode);
                loadedLevelId = le.NowLevelId;
            }
            return loadedLevelId;
        }
        set
        {
            loadedLevelId = value;
        }
    }
    /// <summary>
    /// Resolves the main task as the one whose ID is one above SaveDataManager.CurrentMainID
    /// (CurrentMainID 3 gives ID 4). Past the end of the chain it falls back to the last main task.
    /// Setting null forces a fresh lookup.
    /// </summary>
    private TaskData MainTask
    {
        get
        {
            if (mainTask == null)
            {
                mainTask = _MainTaskList.Find(c => c.ID == (SaveDataManager.CurrentMainID + 1));
                if (mainTask == null)
                    mainTask = _MainTaskList[_MainTaskList.Count - 1];
            }
            return mainTask;
        }
        set
        {
            mainTask = value;
        }
    }
    /// <summary>
    /// The active timed slot's task, whose ID is the slot's saved index plus 1. It is cached until
    /// it is set to null, so a slot change needs that reset.
    /// </summary>
    private TaskData TimeTask
    {
        get
        {
            if (timeTask == null)
            {
                timeTask = _TimeTaskList.Find(c => c.ID == (TmpSaveData.getTimeID(TmpSaveData.currentTimeNum) + 1));
            }
            return timeTask;
        }
        set
        {
            timeTask = value;
        }
    }

    /// <summary>
    /// Builds the four daily tasks from the saved indices into _DailyTaskList and caches them until
    /// the property is set to null.
    /// </summary>
    private List<TaskData> DailyTask
    {
        get
        {
            if (dailyTask == null)
            {
                dailyTask = new List<TaskData>();
                for (int i = 0; i < 4; i++)
                {
                    dailyTask.Add(_DailyTaskList[TmpSaveData.getDailyID(i)]);
                }
            }
            return dailyTask;
        }
        set
        {
            dailyTask = value;
        }
    }

    /// <summary>
    /// Daily lookups pass an index, and the task with ID equal to index + 1 is matched. For
    /// example, getDailyID 2 selects _DailyTaskList[2], and CurrentDaily(2) finds the task with ID
    /// 3 among the four. The result is null if no daily slot holds it.
    /// </summary>
    private TaskData CurrentDaily(int ID)
    {
        return DailyTask.Find(c => c.ID == (ID + 1));
    }
    /// <summary>
    /// Clears the per-run counters before a new run and resets the three progress-tip flags, so
    /// OnCheckingShowProgress can show its tips again.
    /// </summary>
    public void RemoveAllShotcondition()
    {
        if (oneShotCondition != null)
        {
            ArrayList keys = new ArrayList();
            foreach (TaskData.eTaskConditionType key in oneShotCondition.Keys)
            {
                keys.Add(key);
            }
            for (int i = 0; i < keys.Count; ++i)
            {
                TaskData.eTaskConditionType key = (TaskData.eTaskConditionType)keys[i];
                if (oneShotCondition.ContainsKey(key))
                    oneShotCondition.Remove(key);
            }
        }
        oneShotCondition.Clear();
        showedTip = new bool[3];
    }

	/// <summary>
	/// Sets the singleton and subscribes before any Start runs, so events raised by other
	/// components during startup are not missed.
	/// </summary>
	void Awake () 
	{
        Instance = this;
        GlobalEvent.Instance.Subscribe("Task_Condition_Change", OnEvent);
        GlobalEvent.Instance.Subscribe("Task_Condition_Change_Other", OnEvent);
        GlobalEvent.Instance.Subscribe("Task_Level_Mode", OnEvent);
	}

    /// <summary>
    /// Order matters: tasks and condition types must exist before the timer's first tick, because
    /// that tick can already call taskReceive.
    /// </summary>
    void Start() 
    {
        initialAllItems();
        initialConditionTypes();
        InvokeRepeating("timeOnline", 0f, 1);
    }

    /// <summary>
    /// Runs once per second. onlineTime grows by 5 on every fifth tick, so it stays a multiple of 5
    /// and hits 600 and 1800 exactly. That opens slot 0 at about ten minutes and slot 1 at about
    /// thirty, but only while no slot is active (-1).
    /// </summary>
    void timeOnline()
    {
        timeControl++;     
        if ((TmpSaveData.onlineTime == 600f && TmpSaveData.currentTimeNum == -1))
        {
            TmpSaveData.currentTimeNum = 0;
            UIManager.UIEventNotify(UIEventType.NotifyTimeTaskChanged, true);
            taskReceive();
        }
        if (TmpSaveData.onlineTime == 1800f && TmpSaveData.currentTimeNum == -1 )
        {
            TmpSaveData.currentTimeNum = 1;
            UIManager.UIEventNotify(UIEventType.NotifyTimeTaskChanged, true);
            taskReceive();
        }
        // The thresholds are checked before this increment, so a slot opens on the tick after
        // onlineTime reaches the value.
        if (timeControl % 5 == 0)
            TmpSaveData.onlineTime += 5;
        // Countdown for an open timed slot. The UI is told the seconds left each tick. When the
        // limit is reached, the slot is dropped back to -1 and progress tracking for it stops.
        if (startControl)
        { 
            timeGetting++;
            UIManager.UIEventNotify(UIEventType.ShowTaskTimeout, timeFailing - timeGetting);
            if (timeGetting >= timeFailing)
            {
                TmpSaveData.currentTimeNum = -1;
                UIManager.UIEventNotify(UIEventType.NotifyTimeTaskChanged, false);
                startControl = false;
                hasTimeTaskInfo = false;
            }
        }
    }
    /// <summary>
    /// timeFailing is the slot's limit in ticks, timeGetting the ticks used so far, and
    /// startControl whether the countdown runs.
    /// </summary>
    float timeFailing;
    float timeGetting;
    bool startControl=false;
    /// <summary>
    /// Starts tracking the slot chosen in currentTimeNum. FailTime must be an integer string,
    /// because int.Parse throws otherwise.
    /// </summary>
    void taskReceive()
    {
        // The slot's own task and saved progress are taken, not those cached from an earlier slot.
        TimeTask = null;
        timeTaskProgressCache = TmpSaveData.getTimeProgress(TmpSaveData.getTimeID(TmpSaveData.currentTimeNum));
        timeFailing=  int.Parse(TimeTask.FailTime);
        timeGetting = 0;
        hasTimeTaskInfo = true;
        startControl = true;
    }

    /// <summary>
    /// Leaves no timed slot active once the manager is gone.
    /// </summary>
    void OnDestroy()
    {
        GlobalEvent.Instance.Unsubscribe("Task_Condition_Change", OnEvent);
        GlobalEvent.Instance.Unsubscribe("Task_Condition_Change_Other", OnEvent);
        GlobalEvent.Instance.Unsubscribe("Task_Level_Mode", OnEvent);

        TmpSaveData.currentTimeNum = -1;
    }

    /// <summary>
    /// Splits the task data by type. Entries of any other type are ignored.
    /// </summary>
    void initialAllItems()
    {
        AllTaskList = DataFileManager.Instance.GetData<GameCommon.TaskData>("TaskList");
        foreach (GameCommon.TaskData tData in AllTaskList)
        {
            if (tData.TaskType == TaskData.eTaskType.Main)
            {
                _MainTaskList.Add(tData);
            }
            else if (tData.TaskType == TaskData.eTaskType.Daily)
            {
                _DailyTaskList.Add(tData);
            }
            else if (tData.TaskType == TaskData.eTaskType.Time)
            {
                _TimeTaskList.Add(tData);
            }
        }
    }

    /// <summary>
    /// Lists every enum value once, so the later per-type loops cover all condition kinds.
    /// </summary>
    void initialConditionTypes()
    {
        //initial RunningTask eTaskConditionType
        foreach (TaskData.eTaskConditionType t in System.Enum.GetValues(typeof(TaskData.eTaskConditionType)))
        {
            typesOfRunning.Add(t);
        }

        //initial Other eTaskConditionType
        foreach (TaskData.eTaskConditionType_Other t in System.Enum.GetValues(typeof(TaskData.eTaskConditionType_Other)))
        {
            typesOfOther.Add(t);
        }
    }
   
    /// <summary>
    /// Reloads the period totals from TmpSaveData, keyed by the enum name. The Clear before it
    /// keeps Add from throwing on a second call.
    /// </summary>
    public void GetTmpData()
    {
        addUpCondition.Clear();
        foreach (TaskData.eTaskConditionType type in typesOfRunning)
        {
            addUpCondition.Add(type, TmpSaveData.getSavaData(type.ToString()));
        }
    }
    /// <summary>
    /// Prepares the caches for a run. Each of the main task's condition types is seeded with the
    /// one saved value SaveDataManager.TmpPara. Daily tracking is unlocked once GuideProgress
    /// passes 4. The RunOverMeter and GetPoints baselines are stored here, because OnEvent adds
    /// each run's latest value to them.
    /// </summary>
    public void GetGlobalData()
    {
        globalAddUpCondition.Clear();
        foreach (TaskData.eTaskConditionType type in typesOfRunning)
        {
            if (MainTask.Condition.ContainsKey(type))
            {
                globalAddUpCondition.Add(type, SaveDataManager.TmpPara);
            }
        }

        hasUnlockDailyTask = SaveDataManager.GuideProgress > 4 ? true : false;
        mainTaskProgressCache = SaveDataManager.MainTaskProgress;
        for (int i = 0; i < dailyTaskProgressCache.Length; ++i)
        {
            Debuger.LogError("current:" + i + " ,progress :" + TmpSaveData.getDailyProgress(TmpSaveData.getDailyID(i)));
            dailyTaskProgressCache[i] = TmpSaveData.getDailyProgress(TmpSaveData.getDailyID(i));
        }

        // The timed progress is loaded only while a slot is open; -1 means none.
        if (TmpSaveData.currentTimeNum != -1)
        {
            timeTaskProgressCache = TmpSaveData.getTimeProgress(TmpSaveData.getTimeID(TmpSaveData.currentTimeNum));
        }

        hasOverRudedMeter = TmpSaveData.getSavaData(TaskData.eTaskConditionType.RunOverMeter.ToString());
        hasOverRunedMeters = SaveDataManager.GetSavaData("TASK:" + TaskData.eTaskConditionType.RunOverMeter.ToString());
        hasGetedPoint = TmpSaveData.getSavaData(TaskData.eTaskConditionType.GetPoints.ToString());
        hasGetedPoints = SaveDataManager.GetSavaData("TASK:" + TaskData.eTaskConditionType.GetPoints.ToString());
    }
    int hasOverRunedMeters = default(int);
    int hasOverRudedMeter = default(int);
    int hasGetedPoints = default(int);
    int hasGetedPoint = default(int);

    public float mainTaskProgressCache = 0;
    float timeTaskProgressCache = 0;
    float[] dailyTaskProgressCache = new float[4] {0,0,0,0};
    bool hasUnlockDailyTask = default(bool);
    bool[] showedTip = new bool[3];
    bool hasTimeTaskInfo = default(bool);

    /// <summary>
    /// Dispatches the three subscribed events. Condition changes carry a KeyValuePair of condition
    /// type and amount, and a level change carries the level id as an int.
    /// </summary>
    void OnEvent(string eventId, object para)
    {
      
        if (eventId == "Task_Condition_Change")
        {
            KeyValuePair<TaskData.eTaskConditionType, int> pair = (KeyValuePair<TaskData.eTaskConditionType, int>)para;
           
            if (oneShotCondition.ContainsKey(pair.Key))
            {

                // RunOverMeter and GetPoints report a running value, so the latest one replaces
                // the old. Other kinds report increments and are summed, for example 2 then 3
                // jumps give 5.
                if (pair.Key == TaskData.eTaskConditionType.RunOverMeter || pair.Key == TaskData.eTaskConditionType.GetPoints)
                {
                    oneShotCondition[pair.Key] = pair.Value;
                }
                else
                {
                    oneShotCondition[pair.Key] += pair.Value;
                }
            }
            else
            {
                oneShotCondition.Add(pair.Key, pair.Value);
            }
           
            if (addUpCondition.ContainsKey(pair.Key))
            {
                // For the replaced kinds the period total is the saved baseline plus the latest
                // run value. For example, a baseline of 1000 and an event of 250 give 1250, not a
                // sum of every event.
                if (pair.Key == TaskData.eTaskConditionType.RunOverMeter)
                {
                    addUpCondition[pair.Key] = hasOverRudedMeter + pair.Value;
                }
                else if (pair.Key == TaskData.eTaskConditionType.GetPoints)
                {
                    addUpCondition[pair.Key] = hasGetedPoint + pair.Value;
                }
                else
                {
                    addUpCondition[pair.Key] += pair.Value;
                }
            }
            else
            {
                addUpCondition.Add(pair.Key, pair.Value);
            }
            if (globalAddUpCondition.ContainsKey(pair.Key))
            {
                
                if (pair.Key == TaskData.eTaskConditionType.RunOverMeter)
                {
                    globalAddUpCondition[pair.Key] = hasOverRunedMeters + pair.Value;
                }
                else if (pair.Key == TaskData.eTaskConditionType.GetPoints)
                {
                    globalAddUpCondition[pair.Key] = hasGetedPoints + pair.Value;
                }
                else
                {
                    globalAddUpCondition[pair.Key] += pair.Value;
                }
            }
            else
            {
                globalAddUpCondition.Add(pair.Key, pair.Value);
            }
            // Progress is recomputed after every change, so the caches always reflect the latest
            // counters.
            normalCondition();
           
        }
        else if (eventId == "Task_Level_Mode")
        {
            LoadedLevelId = (int)para;
        }
        else if (eventId == "Task_Condition_Change_Other")
        {
            // These conditions are ignored until GuideProgress passes 4, matching the daily-task
            // unlock in GetGlobalData.
            if (SaveDataManager.GuideProgress <= 4)
                return;
            KeyValuePair<TaskData.eTaskConditionType_Other, int> pair = (KeyValuePair<TaskData.eTaskConditionType_Other, int>)para;
            if (tmpOtherCondition.ContainsKey(pair.Key))
            {
                tmpOtherCondition[pair.Key] += pair.Value;
            }
            else
            {
                tmpOtherCondition.Add(pair.Key, pair.Value);
            }
            otherCondition();
          
        }
	}
    /// <summary>
    /// Turns counters into progress fractions for the main task, the open timed slot and each daily
    /// slot. A task holding a GameOneShot marker counts only this run's values, and others count
    /// accumulated totals. If several condition keys match, the one enumerated last sets the
    /// fraction.
    /// </summary>
    void normalCondition()
    {
        // Main progress moves only while it is below 1 and the loaded level is the main task's
        // level. For example, a Jump requirement of 50 with a lifetime total of 20 gives 0.4.
        if (MainTask != null && mainTaskProgressCache < 1 && LoadedLevelId == MainTask.LevelModeID)
        {
            if (MainTask.Condition.ContainsKey(TaskData.eTaskConditionType.GameOneShot))
            {
             
                foreach (KeyValuePair<TaskData.eTaskConditionType, int> tmpCondition in oneShotCondition)
                {
                    if (MainTask.Condition.ContainsKey(tmpCondition.Key))
                    {
                        mainTaskProgressCache  = ((float)oneShotCondition[tmpCondition.Key] / (float)MainTask.Condition[tmpCondition.Key]);
                    }
                }
            }
            else
            {
                // Keys come from addUpCondition, but the value is read from globalAddUpCondition.
                // That key exists there, because GetGlobalData seeds the main task's types and
                // OnEvent adds any new key to both.
                foreach (KeyValuePair<TaskData.eTaskConditionType, int> tmpCondition in addUpCondition)
                {
                    if (MainTask.Condition.ContainsKey(tmpCondition.Key))
                    {
                        mainTaskProgressCache = ((float)globalAddUpCondition[tmpCondition.Key] / (float)MainTask.Condition[tmpCondition.Key]);
                    }
                }
            }
        }

        // Timed tasks count the period totals rather than lifetime ones, and report progress tips.
        if (hasTimeTaskInfo && timeTaskProgressCache < 1)
        {
            if (TimeTask.Condition.ContainsKey(TaskData.eTaskConditionType.GameOneShot))
            {

                foreach (KeyValuePair<TaskData.eTaskConditionType, int> tmpCondition in oneShotCondition)
                {
                    if (TimeTask.Condition.ContainsKey(tmpCondition.Key))
                    {
                        timeTaskProgressCache = ((float)oneShotCondition[tmpCondition.Key] / (float)TimeTask.Condition[tmpCondition.Key]);
                        OnCheckingShowProgress(TimeTask.Name, oneShotCondition[tmpCondition.Key], TimeTask.Condition[tmpCondition.Key], TaskData.eTaskType.Time);
                    }
                }
            }
            else
            {
                foreach (KeyValuePair<TaskData.eTaskConditionType, int> tmpCondition in addUpCondition)
                {
                    if (TimeTask.Condition.ContainsKey(tmpCondition.Key))
                    {
                        timeTaskProgressCache = ((float)addUpCondition[tmpCondition.Key] / (float)TimeTask.Condition[tmpCondition.Key]);
                        OnCheckingShowProgress(TimeTask.Name, addUpCondition[tmpCondition.Key], TimeTask.Condition[tmpCondition.Key], TaskData.eTaskType.Time);
                    }
                }
            }
        }
        if (hasUnlockDailyTask)
        {
            for (int i = 0; i < 4; ++i)
            {
                // Claimed slots hold -1 and finished ones at least 1, so only slots still in
                // progress are recomputed.
                if (dailyTaskProgressCache[i] < 1 && dailyTaskProgressCache[i] >= 0)
                {
                    TaskData dailyData = CurrentDaily(TmpSaveData.getDailyID(i));
                    if (dailyData.Condition.ContainsKey(TaskData.eTaskConditionType.GameOneShot))
                    {
                        foreach (KeyValuePair<TaskData.eTaskConditionType, int> tmpCondition in oneShotCondition)
                        {
                            if (dailyData.Condition.ContainsKey(tmpCondition.Key))
                            {
                                dailyTaskProgressCache[i] = ((float)oneShotCondition[tmpCondition.Key] / (float)dailyData.Condition[tmpCondition.Key]);
                                OnCheckingShowProgress(dailyData.Name, oneShotCondition[tmpCondition.Key], dailyData.Condition[tmpCondition.Key], TaskData.eTaskType.Daily);
                            }
                        }
                    }
                    else
                    {
                        foreach (KeyValuePair<TaskData.eTaskConditionType, int> tmpCondition in addUpCondition)
                        {
                            if (dailyData.Condition.ContainsKey(tmpCondition.Key))
                            {
                                dailyTaskProgressCache[i] = ((float)addUpCondition[tmpCondition.Key] / (float)dailyData.Condition[tmpCondition.Key]);
                                OnCheckingShowProgress(dailyData.Name, addUpCondition[tmpCondition.Key], dailyData.Condition[tmpCondition.Key], TaskData.eTaskType.Daily);
                            }
                        }
                    }
                    // The saved progress is checked here, not the cache just computed. It reaches
                    // 1 only after otherCondition or SaveData writes it.
                    if ((TmpSaveData.getDailyProgress(TmpSaveData.getDailyID(i)) >= 1))
                    {
                        JavaCommunication.Instance.OnTDEvent("完成每日任务次数", string.Empty);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Handles the non-numeric conditions by writing progress straight into TmpSaveData rather than
    /// into the caches.
    /// </summary>
    void otherCondition()
    {
        if (TimeTask != null)
        {
            // The settlement-point requirement is met only on an exact match of the total, which
            // sets progress to 1.
            if (TimeTask.Condition_Other.ContainsKey(TaskData.eTaskConditionType_Other.SettlementPoint) && tmpOtherCondition.ContainsKey(TaskData.eTaskConditionType_Other.SettlementPoint))
            {
                int tmpTimeTaskConditionValue = TimeTask.Condition_Other[TaskData.eTaskConditionType_Other.SettlementPoint];
                if (tmpOtherCondition[TaskData.eTaskConditionType_Other.SettlementPoint] == tmpTimeTaskConditionValue)
                {
                    TmpSaveData.setTimeProgress(TmpSaveData.getTimeID(TmpSaveData.currentTimeNum), 1);
                }
            }
            if (TimeTask.Condition_Other.ContainsKey(TaskData.eTaskConditionType_Other.RunOverHighscore) && tmpOtherCondition.ContainsKey(TaskData.eTaskConditionType_Other.RunOverHighscore))
            {
                // The target is 85% of the high score. With a high score of 1000 the target is
                // 850, and a total of 425 gives progress 0.5.
                float runOverHighScoreCheck = SaveDataManager.HighScore * 0.85f;
                TmpSaveData.setTimeProgress(TmpSaveData.getTimeID(TmpSaveData.currentTimeNum), tmpOtherCondition[TaskData.eTaskConditionType_Other.RunOverHighscore] / runOverHighScoreCheck);

            }
        }

        for (int i = 0; i < 4; ++i)
        {
            int dailyTaskId = TmpSaveData.getDailyID(i);

            TaskData dailyData = CurrentDaily(dailyTaskId);

            // A slot with progress above 1, or claimed (-1), is skipped; the later slots are still
            // checked.
            if (TmpSaveData.getDailyProgress(dailyTaskId) > 1 || TmpSaveData.getDailyProgress(dailyTaskId) < 0)
            {
                continue;
            }

            // For example, 3 random purchases against a requirement of 5 give 0.6.
            if (dailyData.Condition_Other.ContainsKey(TaskData.eTaskConditionType_Other.BuyRandomItem))
            {
                int dailyTaskConditionValue = dailyData.Condition_Other[TaskData.eTaskConditionType_Other.BuyRandomItem];
             
                TmpSaveData.setDailyProgress(dailyTaskId, (float)TmpSaveData.buyRandomProp / (float)dailyTaskConditionValue);

            }

            // Completed only if the level currently loaded is the level the task names.
            if (dailyData.Condition_Other.ContainsKey(TaskData.eTaskConditionType_Other.PlayInLevelMode) &&
                tmpOtherCondition.ContainsKey(TaskData.eTaskConditionType_Other.PlayInLevelMode)
                && LoadedLevelId == dailyData.Condition_Other[TaskData.eTaskConditionType_Other.PlayInLevelMode])
            {
                TmpSaveData.setDailyProgress(dailyTaskId, 1);
            }

            if (dailyData.Condition_Other.ContainsKey(TaskData.eTaskConditionType_Other.LevelUp))
            {
                if (dailyData.Condition_Other.ContainsKey(TaskData.eTaskConditionType_Other.RoleSelected) && tmpOtherCondition.ContainsKey(TaskData.eTaskConditionType_Other.RoleSelected))
                {
                    int requestRoleId = dailyData.Condition_Other[TaskData.eTaskConditionType_Other.RoleSelected];

                    // A required id of 0 accepts any role.
                    if (requestRoleId == 0)
                        TmpSaveData.setDailyProgress(dailyTaskId, 1);
                    else if (requestRoleId == tmpOtherCondition[TaskData.eTaskConditionType_Other.RoleSelected])
                    {
                        TmpSaveData.setDailyProgress(dailyTaskId, 1);
                    }
                }

                if (dailyData.Condition_Other.ContainsKey(TaskData.eTaskConditionType_Other.PetSelected) && tmpOtherCondition.ContainsKey(TaskData.eTaskConditionType_Other.PetSelected))
                {
                    int requestPetId = dailyData.Condition_Other[TaskData.eTaskConditionType_Other.PetSelected];
                    // A required pet id of 0 accepts any pet.
                    if (requestPetId == 0)
                        TmpSaveData.setDailyProgress(dailyTaskId, 1);
                    else if (requestPetId == tmpOtherCondition[TaskData.eTaskConditionType_Other.PetSelected])
                    {
                        TmpSaveData.setDailyProgress(dailyTaskId, 1);
                    }
                }
            }

            // Feeding a pet or drawing once is enough, so any recorded event completes the task.
            if (dailyData.Condition_Other.ContainsKey(TaskData.eTaskConditionType_Other.PetFeed)
                && tmpOtherCondition.ContainsKey(TaskData.eTaskConditionType_Other.PetFeed))
            {
                TmpSaveData.setDailyProgress(dailyTaskId, 1);
            }

            if (dailyData.Condition_Other.ContainsKey(TaskData.eTaskConditionType_Other.LuckyDraw)
                && tmpOtherCondition.ContainsKey(TaskData.eTaskConditionType_Other.LuckyDraw))
            {
                TmpSaveData.setDailyProgress(dailyTaskId, 1);
            }

            if (dailyData.Condition_Other.ContainsKey(TaskData.eTaskConditionType_Other.PlayGameTimes)
                && tmpOtherCondition.ContainsKey(TaskData.eTaskConditionType_Other.PlayGameTimes))
            {
                TmpSaveData.setDailyProgress(dailyTaskId, ((float)TmpSaveData.playGameTimes / (float)dailyData.Condition_Other[TaskData.eTaskConditionType_Other.PlayGameTimes]));
            }          
        }
    }
    /// <summary>
    /// Shows at most one tip per call, at 25%, 50% and 100% of the maximum. Because of else-if, a
    /// jump straight to full shows the 25% tip first and the others on later calls. For example,
    /// with a maximum of 40 and a count of 40, three calls are needed for all three. The flags are
    /// shared by every task until RemoveAllShotcondition resets them.
    /// </summary>
    void OnCheckingShowProgress(string text,int currentCount, int maxCount,TaskData.eTaskType taskType)
    {
        if (currentCount >= maxCount * 0.25f && !showedTip[0])
        {
            showedTip[0] = true;
            UI_RunningTask.ShowImmediately(text, currentCount, maxCount, taskType);
        }
        else if (currentCount >= maxCount * 0.5f && !showedTip[1])
        {
            UI_RunningTask.ShowImmediately(text, currentCount, maxCount, taskType);
            showedTip[1] = true;
        }
        else if (currentCount >= maxCount && !showedTip[2])
        {
            UI_RunningTask.ShowImmediately(text, currentCount, maxCount, taskType);
            showedTip[2] = true;
        }
    }
    /// <summary>
    /// Call this after a run. Period counters and play count are written only after GuideProgress
    /// passes 5, while lifetime "TASK:" counters are always written. Run values for the main task's
    /// conditions are added to TmpPara, which GetGlobalData later reads as the seed.
    /// </summary>
    public void SaveData()
    {
        if (SaveDataManager.GuideProgress > 5)
            TmpSaveData.playGameTimes++;
        SaveDataManager.PlayGameTimes++;
        foreach (TaskData.eTaskConditionType type in typesOfRunning)
        {
            if (oneShotCondition.ContainsKey(type))
            {
                if (SaveDataManager.GuideProgress > 5)
                    TmpSaveData.setSaveData(type.ToString(), oneShotCondition[type]);

                SaveDataManager.SetSaveData("TASK:" + type.ToString(), oneShotCondition[type]);
                if (MainTask.Condition.ContainsKey(type))
                {
                    SaveDataManager.TmpPara += oneShotCondition[type];
                }
            }
        }

        // Every daily cache is written back, including -1 for claimed slots, so claimed ones stay
        // claimed.
        SaveDataManager.MainTaskProgress = mainTaskProgressCache;
        for (int i = 0; i < dailyTaskProgressCache.Length; ++i)
        {
            Debuger.LogError("current:" + i + " ,progress :" + dailyTaskProgressCache[i]);
            TmpSaveData.setDailyProgress(TmpSaveData.getDailyID(i), dailyTaskProgressCache[i]);
        }

        if (TmpSaveData.currentTimeNum != -1)
        {
            TmpSaveData.setTimeProgress(TmpSaveData.getTimeID(TmpSaveData.currentTimeNum), timeTaskProgressCache);
        }
    }

    /// <summary>
    /// Starts a new task period by clearing the period counters and online time. It then draws 4
    /// distinct daily indices and 2 distinct timed indices and sets all their progress to 0.
    /// </summary>
    public void RestartCondition()
    {
        ClearTmp();
        int[] dailyIds = UtilsScript.Array_RandomNoRepeatElement(_DailyTaskList.Count, 4); //随机若干个数字

        int[] timeIds = UtilsScript.Array_RandomNoRepeatElement(_TimeTaskList.Count, 2);

        for (int i = 0; i < 4; ++i)
        {
            TmpSaveData.setDailyID(i, dailyIds[i]);
        }

        for (int i = 0; i < 2; ++i)
        {
            TmpSaveData.setTimeID(i, timeIds[i]);
        }

        for (int i = 0; i < 4; ++i)
        {
            TmpSaveData.setDailyProgress(TmpSaveData.getDailyID(i), 0);
        }

        for (int i = 0; i < 2; ++i)
        {
            TmpSaveData.setTimeProgress(TmpSaveData.getTimeID(i), 0);
        }
    }

    /// <summary>
    /// Resetting onlineTime makes the 600 and 1800 thresholds in timeOnline count from the new
    /// period.
    /// </summary>
    private void ClearTmp()
    {
        foreach (TaskData.eTaskConditionType type in typesOfRunning)
        {
            TmpSaveData.clearData(type.ToString());
        }

        TmpSaveData.playGameTimes = 0;
        TmpSaveData.onlineTime = 0f;//从任务开始出现时，计算在线时间
    }

    /// <summary>
    /// Grants the task's reward and advances its state. For Daily, id is the task ID, so id - 1 is
    /// its index. Main moves the chain to the next ID and clears its saved counters. Daily marks
    /// the slot -1 (claimed). Time closes the slot.
    /// </summary>
    public void OnCompleteData(TaskData.eTaskType type,int id = -1)
    {
        TaskData task = null;
        switch (type)
        {
            case TaskData.eTaskType.Main:
                task = MainTask;
                break;
            case TaskData.eTaskType.Daily:
                task = CurrentDaily(id-1);
                break;
            case TaskData.eTaskType.Time:
                // The cached field is read directly, so it holds whatever TimeTask last resolved.
                task =timeTask;
                break;
            default:
                task = MainTask;
                break;
        }

        RewardAssetManager.Instance.DrawRewardItem(task.RewardID);
        if (type == TaskData.eTaskType.Main)
        {
            SaveDataManager.CurrentMainID++;
            SaveDataManager.MainTaskProgress = 0;
            SaveDataManager.TmpPara = 0;
            SaveDataManager.TempData = 0;
            SaveDataManager.TempDataMax = 0;
            SaveDataManager.HasRunToEnd = false;
            // Clearing the cached main task makes the next read resolve the ID one higher.
            MainTask = null;
            GlobalEvent.NotifyAchieveChanged(AchieveData.eAchieveConditionType.FinishMainCount, 1);
        }
        else if (type == TaskData.eTaskType.Daily)
        {
            DailyTask = null;
            TmpSaveData.setDailyProgress(id - 1, -1f);
            GlobalEvent.NotifyAchieveChanged(AchieveData.eAchieveConditionType.FinishDailyCount, 1);

        }
        else if (type == TaskData.eTaskType.Time)
        {
            TimeTask = null;
            TmpSaveData.currentTimeNum = -1;
            GlobalEvent.NotifyAchieveChanged(AchieveData.eAchieveConditionType.FinishTimeCount, 1);
        }
    }

    /// <summary>
    /// Builds the string values a task panel shows. Here a daily id is the slot's index
    /// (CurrentDaily adds 1) and a timed id is the slot number. progress_c is read from
    /// SaveDataManager under the bare condition name.
    /// </summary>
    public Dictionary<string, string> SetUIPrams(TaskData.eTaskType type, int id)
    {
        TaskData task = null;
        switch (type)
        {
            case TaskData.eTaskType.Main:
                task = MainTask;
                break;
            case TaskData.eTaskType.Daily:
                task = CurrentDaily(id);
                break;
            case TaskData.eTaskType.Time:
                task =timeTask;
                break;
            default:
                task = MainTask;
                break;
        }

        Dictionary<string, string> uiIndex = new Dictionary<string, string>();

        uiIndex.Add("id", task.ID.ToString());
        uiIndex.Add("type", task.TaskType.ToString());
        uiIndex.Add("name", task.Name);
        uiIndex.Add("details", task.Details);
        uiIndex.Add("description", task.Description);
        uiIndex.Add("rewardid", task.RewardID.ToString());
        uiIndex.Add("direction", GetDirectionUI(task));
        if (task.Condition.Count != 0)
        {
            uiIndex.Add("progress_c", SaveDataManager.GetSavaData(GetCondition(task).Key.ToString()).ToString());
            uiIndex.Add("progress_m", GetCondition(task).Value.ToString());
        }
        else
        {
            uiIndex.Add("progress_c", SaveDataManager.GetSavaData(GetCondition_Other(task).Key.ToString()).ToString());
            uiIndex.Add("progress_m", GetCondition_Other(task).Value.ToString());
        }

        if (type == TaskData.eTaskType.Main)
        {
            // The "button" value is the task's progress as a string, where at least 1 means it can
            // be claimed.
            uiIndex.Add("button", SaveDataManager.MainTaskProgress.ToString());
        }
        else
        {
            uiIndex.Add("button", (type == TaskData.eTaskType.Time ? TmpSaveData.getTimeProgress(TmpSaveData.getTimeID(id)) : TmpSaveData.getDailyProgress(id)).ToString());
        }

        return uiIndex;
    }

    /// <summary>
    /// Skips the GameOneShot marker: when it is present with other entries, the second entry in the
    /// dictionary's enumeration order is returned. An empty Condition throws.
    /// </summary>
    KeyValuePair<TaskData.eTaskConditionType, int> GetCondition(TaskData td)
    {
        if (td.Condition.ContainsKey(GameCommon.TaskData.eTaskConditionType.GameOneShot) && td.Condition.Count > 1)
        {

            return td.Condition.ToList()[1];
        }
        return td.Condition.ToList()[0];
    }

    /// <summary>
    /// With a role or pet filter present, the second entry in enumeration order is taken as the
    /// shown requirement.
    /// </summary>
    KeyValuePair<TaskData.eTaskConditionType_Other, int> GetCondition_Other(TaskData td)
    {
        if (td.Condition_Other.ContainsKey(GameCommon.TaskData.eTaskConditionType_Other.RoleSelected))
        {
            return td.Condition_Other.ToList<KeyValuePair<TaskData.eTaskConditionType_Other, int>>()[1];
        }
        else if (td.Condition_Other.ContainsKey(TaskData.eTaskConditionType_Other.PetSelected))
        {
            return td.Condition_Other.ToList<KeyValuePair<TaskData.eTaskConditionType_Other, int>>()[1];
        }
        return td.Condition_Other.ToList<KeyValuePair<TaskData.eTaskConditionType_Other, int>>()[0];
    }


    /// <summary>
    /// Maps a task's direction to the name of the UI to open. None and unlisted values give an
    /// empty string.
    /// </summary>
    string GetDirectionUI(TaskData td)
    {
        string directionUI = string.Empty;
        switch (td.Direction)
        {
            case TaskData.eDirection.Level:
                directionUI = "UI_LevelMode";
                break;
            case TaskData.eDirection.None:
                break;
            case TaskData.eDirection.Normal:
                directionUI = "UI_Ready";
                break;
            case TaskData.eDirection.Pet:
                directionUI = "UI_Pets";
                break;
            case TaskData.eDirection.Role:
                directionUI = "UI_SelRole";
                break;
            default:
                break;
        }
        return directionUI;
    }
    /// <summary>
    /// Reading this has a side effect: a main task with one condition and RunToEnd 1 is marked
    /// fully done. Claiming also requires HasRunToEnd.
    /// </summary>
    public bool GetMainTaskState
    {
        get
        {
            if (MainTask.Condition.Count == 1 && MainTask.RunToEnd == 1)
                SaveDataManager.MainTaskProgress = 1;
            if (SaveDataManager.MainTaskProgress >= 1 && SaveDataManager.HasRunToEnd)
                return true;
            return false;
        }
    }
    /// <summary>
    /// Same test as GetMainTaskState without the write, so the UI can poll it.
    /// </summary>
    public bool GetMainTaskStateForUI
    {
        get
        {
            if (SaveDataManager.MainTaskProgress >= 1 && SaveDataManager.HasRunToEnd)
                return true;
            return false;
        }
    }
    /// <summary>
    /// True if any task is ready to claim. Claimed daily slots sit at -1 and do not count.
    /// </summary>
    public bool HasRewardAllItem
    {
        get
        {

            if (SaveDataManager.MainTaskProgress >= 1)
            {
                return true;
            }
            for (int i = 0; i < 4; ++i)
            {
                if (TmpSaveData.getDailyProgress(TmpSaveData.getDailyID(i)) >= 1)
                {
                    return true;
                }
            }
            if (TmpSaveData.getTimeProgress(TmpSaveData.getTimeID(TmpSaveData.currentTimeNum)) >= 1)
                return true;

            return false;
        }
    }

    /// <summary>
    /// Returns the first main task tied to the level, or null if none is.
    /// </summary>
    public TaskData GetMainTaskByLevelId(int levelId)
    {
        return _MainTaskList.Find(f => f.LevelModeID == levelId);
    }

}
