/*
 * Keeps the RewardList rows loaded in Start and turns them into save-data changes. DrawRewardItem
 * adds each reward of one row to its SaveDataManager counter, and GetLevelReward picks one row
 * from a level's chest band and grants it through DrawRewardItem. GetBalanceData scores the
 * current run from GameFlow's OneTurnData and banks its takings. Awake sets the static Instance,
 * and every lookup needs Start to have filled the list first.
 */
using UnityEngine;
using System.Collections.Generic;
using GameCommon;

/// <summary>
/// Rewards of tasks, achievements and level chests (RewardList table), the run score, and the
/// banking of a run's takings at its end.
/// </summary>
public class RewardAssetManager : MonoBehaviour
{
    public static RewardAssetManager Instance = null;

    /// <summary>
    /// Level n's chest draws one of the rows n*ChestRewardID+1 .. n*ChestRewardID+99.
    /// </summary>
    const int ChestRewardID = 100;

    List<RewardData> RewardDataList = new List<RewardData>();   //奖励表

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        RewardDataList = DataFileManager.Instance.GetData<RewardData>("RewardList");
    }

    //奖励内容; an unknown id gives an empty list
    public Dictionary<RewardData.eRewardType, int> GetRewardList(int ID)
    {
        RewardData data = RewardDataList.Find(c => c.ID == ID);
        // An unknown id returns a fresh empty dictionary, so DrawRewardItem grants nothing for it.
        // A found row hands back its own RewardList dictionary, not a copy.
        if (data == null)
        {
            return new Dictionary<RewardData.eRewardType, int>();
        }
        return data.RewardList;
    }

    //发放奖励
    public void DrawRewardItem(int ID)
    {
        foreach (KeyValuePair<RewardData.eRewardType, int> item in GetRewardList(ID))
        {
            switch (item.Key)
            {
                case RewardData.eRewardType.Coin:
                    SaveDataManager.CoinCount += item.Value;
                    break;
                case RewardData.eRewardType.Diamond:
                    SaveDataManager.DiamondCount += item.Value;
                    break;
                case RewardData.eRewardType.Power:
                    SaveDataManager.BloodCount += item.Value;
                    break;
                case RewardData.eRewardType.Relay:
                    SaveDataManager.RolerelayProCount += item.Value;
                    break;
                case RewardData.eRewardType.Ghost:
                    SaveDataManager.GhostDrugProCount += item.Value;
                    break;
                case RewardData.eRewardType.Sprint:
                    SaveDataManager.StartAddSpeedProCount += item.Value;
                    break;
                case RewardData.eRewardType.Magnet_Global:
                    SaveDataManager.MagentProoCount += item.Value;
                    break;
                case RewardData.eRewardType.Shiled:
                    SaveDataManager.ProtectionProCount += item.Value;
                    break;
                case RewardData.eRewardType.Luckycoin:
                    SaveDataManager.LuckyCoinCount += item.Value;
                    break;
                default:
                    // Apple(9)..Prawn(15) are the foods 1..7.
                    PetAssetManager.Instance.FoodCountChanged((PetFoodData.FoodType)(item.Key - RewardData.eRewardType.Luckycoin), item.Value);
                    break;
            }
        }
        // Sent once after the whole row is granted, not once per reward.
        UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);
    }

    List<RewardData> GetLevelChests(int levelId)
    {
        // Chest rows of level n are the ids strictly between n*100 and n*100+100. For example,
        // level 3 takes ids 301 to 399, and ids 300 and 400 belong to no chest.
        int first = levelId * ChestRewardID;
        return RewardDataList.FindAll(c => c.ID > first && c.ID < first + ChestRewardID);
    }

    //关卡宝箱可能的奖励
    public Dictionary<RewardData.eRewardType, int> GetLevelRewardList(int levelId)
    {
        Dictionary<RewardData.eRewardType, int> result = new Dictionary<RewardData.eRewardType, int>();
        foreach (RewardData data in GetLevelChests(levelId))
        {
            foreach (KeyValuePair<RewardData.eRewardType, int> item in data.RewardList)
            {
                // A later row overwrites an earlier amount of the same type. The result lists each
                // type a chest could give, with the amount from the last row that holds it.
                result[item.Key] = item.Value;
            }
        }
        return result;
    }

    //开关卡宝箱: draws one chest row at random, grants it and returns its id
    public int GetLevelReward(int levelId)
    {
        List<RewardData> chests = GetLevelChests(levelId);
        if (chests.Count == 0)
        {
            return 0;
        }
        // Random.Range with int bounds excludes the upper bound, so each row in the band is
        // equally likely.
        int ID = chests[Random.Range(0, chests.Count)].ID;
        DrawRewardItem(ID);
        return ID;
    }

    //本局当前得分
    public int CurrentScore()
    {
        SettlementData data = GameFlow.Instance.OneTurnData;
        // For example, 500 meters, 20 coins, 10 silver, 5 copper and 2 monsters give
        // 500+200+50+10+40 = 800 points.
        int point = data.meters + data.coins * 10 + data.silverCoins * 5 + data.copperCoins * 2 + data.monsters * 20;
        // Role, pet and item bonuses add to a base of 1. With bonuses of 0.1 and 0.05, the
        // multiplier is 1.15, and 800 points become 920.
        float addition = 1 + RoleAssetmanager.Instance.RoleScoreAddition(SaveDataManager.CurrentRoleID)
            + PetAssetManager.Instance.GetScoreAddtion() + ItemsAssetManageer.Integralbonus;
        return (int)(point * addition);
    }

    /// <summary>
    /// 结算: banks the run's coins, pet chips and lucky coins, raises the high scores and returns
    /// the figures for the results screens. Call once per run.
    /// </summary>
    public Dictionary<string, int> GetBalanceData()
    {
        SettlementData data = GameFlow.Instance.OneTurnData;
        // Any mode other than Level counts as endless for the separate endless high score.
        bool endless = GameFlow.Instance.mode != GameFlow.GameMode.Level;

        int finalScore = CurrentScore();
        float coinAddition = 1 + RoleAssetmanager.Instance.RoleCoinAddition(SaveDataManager.CurrentRoleID)
            + PetAssetManager.Instance.GetCoinAddtion() + ItemsAssetManageer.Coinbonus;
        // All three coin kinds count once each here, unlike their score weights. For example, 20,
        // 10 and 5 coins with a 1.2 multiplier bank (int)(35*1.2) = 42.
        int goldCoin = (int)((data.coins + data.silverCoins + data.copperCoins) * coinAddition);

        SaveDataManager.CoinCount += goldCoin;
        SaveDataManager.CollectPetchip += data.petDebris;
        SaveDataManager.LuckyCoinCount += data.luckyCoins;

        // HighScore takes the best of every mode, while HighScoreInEndless takes only endless
        // runs.
        if (finalScore > SaveDataManager.HighScore)
        {
            SaveDataManager.HighScore = finalScore;
        }
        if (endless && finalScore > SaveDataManager.HighScoreInEndless)
        {
            SaveDataManager.HighScoreInEndless = finalScore;
        }
        if (data.meters > SaveDataManager.MaxDistance)
        {
            SaveDataManager.MaxDistance = data.meters;
        }
        UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);

        Dictionary<string, int> result = new Dictionary<string, int>();
        result["finalScore"] = finalScore;
        result["finalMeter"] = data.meters;
        // The high score is read after the updates above, so a new record shows as both finalScore
        // and highScore.
        result["highScore"] = endless ? SaveDataManager.HighScoreInEndless : SaveDataManager.HighScore;
        result["goldCoin"] = goldCoin;
        result["petChip"] = data.petDebris;
        result["luckyCoin"] = data.luckyCoins;
        return result;
    }
}
