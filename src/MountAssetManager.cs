/*
 * Looks up mount rows loaded once in Start and edits the comma-separated unlock string in place.
 * Awake sets the static Instance, and GetMountModel and GetMountSkill need Start to have filled
 * the list before they are used.
 */
using UnityEngine;
using System.Collections.Generic;
using GameCommon;

/// <summary>
/// Mounts ridden in reward mode: models and skills from the MountList table, unlocks kept in
/// SaveDataManager.RideUnlock as one flag per mount id ("1,0" = mount 1 unlocked, mount 2 locked).
/// </summary>
public class MountAssetManager : MonoBehaviour
{
    public static MountAssetManager Instance = null;

    List<MountData> MountDataList = new List<MountData>();   //坐骑表

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        MountDataList = DataFileManager.Instance.GetData<MountData>("MountList");
    }

    MountData GetData(int ID)
    {
        return MountDataList.Find(c => c.ID == ID);
    }

    //坐骑模型文件名
    public string GetMountModel(int ID)
    {
        return GetData(ID).Model;
    }

    //坐骑的两个技能
    public int[] GetMountSkill(int ID)
    {
        MountData data = GetData(ID);
        return new int[] { data.SkillOne, data.SkillTwo };
    }

    //解锁坐骑
    public void ChangeLockState(int ID)
    {
        List<string> flags = new List<string>(SaveDataManager.RideUnlock.Split(','));
        // Pads with locked flags up to the mount id. For example, RideUnlock "1" with ID 3 becomes
        // "1,0,0" before index 2 is set, and it is saved as "1,0,1".
        while (flags.Count < ID)
        {
            flags.Add("0");
        }
        // An already unlocked mount returns before saving, so the unlock achievement counts each
        // mount once.
        if (flags[ID - 1] == "1")
        {
            return;
        }
        flags[ID - 1] = "1";
        SaveDataManager.RideUnlock = string.Join(",", flags.ToArray());
        GlobalEvent.NotifyAchieveChanged(AchieveData.eAchieveConditionType.UnLockRide, 1);
    }

    //加载生成坐骑
    public static GameObject CreateMount(string name, int layer)
    {
        UnityEngine.Object asset = AssetLoader.Instance.LoadAsset(name, AssetLoader.PetPath);

        // A missing asset gives an empty placeholder object rather than null.
        if (asset == null)
        {
            return new GameObject("EmptyMount");
        }

        GameObject mount = UnityEngine.Object.Instantiate(asset) as GameObject;
        UIManager.SetLayerRecursively(mount, layer);
        return mount;
    }
}
