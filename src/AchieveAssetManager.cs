using UnityEngine;
using System.Collections.Generic;
using GameCommon;

/// <summary>
/// Achievements (AchieveList table). Each has MaxType stages: stage n (SaveDataManager
/// AchieveType, starting at 1) needs n times the table's goal; drawing its reward moves to the next
/// stage. Progress (0..1 of the stage) is kept under SaveDataManager's AchieveProgress keys; -1
/// means every stage is drawn.
/// </summary>
public class AchieveAssetManager : MonoBehaviour
{
    public static AchieveAssetManager Instance = null;

    /// <summary> 成就阶段数 </summary>
    public const int MaxType = 3;

    List<AchieveData> AchieveDataList = new List<AchieveData>();   //成就表

    void Awake()
    {
        Instance = this;
        GlobalEvent.Instance.Subscribe(GlobalEventKey.AchieveConditionChange, OnEvent);
    }

    void Start()
    {
        AchieveDataList = DataFileManager.Instance.GetData<AchieveData>("AchieveList");
    }

    void OnDestroy()
    {
        GlobalEvent.Instance.Unsubscribe(GlobalEventKey.AchieveConditionChange, OnEvent);
    }

    void OnEvent(string eventId, object para)
    {
        KeyValuePair<AchieveData.eAchieveConditionType, int> pair = (KeyValuePair<AchieveData.eAchieveConditionType, int>)para;
        // These arrive as the value reached (distance and score of this run, intimacy step), the
        // rest as increments.
        bool reached = pair.Key == AchieveData.eAchieveConditionType.RunOverMeter
            || pair.Key == AchieveData.eAchieveConditionType.GetScore
            || pair.Key == AchieveData.eAchieveConditionType.GetIntimatePetByParam;

        foreach (AchieveData data in AchieveDataList)
        {
            if (!data.Condition.ContainsKey(pair.Key) || data.Condition[pair.Key] <= 0)
            {
                continue;
            }
            int type = SaveDataManager.GetAchieveType(data.ID);
            float progress = SaveDataManager.GetAchieveProgress(data.ID);
            if (type > MaxType || progress >= 1)
            {
                continue;
            }
            int goal = data.Condition[pair.Key] * type;
            // Increments are added as whole counts, so that the goal reached gives exactly 1.
            progress = reached ? Mathf.Max(progress, (float)pair.Value / goal) : (Mathf.RoundToInt(progress * goal) + pair.Value) / (float)goal;
            SaveDataManager.SetAchieveProgress(data.ID, Mathf.Min(progress, 1f));
        }
    }

    //结算时保存
    public void SetSaveAchieveData()
    {
        PlayerPrefs.Save();
    }

    public int GetListCount()
    {
        return AchieveDataList.Count;
    }

    public string GetName(int index)
    {
        return AchieveDataList[index].Name;
    }

    public string GetDetails(int index)
    {
        return AchieveDataList[index].Details;
    }

    public int GetRewardID(int index)
    {
        return AchieveDataList[index].RewardID;
    }

    //阶段 1..MaxType, MaxType+1 when every stage is drawn
    public int GetType(int index)
    {
        return SaveDataManager.GetAchieveType(AchieveDataList[index].ID);
    }

    //进度 0..1, -1 when every stage is drawn
    public float GetProgress(int index)
    {
        int ID = AchieveDataList[index].ID;
        if (SaveDataManager.GetAchieveType(ID) > MaxType)
        {
            return -1;
        }
        return SaveDataManager.GetAchieveProgress(ID);
    }

    //领取奖励
    public void DrawReward(int index)
    {
        if (GetProgress(index) < 1)
        {
            return;
        }
        AchieveData data = AchieveDataList[index];
        RewardAssetManager.Instance.DrawRewardItem(data.RewardID);
        SaveDataManager.SetAchieveType(data.ID, SaveDataManager.GetAchieveType(data.ID) + 1);
        SaveDataManager.SetAchieveProgress(data.ID, 0);
    }

    //是否有可领取的成就
    public bool HasRewardAllItem
    {
        get
        {
            for (int i = 0; i < AchieveDataList.Count; i++)
            {
                if (GetProgress(i) >= 1)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
