/*
 * Loads four pet tables from DataFileManager in Start (pets, foods, level rows, evolve rows) and
 * answers queries by combining those rows with per-pet progress kept in SaveDataManager: level,
 * intimacy, desired foods, chosen evolve skills and the pet in each of three slots. Derived stats
 * such as cooldown, duration, score and coin bonus and evolve skill totals start from table bases,
 * are scaled by level and intimacy, then rounded by formatting to text and parsing back. Upgrade,
 * Feed and Evolve drive the progression cycle. Upgrade writes the next level, reseeds desired
 * foods from that level's row and opens the evolve state. Feed counts desired foods down, and
 * Evolve records a skill and closes the state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using GameCommon;

/// <summary>
/// Scene component that also acts as a static access point; Awake overwrites Instance, so the most
/// recently awakened copy is the one other code reaches.
/// </summary>
public class PetAssetManager : MonoBehaviour
{
    /// <summary>
    /// 虚拟等级 如果其不为0,则使用虚拟等级
    /// </summary>
    public int VirtualPetLevel;

    /// <summary>
    /// Null until this component's Awake runs; code reading it from another object's Awake depends
    /// on Unity's unspecified Awake order.
    /// </summary>
    public static PetAssetManager Instance = null;

    /// <summary>
    /// Numbered from 1 so GetSystemNameByID can cast a pet ID straight to a name; an ID outside 1
    /// to 3 yields an unnamed enum value, not an error.
    /// </summary>
    public enum PetSystemName
    {
        Penguin = 1,
        Wolf ,
        Cat ,
    }

    /// <summary>
    /// These empty lists only serve until Start replaces all four with DataFileManager results;
    /// most lookups before then find nothing.
    /// </summary>
    List<PetData> PetDataList = new List<PetData>();       //动物自身属性表
    List<PetFoodData> PetFoodDataList = new List<PetFoodData>();   //食物属性表
    List<PetLevelProData> PetLevelDataList = new List<PetLevelProData>();  //宠物升级属性表
    List<PetEvolveData> PetEvolveDataList = new List<PetEvolveData>();   //宠物进化数据表

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // All four tables must be loaded before PetDataInitialize, because its loops take their
        // bounds from these lists' counts.
        PetDataList = DataFileManager.Instance.GetData<PetData>("Pet");
        PetFoodDataList = DataFileManager.Instance.GetData<PetFoodData>("PetFoodList");
        PetLevelDataList = DataFileManager.Instance.GetData<PetLevelProData>("PetLevelList");
        PetEvolveDataList = DataFileManager.Instance.GetData<PetEvolveData>("PetEvolveList");

        PetDataInitialize();
    }

    //宠物数据初始化
    public void PetDataInitialize()
    {
        // Runs once per save: the flag is 0 on a fresh save and set to 1 at the end, so later
        // starts leave progress untouched.
        if (SaveDataManager.PetDataInit == 0)
        {
            // Slots 1 to 3 are cleared to 0, the value GetPetState and GetData treat as no pet.
            for (int Pos = 1; Pos < 4; Pos++)
            {
                SaveDataManager.SetPetInPos(Pos, 0);
            }

            // Pet IDs are taken as 1 through the pet table's row count, so a three-row table
            // resets IDs 1, 2 and 3.
            for (int Pet = 1; Pet < PetDataList.Count + 1; Pet++)
            {
                SaveDataManager.SetPetLevel(Pet, 0);

                // The bound is the level table's row count; each index serves both as a food ID
                // for the shared food counts and as this pet's desired-food key.
                for (int Food = 1; Food < PetLevelDataList.Count + 1; Food++)
                {
                    SaveDataManager.SetFoodCount(Food, 0);
                    SaveDataManager.SetDesiredFood(Pet, Food, 0);
                }

                // Clears evolve slots 1 through the evolve table's row count, the same range
                // GetPetEvolved scans later.
                for (int Action = 1; Action < PetEvolveDataList.Count + 1; Action++)
                {
                    SaveDataManager.SetPetSkill(Pet, Action, 0, 0);
                }
            }
            SaveDataManager.PetDataInit = 1;
        }
    }

    public PetSystemName GetSystemNameByID(int ID)
    {
        return (PetSystemName)ID;
    }

    /// <summary>
    /// 获取上场宠物表现加成
    /// </summary>
    /// <returns></returns>
    public float GetScoreAddtion()
    {
        // Slot 3 holds the pet whose bonus applies. If the evolve dictionary lacks the score key,
        // List.Find returns a default pair whose Value is 0, so the result is just the base bonus.
        int mountID = GetPetIDInPos(3);
        float baseVlue = GetScoreAddtion(mountID);
        float petResultEvolveValue = GetEvolveSkills(mountID).ToList().Find
            (pet => pet.Key == PetEvolveData.EvolveSkill.E_ScoreAddtion).Value;
        return baseVlue + petResultEvolveValue;
    }

    /// <summary>
    /// 获取出场宠物金币加成
    /// </summary>
    /// <returns></returns>
    public float GetCoinAddtion()
    {
        // Same slot-3 lookup as the score bonus; a pet with no coin evolve skill yields 0 through
        // the default pair.
        int mountID = GetPetIDInPos(3);
        return GetEvolveSkills(mountID).ToList().Find
               (pet => pet.Key == PetEvolveData.EvolveSkill.E_CoinAddtion).Value;
    }

    /// <summary>
    /// 按照类型获取宠物ID

    /// </summary>
    /// <param name="PetType">宠物类型</param>
    /// <returns></returns>
    public List<int> GetDataIDS(PetType PetType)
    {
        // IDs come back in table order; a type with no pets gives an empty list, not null.
        List<int> ids = new List<int>();

        foreach (PetData Pet in PetDataList.FindAll(c => c.PType == PetType))
        {
            ids.Add(Pet.ID);
        }

        return ids;
    }

    //获取宠物基础属性表
    public PetData GetData(int ID)
    {
        // ID 0 means an empty slot and gets a blank PetData without searching. An unknown nonzero
        // ID returns null from Find, so callers that read a field need a known ID.
        if (ID == 0)
        {
            return new PetData();
        }

        return PetDataList.Find(c => c.ID == ID);
    }

    //获取宠物食物属性表
    public PetFoodData GetFoodData(int ID)
    {
        // Foods have no separate ID column here: the match is on the numeric FoodType, so ID must
        // equal that enum value. An unknown value returns null.
        return PetFoodDataList.Find(c => (int )c.FType  == ID);
    }

    //获取宠物升级属性表
    public PetLevelProData GetPetLevelData(int ID, int Level)
    {
        // Null when this pet has no row for that level; GetUpgradeFoods and GetUpgradeFoodsCount
        // check for that.
        return PetLevelDataList.Find(c => c.PetID == ID && c.PetLevel == Level);
    }

    //获取宠物升级表
    public PetLevelProData GetPetLevelData(int ID)
    {
        // Uses GetPetLevel, so VirtualPetLevel also picks the row. It is null when the current
        // level has no row, and CanEvolve and Upgrade read a field from the result.
        return PetLevelDataList.Find(c => c.PetID == ID && c.PetLevel == GetPetLevel(ID));
    }

    //获取宠物进化属性表
    public PetEvolveData GetEvolveData(int ID, string Relate = "0")
    {
        // RelateID is compared as text against what GetLastEvolved produces: "0" when nothing is
        // evolved, otherwise "slot,skill". The default "0" therefore selects the row for a pet
        // with no evolutions.
        return PetEvolveDataList.Find(c => c.PetID == ID && c.RelateID == Relate);
    }

    //依照宠物ID获取进化属性表
    public PetEvolveData GetEvolveData(int ID, int GroupID)
    {
        // GroupID is the evolve row's own ID, which is also the slot index Evolve stores the
        // choice under, so saved slots map back to rows.
        return PetEvolveDataList.Find(c => c.PetID == ID && c.ID == GroupID);
    }

    //获取宠物特有属性------------------------------

    //获取宠物名字
    public string GetName(int ID)
    {
        // Names are read from the save rather than the table, since NameSetting writes them there.
        return SaveDataManager.GetPetName(ID);
    }

    public int GetMaxLevel(int ID)
    {
        return GetData(ID).MaxLevel;
    }

    //获取宠物描述
    public string GetDescription(int ID)
    {
        return GetData(ID).PetDesc;
    }

    //获取宠物类型
    public PetType GetPetType(int ID)
    {
        return GetData(ID).PType;
    }

    public PetSkillType GetSkillType(int ID)
    {
        return GetData(ID).SkillType;
    }

    //获取宠物价格
    public KeyValuePair<PetFoodData.CostType, int> GetCostPrice(int ID)
    {
        PetFoodData.CostType costType = GetData(ID).CType;
        int price = GetData(ID).Price;

        return new KeyValuePair<PetFoodData.CostType, int>(costType, price);
    }

    //获取宠物技能数据
    public float GetSkillData(int ID)
    {
        // Returns the table's SkillBaseData unchanged; scaling by level and intimacy for the score
        // bonus is done in GetScoreAddtion(int).
        float First = 0;

        float Second = GetData(ID).SkillBaseData;

        return First + Second;
    }

    //获取宠物技能冷却时间
    public float GetSkillCoolDown(int ID)
    {
        float coolDown = GetData(ID).SkillCoolDown;
        // A zero base means no timed skill, and 0 is returned before level or intimacy can make it
        // nonzero.
        if (coolDown == 0)
        {
            return 0;
        }
        // Each level above 1 takes one off: base 10 at level 4 gives 10 - 3 = 7.
        coolDown += (GetPetLevel(ID) - 1) * -1;
        // Raw intimacy over 10 times 0.01 is a fraction, so 300 points give 0.3 and the cooldown
        // grows by 30%: 7 becomes 9.1.
        float intimate = SaveDataManager.GetPetIntimate(ID) / 10f * 0.01f;
        coolDown += coolDown * intimate;

        // Formatting with F2 and parsing back rounds to two decimals; both calls use the current
        // culture, so the text round-trips.
        return float .Parse (coolDown.ToString("F2"));
    }

    //获取宠物技能持续时间
    public float GetSkillDuration(int ID)
    {
        float duration = GetData(ID).SkillDuration;
        if (duration == 0)
        {
            return 0;
        }
        // Mounts gain 0.2 per level above 1 and other types 0.1: base 5 at level 3 gives 5.4 for a
        // mount and 5.2 otherwise.
        if (GetPetType(ID) == PetType.Mount)
        {
            duration += (GetPetLevel(ID) - 1) * 0.2f;
        }
        else
        {
            duration += (GetPetLevel(ID) - 1) * 0.1f;
        }
        // Same intimacy scaling as the cooldown: 5.4 with 200 raw points becomes 5.4 * 1.2 = 6.48.
        float intimate = SaveDataManager.GetPetIntimate(ID) / 10f * 0.01f;
        duration += duration * intimate;

        return float.Parse(duration.ToString("F2"));
    }

    //获取表现加成
    public float GetScoreAddtion(int ID)
    {
        // Only PropertyAddtion pets have a base score bonus; every other type returns 0. Base 0.1
        // at level 5 becomes 0.1 + 4 * 0.005 = 0.12, and with 500 raw intimacy 0.12 * 1.05 =
        // 0.126, rounded to 0.13.
        if (GetPetType(ID) == PetType.PropertyAddtion)
        {
            float bonus = GetSkillData(ID);
            //根据等级加成
            bonus += (GetPetLevel(ID) - 1) * 0.005f;
            //根据亲密度加成
            float intimate = SaveDataManager.GetPetIntimate(ID) / 10f * 0.01f;
            bonus += bonus *intimate;

            return float.Parse(bonus.ToString("F2"));
        }
        return 0;
    }

    //获取技能列表
    public List<string> GetSkillList(int ID)
    {
        // Builds display lines from the evolve skill totals. Skill pets always get one entry,
        // which stays empty if the skill type is not FullScreenClearMonster. Mount pets always get
        // two entries, and other pets get one entry per bonus present. Evolved cooldown and
        // duration replace the base lines rather than appearing beside them.
        Dictionary<PetEvolveData.EvolveSkill, float> skillLIst = GetEvolveSkills(ID);
        List<string > DescList = new List<string>();

        string temp = string.Empty;

        if (GetPetType(ID) == PetType.Skill)
        {
            if (GetSkillType(ID) == PetSkillType.FullScreenClearMonster)
            {
                temp += "冰破星辰";
                if (!skillLIst.ContainsKey(PetEvolveData.EvolveSkill.E_CoolDown))
                {
                    temp += "\n\n" + GetBaseSkillCoolDownDesc(ID);
                }
                else
                {
                    // The literal codes 1, 2, 4 and 10 are cast back to EvolveSkill inside
                    // GetSkillDescription, so each must equal the numeric value of the key read
                    // beside it.
                    temp += "\n" + GetSkillDescription(1, skillLIst[PetEvolveData.EvolveSkill.E_CoolDown], ID);
                }
                if (!skillLIst.ContainsKey(PetEvolveData.EvolveSkill.E_Duration))
                {
                    temp +="\n" +GetBaseSkillDurationDesc(ID);
                }
                else
                {
                    temp += "\n" + GetSkillDescription(2, skillLIst[PetEvolveData.EvolveSkill.E_Duration], ID);
                }
                if (skillLIst.ContainsKey(PetEvolveData.EvolveSkill.E_CollectGem))
                {
                    temp += "\n" + GetSkillDescription(4, skillLIst[PetEvolveData.EvolveSkill.E_CollectGem], ID);
                }
                if (skillLIst.ContainsKey(PetEvolveData.EvolveSkill.E_StartEnergyFull))
                {
                    temp +="\n" +GetSkillDescription(10, skillLIst[PetEvolveData.EvolveSkill.E_StartEnergyFull], ID);
                }
            }

            
            DescList.Add(temp);
            temp = string.Empty;
        }
        else if(GetPetType(ID) == PetType.Mount)
        {
            // The first mount entry is filled only once the sprint skill has been chosen;
            // otherwise an empty string is still added, keeping the list at two entries.
            if (skillLIst.ContainsKey(PetEvolveData.EvolveSkill.E_RideAndSprint))
            {
                temp += "神风闪电";
                if (!skillLIst.ContainsKey(PetEvolveData.EvolveSkill.E_CoolDown))
                {
                    temp += "\n\n" + GetBaseSkillCoolDownDesc(ID);
                }
                else
                {
                    temp += "\n\n" + GetSkillDescription(1, skillLIst[PetEvolveData.EvolveSkill.E_CoolDown], ID);
                }
                if (!skillLIst.ContainsKey(PetEvolveData.EvolveSkill.E_Duration))
                {
                    temp += "\n"+GetBaseSkillDurationDesc(ID);
                }
                else
                {
                    temp += "\n" + GetSkillDescription(2, skillLIst[PetEvolveData.EvolveSkill.E_Duration], ID);
                }
                if (skillLIst.ContainsKey(PetEvolveData.EvolveSkill.E_CollectGem))
                {
                    temp += "\n"+GetSkillDescription(4, skillLIst[PetEvolveData.EvolveSkill.E_CollectGem], ID);
                }   
                if(skillLIst.ContainsKey(PetEvolveData.EvolveSkill.E_StartEnergyFullAndRealeyes))
                {
                    temp+="\n开局能量槽满";
                }
            }
            
            DescList.Add(temp);
            temp = string.Empty;
            // The second mount entry stays empty unless the combined energy-and-eyes skill was
            // chosen.
            if (skillLIst.ContainsKey(PetEvolveData.EvolveSkill.E_StartEnergyFullAndRealeyes))
            {
                temp += "真实之眼";
            }
            DescList.Add(temp);
            temp = string.Empty;
        }
        else
        {
            // The score line appears only for ScoreAddtion skill types, while the coin, gem and
            // triple-jump lines depend only on which evolve keys exist.
            if (GetSkillType(ID) == PetSkillType.ScoreAddtion)
            {
                if (!skillLIst.ContainsKey(PetEvolveData.EvolveSkill.E_ScoreAddtion))
                {
                    temp = "表现加成" + (GetScoreAddtion(ID) * 100) + "%";
                    DescList.Add(temp);
                }
                else
                {
                    // The evolved total and the base bonus are both fractions, so their sum is
                    // multiplied by 100 before the percent sign.
                    temp = "表现加成" + ((skillLIst[PetEvolveData.EvolveSkill.E_ScoreAddtion]
                   + GetScoreAddtion(ID))*100) + "%";
                    DescList.Add(temp);
                }
            }
            if (skillLIst.ContainsKey(PetEvolveData.EvolveSkill.E_CoinAddtion))
            {
                temp = "金币加成" + skillLIst[PetEvolveData.EvolveSkill.E_CoinAddtion] * 100 + "%";
                DescList.Add(temp);
            }
            if (skillLIst.ContainsKey(PetEvolveData.EvolveSkill.E_CollectGemAddtion))
            {
                temp = "宝石增加量" + skillLIst[PetEvolveData.EvolveSkill.E_CollectGemAddtion];
                DescList.Add(temp);
            }
            if (skillLIst.ContainsKey(PetEvolveData.EvolveSkill.E_AddJump3))
            {
                temp = "三段跳" ;
                DescList.Add(temp);
            }
            temp = string.Empty;
        }

        return DescList;
    }

    //技能描述
    //持续技能------------------------------
    string GetBaseSkillDurationDesc(int ID)
    {
        // Formats the live computed value, so level, intimacy and VirtualPetLevel all show in the
        // text.
        return string.Format("持续时间{0}秒", GetSkillDuration(ID));
    }
    //冷却技能------------------------------
    string GetBaseSkillCoolDownDesc(int ID)
    {
        return string.Format("技能回复{0}秒", GetSkillCoolDown(ID));
    }
    //技能名称
    public string GetSkillName(int ID)
    {
        return GetData(ID).SkillName;
    }

    //获取宠物模型文件名
    public string GetModel(int ID)
    {
        // Level 0 uses the base model. At or past MaxLevel the row for MaxLevel - 1 is used, so
        // the level table needs rows up to that level. Otherwise the current level's row is used.
        // With MaxLevel 5: level 0 gives the base model, level 3 row 3, and level 5 row 4.
        int Level = GetPetLevel(ID);
        int MaxLevel = GetMaxLevel(ID);

        if (Level >= MaxLevel)
        {
            return GetPetLevelData(ID, MaxLevel - 1).Model;
        }
        if (Level < 1)
        {
            return GetData(ID).Model;
        }
        return GetPetLevelData(ID, Level).Model;
    }

    //获取宠物Sprite模型文件名
    public string GetSpriteModel(int ID)
    {
        // Always the base table model, whatever the level, unlike GetModel.
        return GetData(ID).Model;
    }

    //获取升级饲养所需炫酷的材料
    public int GetUpgradeFoodsCount(int ID)
    {
        // Sums the food amounts required by the current level's row; 0 when the row is missing,
        // which GetLevelProgress reads as no progress.
        int Count = 0;
        if (GetPetLevelData(ID, GetPetLevel(ID)) != null)
        {
            foreach (KeyValuePair<PetFoodData.FoodType, int> i in GetPetLevelData(ID, GetPetLevel(ID)).UpgradeFoods)
            {
                Count += i.Value;
            }
        }
        return Count;
    }

    //获取升级饲养食物
    public Dictionary<PetFoodData.FoodType, int> GetUpgradeFoods(int ID)
    {
        // Null when the current level has no row; GetDesiredFoods and Upgrade use that null to
        // skip food work.
        if (GetPetLevelData(ID, GetPetLevel(ID)) != null)
        {
            return GetPetLevelData(ID, GetPetLevel(ID)).UpgradeFoods;
        }
        else return null;
    }

    //获取期望食物
    public Dictionary<PetFoodData.FoodType, int> GetDesiredFoods(int ID)
    {
        // Keys come from the level row's required foods and values from the saved remaining
        // amounts, so the two line up key for key. The result is null rather than empty when there
        // is no row.
        Dictionary<PetFoodData.FoodType, int> DesiredFoods = new Dictionary<PetFoodData.FoodType, int>();

        if (GetUpgradeFoods(ID) == null)
        {
            return null;
        }
        else
        {
            foreach (KeyValuePair<PetFoodData.FoodType, int> i in GetUpgradeFoods(ID))
            {
                DesiredFoods.Add(i.Key, SaveDataManager.GetDesiredFood(ID, (int)i.Key));
            }
        }
        return DesiredFoods;
    }

    //获取进化进度
    public float GetLevelProgress(int ID)
    {
        // Progress is 1 minus remaining over required: 3 required and 1 still desired gives 1 -
        // 0.333 = 0.67. Remaining amounts are summed over food IDs 1 through the food table's
        // count, which must cover every FoodType used in the level rows.
        int Count = GetUpgradeFoodsCount(ID);
        if (Count == 0)
        {
            return 0;
        }

        int DesireEatCount = 0;
        for (int Food = 1; Food < PetFoodDataList.Count + 1; Food++)
        {
            if (SaveDataManager.GetDesiredFood(ID, Food) != 0)
            {
                DesireEatCount += SaveDataManager.GetDesiredFood(ID, Food);
            }
        }

        float progress = 1 - ((float)DesireEatCount/ (float)Count);
        return float.Parse(progress.ToString("F2"));
    }

    //获取食物消耗类型
    public PetFoodData.CostType GetFoodCostType(int ID)
    {
        // ID is the numeric FoodType, as in GetFoodData; this getter and the next two need a known
        // type.
        return GetFoodData(ID).CType;
    }

    //获取食物价格
    public int GetFoodPrice(int ID)
    {
        return GetFoodData(ID).Price;
    }

    //获取食物名称
    public string GetFoodName(int ID)
    {
        return GetFoodData(ID).Name;
    }

    //获取食物描述
    public string GetFoodDescription(int ID)
    {
        return GetFoodData(ID).Description;
    }

    //获取食物数量
    public int GetFoodCount(int ID)
    {
        // Food counts are a shared inventory keyed only by food, not by pet.
        return SaveDataManager.GetFoodCount(ID);
    }

    //获取宠物等级
    public int GetPetLevel(int ID)
    {
        if (VirtualPetLevel != 0)
        {
            return VirtualPetLevel;
        }

        return SaveDataManager.GetPetLevel(ID);
    }

    /// <summary>
    /// 获取宠物亲密度
    /// </summary>
    /// <param name="ID"></param>
    /// <returns></returns>
    public float GetPetIntimate(int ID)
    {
        // Dividing by 1000 gives the same ratio the internal formulas use (raw over 10 times
        // 0.01), so 300 points read as 0.3. SetPetIntimate compares this rounded value to its
        // thresholds.
        float intimate = SaveDataManager.GetPetIntimate(ID) / 1000f;

        return float.Parse(intimate.ToString("F2"));
    }

    //获取宠物进化参数
    public float GetEvolveParam(int ID, int GroupID, int SkillID, bool Addtion = false)
    {
        // The pet must have a row with this ID, and SkillID must be one of that row's skill keys.
        // Addtion returns a tenth of the stored value, used for preview text.
        PetEvolveData evolveData = GetEvolveData(ID, GroupID);
        float value = evolveData.EvolveSkills[(PetEvolveData.EvolveSkill)SkillID];

        if (Addtion)
        {
            return value * 0.1f;
        }
        return value;
    }

    /// <summary>
    /// 已经完成的进化
    /// </summary>
    /// <param name="ID">需要查询的进化表ID</param>

    /// <returns>返回该宠物所有的已进化类型，并返回一个用Key进化属性类型 ID为进化表ID</returns>
    public List<KeyValuePair<int, int>> GetPetEvolved(int ID)
    {
        // Keeps nonzero saved choices as pairs of slot and skill, sorted by slot, so the last
        // element is the most recent slot.
        List<KeyValuePair<int, int>> evolved = new List<KeyValuePair<int, int>>();

        for (int i = 1; i < PetEvolveDataList.Count + 1; i++)
        {
            int skillId = SaveDataManager.GetPetSkill(ID, i);
            if (skillId != 0)
            {
                evolved.Add(new KeyValuePair<int, int>(i, skillId));
            }
        }

        return evolved.OrderBy(c => c.Key).ToList();
    }

    //取出最后一次进化的进化属性
    public string GetLastEvolved(int ID)
    {
        // Slot 2 holding skill 5 gives "2,5". With no evolutions the result is "0", which is the
        // text GetEvolveData(int, string) matches against RelateID.
        List<KeyValuePair<int, int>> evolved = GetPetEvolved(ID);
        if (evolved.Count == 0)
        {
            return "0";
        }

        KeyValuePair<int, int> last = evolved[evolved.Count - 1];
        return last.Key.ToString() + "," + last.Value.ToString();
    }

    //取出进化项
    public Dictionary<PetEvolveData.EvolveSkill, int> GetEvolvingSkills(int ID)
    {
        // Lists the options for the next evolution: every skill key of the row related to the last
        // choice, each mapped to that row's ID, which is the group to pass to Evolve. A row must
        // exist whose RelateID equals the last choice.
        Dictionary<PetEvolveData.EvolveSkill, int> skills = new Dictionary<PetEvolveData.EvolveSkill, int>();

        string LastEvolved = GetLastEvolved(ID);
        foreach (KeyValuePair<PetEvolveData.EvolveSkill, float> i in GetEvolveData(ID, LastEvolved).EvolveSkills)
        {
            skills.Add(i.Key, GetEvolveData(ID, LastEvolved).ID);
        }
        return skills;
    }

    //进化属性文字描述
    public string GetSkillDescriptionForEvolve(int ID, int GID, int SkillID, bool Addtion = false)
    {
        // Picks a template by skill. Templates with a placeholder receive the parameter, and those
        // with a percent sign show it times 100, so a stored 0.2 shows as 20. Templates without a
        // placeholder are returned as they are.
        float param = GetEvolveParam(ID, GID, SkillID, Addtion);
        string Desc = string.Empty;
        switch ((PetEvolveData.EvolveSkill)SkillID)
        {
            case PetEvolveData.EvolveSkill.E_AddJump3:
                {
                    Desc = "三段跳技能";
                    break;
                }
            case PetEvolveData.EvolveSkill.E_CoinAddtion:
                {
                    Desc = "金币加成{0}%";
                    break;
                }
            case PetEvolveData.EvolveSkill.E_CollectGem:
                {
                    Desc = "宝石回复技能{0}秒";
                    break;
                }
            case PetEvolveData.EvolveSkill.E_CollectGemAddtion:
                {
                    Desc = "增加积攒宝石增长量{0}";
                    break;
                }
            case PetEvolveData.EvolveSkill.E_CoolDown:
                {
                    Desc = "技能回复时间{0}";
                    break;
                }
            case PetEvolveData.EvolveSkill.E_Duration:
                {
                    Desc = "技能持续时间{0}";
                    break;
                }
            case PetEvolveData.EvolveSkill.E_RideAndSprint:
                {
                    Desc = "冲刺技能";
                    break;
                }
            case PetEvolveData.EvolveSkill.E_ScoreAddtion:
                {
                    Desc = "表现加成{0}%";
                    break;
                }
            case PetEvolveData.EvolveSkill.E_StartEnergyFull:
                {
                    Desc = "开局释放技能";
                    break;
                }
            case PetEvolveData.EvolveSkill.E_StartEnergyFullAndRealeyes:
                {
                    Desc = "开局释放技能与真实之眼";
                    break;
                }
            default:
                Desc = string.Empty;
                break;
        }
        if (Desc.Contains("{"))
        {
            if (Desc.Contains("%"))
            {
                return string.Format(Desc, param*100);
            }
            return string.Format(Desc, param);
        }
        return Desc;
    }

    //技能描述
    //param = Skill主键,对应的数据
    public string GetSkillDescription(int SkillID, float Param, int ID = 0)
    {
        // Unlike the evolve preview, cooldown and duration lines show resulting totals: the
        // computed cooldown minus Param, or the computed duration plus Param. That is why ID
        // matters for those two; a cooldown of 9.1 with Param 2 shows 7.1.
        switch ((PetEvolveData.EvolveSkill)SkillID)
        {
            case PetEvolveData.EvolveSkill.E_AddJump3:
                {
                    return "三段跳技能";
                }
            case PetEvolveData.EvolveSkill.E_CoinAddtion:
                {
                    return string.Format("金币加成{0}%", Param*100);
                }
            case PetEvolveData.EvolveSkill.E_CollectGem:
                {
                    return string.Format("宝石回复技能{0}秒", Param);
                }
            case PetEvolveData.EvolveSkill.E_CollectGemAddtion:
                {
                    return string.Format("增加宝石增长量{0}", Param);
                }
            case PetEvolveData.EvolveSkill.E_CoolDown:
                {
                    return string.Format("技能回复{0}秒", GetSkillCoolDown(ID) - Param);
                }
            case PetEvolveData.EvolveSkill.E_Duration:
                {
                    return string.Format("持续时间{0}秒", GetSkillDuration(ID) + Param);
                }
            case PetEvolveData.EvolveSkill.E_RideAndSprint:
                {
                    return "冲刺技能";
                }
            case PetEvolveData.EvolveSkill.E_ScoreAddtion:
                {
                    return string.Format("表现加成{0}%", Param * 100);
                }
            case PetEvolveData.EvolveSkill.E_StartEnergyFull:
                {
                    return "开局释放技能";
                }
            case PetEvolveData.EvolveSkill.E_StartEnergyFullAndRealeyes:
                {
                    return "开局释放技能";
                }
            default:
                return string.Empty;
        }
    }

    //获取宠物进化技能
    //根据ID
    public Dictionary<PetEvolveData.EvolveSkill, float> GetEvolveSkills(int ID)
    {
        // The first pick of each skill goes to tempListBig, where it is scaled by level and
        // intimacy and then rounded. Later picks of the same skill go to addtion raw, and the two
        // are summed at the end.
        Dictionary<PetEvolveData.EvolveSkill, float> Result = new Dictionary<PetEvolveData.EvolveSkill, float>();

        Dictionary<PetEvolveData.EvolveSkill, float> tempListBig = new Dictionary<PetEvolveData.EvolveSkill, float>();
        Dictionary<PetEvolveData.EvolveSkill, float> addtion = new Dictionary<PetEvolveData.EvolveSkill, float>();

        List<KeyValuePair<int, int>> evolvedSkills = GetPetEvolved(ID);

        if (evolvedSkills == null)
        {
            return new Dictionary<PetEvolveData.EvolveSkill, float>();
        }

        // Each pair is a slot and a skill; the slot doubles as the evolve row ID for reading the
        // parameter.
        foreach (KeyValuePair<int, int> Evolve in evolvedSkills)
        {
            float param = GetEvolveParam(ID, Evolve.Key, Evolve.Value, false);
            if (tempListBig.ContainsKey((PetEvolveData.EvolveSkill)Evolve.Value))
            {
                if (addtion.ContainsKey((PetEvolveData.EvolveSkill)Evolve.Value))
                {
                    addtion[(PetEvolveData.EvolveSkill)Evolve.Value] += param;
                }
                else
                {
                    addtion.Add((PetEvolveData.EvolveSkill)Evolve.Value, param);
                }
            }
            else
            {
                tempListBig.Add((PetEvolveData.EvolveSkill)Evolve.Value, param);
            }
        }

        //获取Keys的枚举
        List<PetEvolveData.EvolveSkill> Keys = new List<PetEvolveData.EvolveSkill>
            (tempListBig.Keys);

        foreach (PetEvolveData.EvolveSkill Keycode in Keys)
        {
            int Level = GetPetLevel(ID);
            // Each case's target key equals Keycode, so every scaled case multiplies its entry by
            // (1 + intimate); 200 raw points turn a cooldown bonus of 2 into 2.4.
            float intimate = SaveDataManager.GetPetIntimate(ID) / 10 * 0.01f;//亲密度转换率



            switch (Keycode)
            {
                case PetEvolveData.EvolveSkill.E_CoolDown:
                    {
                        tempListBig[PetEvolveData.EvolveSkill.E_CoolDown] += tempListBig[Keycode] * intimate;
                        break;
                    }
                case PetEvolveData.EvolveSkill.E_Duration:
                    {
                        tempListBig[PetEvolveData.EvolveSkill.E_Duration] += tempListBig[Keycode] * intimate;
                        break;
                    }
                case PetEvolveData.EvolveSkill.E_RideAndSprint:
                    {
                        break;
                    }
                case PetEvolveData.EvolveSkill.E_CollectGem:
                    {
                        tempListBig[PetEvolveData.EvolveSkill.E_CollectGem] += tempListBig[Keycode] * intimate;
                        break;
                    }
                case PetEvolveData.EvolveSkill.E_StartEnergyFullAndRealeyes:
                    {
                        break;
                    }
                case PetEvolveData.EvolveSkill.E_ScoreAddtion:
                    {
                        // Star is the current level minus the level SaveDataManager records for
                        // this skill's first pick; 7 - 3 = 4 adds 0.02 before the intimacy scale.
                        int Star = Level - SaveDataManager.GetSkillFirstLevel(ID, (int)Keycode);

                        tempListBig[PetEvolveData.EvolveSkill.E_ScoreAddtion] += Star * 0.005f;
                        tempListBig[PetEvolveData.EvolveSkill.E_ScoreAddtion] += tempListBig[Keycode] * intimate;
                        break;
                    }
                case PetEvolveData.EvolveSkill.E_CoinAddtion:
                    {
                        int Star = Level - SaveDataManager.GetSkillFirstLevel(ID, (int)Keycode);

                        tempListBig[PetEvolveData.EvolveSkill.E_CoinAddtion] += Star * 0.005f;
                        tempListBig[PetEvolveData.EvolveSkill.E_CoinAddtion] += tempListBig[Keycode] * intimate;
                        break;
                    }
                case PetEvolveData.EvolveSkill.E_CollectGemAddtion:
                    {
                        int Star = Level - SaveDataManager.GetSkillFirstLevel(ID, (int)Keycode);

                        // Gem growth gains ten times the per-star step of the score and coin
                        // bonuses: 4 stars add 0.2.
                        tempListBig[PetEvolveData.EvolveSkill.E_CollectGemAddtion] += Star * 0.05f;
                        tempListBig[PetEvolveData.EvolveSkill.E_CollectGemAddtion] += tempListBig[Keycode] * intimate;

                        break;
                    }
                case PetEvolveData.EvolveSkill.E_AddJump3:
                    {
                        break;
                    }
                case PetEvolveData.EvolveSkill.E_StartEnergyFull:
                    {
                        break;
                    }
                default:
                    break;
            }
        }

        // Traced through the rule below: a score value of 0.1 plus 0.02 from stars, times 1.2 for
        // intimacy, is 0.144. Its first decimal is 1, so it is kept to one decimal and becomes
        // 0.1.
        foreach (PetEvolveData.EvolveSkill i in Keys)
        {
            // Rounding depends on the first decimal digit: a nonzero digit keeps one decimal, a
            // zero keeps two. For 1.25 the digit is 2, so the value becomes 1.3 (or 1.2, depending
            // on midpoint rounding); for 0.05 it is 0, so it stays 0.05; 12.5 keeps 12.5.
            if (tempListBig[i].ToString().Length > 1)
            {
                if ((int)(tempListBig[i] * 10) % 10 != 0)
                {
                    tempListBig[i] = float.Parse(tempListBig[i].ToString("F1"));
                }
                else
                {
                    tempListBig[i] = float.Parse(tempListBig[i].ToString("F2"));
                }
            }
        }

        // Result starts empty, so this loop only adds; the next loop puts repeat picks on top.
        // Score picked twice at 0.1 and 0.05 yields the scaled, rounded first value plus 0.05.
        foreach (KeyValuePair<PetEvolveData.EvolveSkill, float> j in tempListBig)
        {
            if (Result.ContainsKey(j.Key))
            {
                Result[j.Key] += j.Value;
            }
            else
            {
                Result.Add(j.Key, j.Value);
            }
        }
        foreach (KeyValuePair<PetEvolveData.EvolveSkill, float> j in addtion)
        {
            if (Result.ContainsKey(j.Key))
            {
                Result[j.Key] += j.Value;
            }
            else
            {
                Result.Add(j.Key, j.Value);
            }
        }
        return Result;
    }

    //宠物装备
    //宠物属性----------------------------------
    //获取宠物编号
    public int GetPetIDInPos(int PosID)
    {
        // 0 means the slot is empty. Slot 3 is the one the score and coin bonus getters read.
        return SaveDataManager.GetPetInPos(PosID);
    }

    //宠物装备><
    public bool GetPetState(int PosID, int PetID)
    {
        // True only when the slot is occupied by exactly PetID; an empty slot is false even when
        // PetID is 0.
        int Pos = GetPetIDInPos(PosID);

        if (Pos != 0)
        {
            if (Pos == PetID)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    //是否满足落地跳跃条件
    public bool IsGround(int PetID)
    {
        // Pet 0 is rejected before any table lookup; otherwise any nonzero IsGround value in the
        // table counts as true.
        if (PetID == 0)
        {
            return false;
        }

        int isGround = GetData(PetID).IsGround;

        if (isGround == 0)
        {
            return false;
        }
        return true ;
    }

    //进化相关--------------------------

    //是否达到进化条件//选择数

    public bool CanEvolve(int ID)
    {
        // Both the current level row's Evolve value and the saved evolve state must be nonzero.
        // Upgrade sets the state from that row and Evolve clears it, so one choice is allowed per
        // qualifying upgrade. The current level needs a row.
        int Choosen = GetPetLevelData(ID).Evolve;

        if (Choosen == 0)
        {
            return false;

        }

        if (SaveDataManager.GetEvolveState(ID) == 0)
        {
            return false;

        }
        return true;
    }

    //已经进化的次数
    public int EvolveChoosen(int ID)
    {
        // Returns the saved evolve state: the level row's Evolve value after Upgrade, and 0 after
        // Evolve.
        return SaveDataManager.GetEvolveState(ID);
    }

    //进化等级
    public int GetEvolveLevel(int ID)
    {
        // Starts at 1 and adds one for each of this pet's level rows at or below the current level
        // whose Evolve is at least 1. With rows 2 and 5 evolvable, level 6 gives 3.
        int lev = 1;

        PetLevelDataList.ForEach(pet =>
        {
            if (pet.PetID == ID && pet.PetLevel <= GetPetLevel(ID) && pet.Evolve >= 1)
            {
                lev++;
            }
        });

        return lev;
    }

    //修改宠物名字
    public void NameSetting(int ID, string Name)
    {
        SaveDataManager.SetPetName(ID, Name);
    }

    //技能亲密度-------------升级、下降亲密度、
    public void SetPetIntimate(int ID, int Type)
    {
        // Type sets the raw gain: 1 for type 1, 0 for type 2, a quarter point for types 3 and 4,
        // and the initial 1 for any other type.
        float alter = 1f;//设置升阶亲密度影响

        switch (Type)
        {
            //喂食
            case 1:
                {
                    alter = 1f;
                    break;
                }
            //升级
            case 2:
                {
                    alter = 0f;
                    break;
                }
            case 3:
                {
                    alter = 0.25f;
                    break;
                }
            case 4:
                {
                    alter = 0.25f;
                    break;
                }
            default:
                break;
        }

        float intimate = SaveDataManager.GetPetIntimate(ID);

        // The raw total is saved before the checks, which read it back through GetPetIntimate.
        SaveDataManager.SetPetIntimate(ID, alter + intimate);


        // Comparisons use the value rounded to two places. Every raw total from 300 through 304
        // reads as 0.3, so the 30 notification fires on each of those steps.
        if (GetPetIntimate(ID) == 0.3f)
        {
            //宠物达到30阶
            GlobalEvent.NotifyAchieveChanged(AchieveData.eAchieveConditionType.GetIntimatePetByParam, 30);
        }
        else if (GetPetIntimate(ID) == 0.5f)
        {
            //宠物达到50阶
            GlobalEvent.NotifyAchieveChanged(AchieveData.eAchieveConditionType.GetIntimatePetByParam, 50);
        }
        else if (GetPetIntimate(ID) == 1.0f)
        {
            //宠物达到100阶
            GlobalEvent.NotifyAchieveChanged(AchieveData.eAchieveConditionType.GetIntimatePetByParam, 100);
        }
    }

    //宠物阶级管理
    //升级宠物
    public void Upgrade(int ID, int Level = -1)
    {
        //参数不为空Ps:修改
        if (Level != -1)
        {
            // An explicit Level is written directly and sends the unlock achievement, skipping the
            // max-level check and the intimacy call, but still reseeding foods and evolve state
            // below.
            SaveDataManager.SetPetLevel(ID, Level);
            GlobalEvent.NotifyAchieveChanged(AchieveData.eAchieveConditionType.UnLockPet, 1);
        }
        else
        {
            int currentLevel = GetPetLevel(ID);

            // Past MaxLevel nothing changes. Reaching MaxLevel sends the level-cap achievement and
            // returns before desired foods and evolve state are set.
            if (currentLevel + 1 <= GetMaxLevel(ID))
            {
                SaveDataManager.SetPetLevel(ID, currentLevel + 1);
                if (currentLevel + 1 >= GetMaxLevel(ID))
                {
                    GlobalEvent.NotifyAchieveChanged(AchieveData.eAchieveConditionType.PetLevelcapCount, 1);
                    return;
                }
            }
            else
            {
                return;
            }
            //亲密度惩罚
            if (currentLevel != 0)
            {
                SetPetIntimate(ID, 2);
            }
        }
        //生成期望食物

        if (GetUpgradeFoods(ID) != null)
        {

            // Saved desired entries for food IDs 1 through the food table's count are deleted
            // first, so foods the new level does not require leave nothing behind. The required
            // amounts then become the new desired amounts.
            for (int i = 1; i < PetFoodDataList.Count + 1; i++)
            {
                SaveDataManager.FoodKeyDelete(ID, i);
            }

            foreach (KeyValuePair<PetFoodData.FoodType, int> i in GetUpgradeFoods(ID))
            {
                SaveDataManager.SetDesiredFood(ID, (int)i.Key, i.Value);
            }
        }


        //设置可以进化

        SaveDataManager.SetEvolveState(ID, GetPetLevelData(ID).Evolve);
    }

    //更改期望
    public void Feed(int ID, PetFoodData.FoodType Type, int Count)
    {
        // Lowers the desired amount by Count, floored at 0: desired 3 fed 5 leaves 0. Inventory is
        // not touched here; FoodCountChanged handles that.
        int desired = SaveDataManager.GetDesiredFood(ID, (int)Type);
        int remaining = desired - Count;
        if (remaining < 0)
        {
            remaining = 0;
        }
        SaveDataManager.SetDesiredFood(ID, (int)Type, remaining);

        // Every feed adds intimacy as type 1, one raw point, whether or not the food was still
        // desired.
        SetPetIntimate(ID, 1);
    }

    //进化
    public void Evolve(int ID, int GID, int SkillID, bool Ignore = false)
    {
        // Ignore skips recording a skill, but the evolve state is cleared either way, closing the
        // choice. A recorded pick stores the current level alongside it.
        if (!Ignore)
        {
            SaveDataManager.SetPetSkill(ID, GID, SkillID, GetPetLevel(ID));
        }
        SaveDataManager.SetEvolveState(ID, 0);
    }

    //道具管理
    //食物变化
    public void FoodCountChanged(PetFoodData.FoodType ID, int Count, bool Change = false)
    {
        // False adds Count to the stored amount, and a negative Count subtracts; true overwrites
        // it with Count. No lower bound is applied.
        if (!Change)
        {
            SaveDataManager.SetFoodCount((int)ID, GetFoodCount((int)ID) + Count);
        }
        else
        {
            SaveDataManager.SetFoodCount((int)ID, Count);
        }
    }

    //宠物管理

    //更换出战宠物
    public void ChangePet(int PosID, int PetID)
    {
        // Writes only when the slot does not already hold PetID; other slots are not checked for
        // the same pet.
        if (!GetPetState(PosID, PetID))
        {
            SaveDataManager.SetPetInPos(PosID, PetID);
        }
    }

    //加载生成宠物

    public static GameObject CreatPet(string name, int layer, bool useInGame = false)
    {
        GameObject pet;

        UnityEngine.Object asset = null;

        // UI use loads the prefab named with a "ui_" prefix, while game use loads the bare name
        // from the same folder.
        if (!useInGame)
        {
            asset = AssetLoader.Instance.LoadAsset("ui_" + name, "Prefabs/Pets/");
        }
        else
        {
            asset = AssetLoader.Instance.LoadAsset(name, "Prefabs/Pets/");
        }
       

        if (asset == null)
        {
            // A missing asset returns a new empty object named EmptyPet instead of null.
            return new GameObject("EmptyPet");
        }

        // The clone has no parent, so setting localPosition puts it at the world origin. It is
        // turned 180 degrees about Y and handed to UIManager.SetLayerRecursively with the given
        // layer.
        pet =  UnityEngine.Object.Instantiate(asset) as GameObject;
        pet.transform.localPosition = new Vector3(0f,0f,0f );
        pet.transform.eulerAngles = new Vector3(0, 180f ,0 );
        UIManager.SetLayerRecursively(pet, layer);
        return pet;
    }
}
