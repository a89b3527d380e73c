/*
 * Provides the process-wide string-keyed event bus, the key names it uses, and helpers that
 * publish task, level and achievement changes. The static constructor builds the single instance,
 * so Instance is never null.
 */
using GameCommon;
using System.Collections.Generic;
/// <summary>
/// Event ids are matched by string value. FramesPerSecond listens for LoadInteractObjects and
/// EnterNewScene.
/// </summary>
public class GlobalEventKey
{
    public const string LoadScene_Ok = "Load_Scene_Ok_G";    
    public const string LoadSceneInteract_Ok = "Event_Load_Scene_Ok_G";
    public const string LoadInteractObjects = "Load_Interact_Objects";
    public const string TaskConditionChange = "Task_Condition_Change";
    public const string TaskConditionChangeOther = "Task_Condition_Change_Other";
    public const string TaskLevelMode = "Task_Level_Mode";
    public const string AchieveConditionChange = "Achieve_Condition_Change";
    public const string PetSkillUsed = "Pet_Skill_Used";
    public const string EnterNewScene = "Enter_New_Scene";
    public const string TravelSpeedUp = "Travel_Speed_Up";
}
public class GlobalEvent : SingleEvent<string>
{  
    private static GlobalEvent _Instance;
    static GlobalEvent()
    {
        _Instance = new GlobalEvent();
    }
    public static GlobalEvent Instance
    {
        get
        {
            return _Instance;
        }
    }

    /// <summary>
    /// Handlers receive para as a KeyValuePair of the condition enum and the int, and must cast it
    /// to that exact type. NotifyLevelMode passes a boxed int instead.
    /// </summary>
    public static void NotifyTaskChanged(TaskData.eTaskConditionType key, int param)
    {
        Instance.Notify(GlobalEventKey.TaskConditionChange, new KeyValuePair<TaskData.eTaskConditionType, int>(key, param));
    }

    public static void NotifyLevelMode(int levelID)
    {
        Instance.Notify(GlobalEventKey.TaskLevelMode, levelID);
    }

    public static void NotyfyTaskChangedOther(TaskData.eTaskConditionType_Other key, int param)
    {
        Instance.Notify(GlobalEventKey.TaskConditionChangeOther, new KeyValuePair<TaskData.eTaskConditionType_Other, int>(key, param));
    }

    public static void NotifyAchieveChanged(AchieveData.eAchieveConditionType key, int param)
    {
        Instance.Notify(GlobalEventKey.AchieveConditionChange, new KeyValuePair<AchieveData.eAchieveConditionType, int>(key, param));
    }
}
