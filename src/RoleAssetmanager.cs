using UnityEngine;
using System.Collections.Generic;
using GameCommon;

/// <summary>
/// Roles: model names from the Role table, levels kept in SaveDataManager (Grace/Joe/AiJi/YeShou
/// level keys), level-up prices from RoleLevelData, and the role bonuses, which grow with the level.
/// </summary>
public class RoleAssetmanager : MonoBehaviour
{
    public static RoleAssetmanager Instance = null;

    List<RoleData> RoleDataList = new List<RoleData>();                 //人物表(含服装)
    List<RoleLevelProData> RoleLevelDataList = new List<RoleLevelProData>();   //人物升级表

    /// <summary>
    /// The bonuses each role has, by role id 1-4; a role gets 0 for a bonus it lacks.
    /// </summary>
    static readonly string[][] RolePros =
    {
        new string[0],
        new string[] { "Score", "Magnetic", "Protection", "GhostDrug" },     //Grace
        new string[] { "Coin", "StartAndSpeed", "Protection", "GhostDrug" }, //JOE
        new string[] { "Coin", "Score", "TouchCoin", "Magnetic" },           //哎吉
        new string[] { "Coin", "Score", "StartAndSpeed", "GhostDrug" },      //野兽
    };

    /// <summary> 每级增加的道具时间(秒) </summary>
    const float SecondsPerLevel = 1f;
    /// <summary> 每级增加的金币/表现加成 </summary>
    const float AdditionPerLevel = 0.02f;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        RoleDataList = DataFileManager.Instance.GetData<RoleData>("Role");
        RoleLevelDataList = DataFileManager.Instance.GetData<RoleLevelProData>("RoleLevelData");
    }

    /// <summary>
    /// 模型名; id is a role id (1-4) or an outfit id (up to 16)
    /// </summary>
    public string GetRoleData(int ID)
    {
        RoleData data = RoleDataList.Find(c => c.ID == ID);
        if (data == null)
        {
            Debuger.Log("Not Find Role=" + ID);
            return string.Empty;
        }
        return data.Model;
    }

    //获取当前等级, 0 = not unlocked
    public int GetRoleLevel(int ID)
    {
        switch (ID)
        {
            case 1:
                return SaveDataManager.GraceLevel;
            case 2:
                return SaveDataManager.JoeLevel;
            case 3:
                return SaveDataManager.AiJiLevel;
            case 4:
                return SaveDataManager.YeShouLevel;
            default:
                return 0;
        }
    }

    //等级上限: one above the highest level that has a level-up price
    public int GetLevelUpper(int ID)
    {
        int upper = 0;
        foreach (RoleLevelProData data in RoleLevelDataList)
        {
            upper = Mathf.Max(upper, data.RoleLevel);
        }
        return upper + 1;
    }

    //升级货币类型 1 金币 2 钻石, 0 = no price for this level
    public int GetLevelupPaytype(int ID)
    {
        RoleLevelProData data = RoleLevelDataList.Find(c => c.RoleLevel == GetRoleLevel(ID));
        return data == null ? 0 : data.LevelUpType;
    }

    //升级价格
    public int GetLevelUpCoin(int ID)
    {
        RoleLevelProData data = RoleLevelDataList.Find(c => c.RoleLevel == GetRoleLevel(ID));
        return data == null ? 0 : data.LevelUpNum;
    }

    //人物升级
    public void LevelUp(int ID)
    {
        int level = GetRoleLevel(ID) + 1;
        if (level > GetLevelUpper(ID))
        {
            return;
        }
        switch (ID)
        {
            case 1:
                SaveDataManager.GraceLevel = level;
                break;
            case 2:
                SaveDataManager.JoeLevel = level;
                break;
            case 3:
                SaveDataManager.AiJiLevel = level;
                break;
            case 4:
                SaveDataManager.YeShouLevel = level;
                break;
            default:
                return;
        }
        if (level == GetLevelUpper(ID))
        {
            GlobalEvent.NotifyAchieveChanged(AchieveData.eAchieveConditionType.RoleLevelcapCount, 1);
        }
    }

    float GetPro(int ID, string pro, float perLevel)
    {
        if (ID < 1 || ID >= RolePros.Length || System.Array.IndexOf(RolePros[ID], pro) < 0)
        {
            return 0;
        }
        return GetRoleLevel(ID) * perLevel;
    }

    //表现加成
    public float RoleScoreAddition(int ID)
    {
        return GetPro(ID, "Score", AdditionPerLevel);
    }

    //金币加成
    public float RoleCoinAddition(int ID)
    {
        return GetPro(ID, "Coin", AdditionPerLevel);
    }

    //吸铁石时间加成
    public float GetMagneticPro(int ID)
    {
        return GetPro(ID, "Magnetic", SecondsPerLevel);
    }

    //护盾时间加成
    public float GetProtectionPro(int ID)
    {
        return GetPro(ID, "Protection", SecondsPerLevel);
    }

    //幽灵药剂时间加成
    public float GetGhostDrugPro(int ID)
    {
        return GetPro(ID, "GhostDrug", SecondsPerLevel);
    }

    //开局加速时间加成
    public float GetStartAndSpeedPro(int ID)
    {
        return GetPro(ID, "StartAndSpeed", SecondsPerLevel);
    }

    //点金时间加成
    public float GetTouchCoinPro(int ID)
    {
        return GetPro(ID, "TouchCoin", SecondsPerLevel);
    }
}
