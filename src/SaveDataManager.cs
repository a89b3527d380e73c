/*
 * Keeps the game's persistent player state in Unity's PlayerPrefs through static properties and
 * methods. Each member reads or writes its own entries, so the key strings declared at the top are
 * the only shared state and members can be called in any order. Most properties map one key to an
 * int, float or string and return a fixed default when the key is absent. Per-ID methods build
 * keys by appending IDs to a prefix. The coin, diamond and blood setters compare the new value
 * with the stored one and raise GlobalEvent.NotifyAchieveChanged before writing, and outfit
 * ownership lives in one semicolon-separated string that the clothes helpers rewrite.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using GameCommon;

/// <summary>
/// Has no instance state; everything goes through PlayerPrefs, and no member here calls
/// PlayerPrefs.Save, so writes reach disk whenever Unity flushes them, for example on quit.
/// </summary>
public class SaveDataManager
{
    //UI存储字段------------------------------------------------------------------

    private const string Key_LastLoginDate = "Key_LastLoginDate";               //上次打开游戏的时间
    private const string Key_IsRefreshed = "Key_IsRefreshed";                 //0时刷新
    private const string Key_IsFirstGame = "Key_IsFirstGame";//第一次游戏

    private const string Key_HighScore = "Key_HighScore";           //最高分
    private const string Key_StarCount = "Key_StarCount";           //星星数量
    private const string Key_LuckyCoinCount = "Key_LuckyCoinCount"; //幸运币数量
    private const string Key_CoinCount = "Key_CoinCount";           //金币数量
    private const string Key_MaxDistance = "Key_MaxDistance";       // 最远距离
    // 部分指定额外存储的 Key
    private const string Key_QualityLevel = "Key_QualityLevel";    //画质等级
        
    
    private const string Key_PlayGameTimes = "Key_PlayGameTimes";   //玩游戏的次数
    
    
    //任务存储
    private const string Key_AchieveProgress = "Key_AchieveProgress";//成就进度
    private const string Key_AchieveType = "Key_AchieveType";       //成就状态
    /// <summary>
    /// Plain in-memory statics with no PlayerPrefs key behind them, so they start at 0 on every
    /// run; the persisted pet levels and positions use the per-ID methods further down instead.
    /// </summary>
    public static int PetLevel = 0;
    public static int PetIDInPos= 0;
    
    private const string Key_CurrentMainID = "Key_CurrentMainID";   //当前的主线任务
    private const string Key_TmpPara = "Key_TmpPara";               //临时参数存储
    private const string Key_TempData = "Key_TempData";             //临时数据
    private const string Key_TempDataMax = "Key_TempDataMax";       //临时数据最大值
    private const string Key_SettlementPoint = "Key_SettlementPoint";   //奖励点数 
    private const string Key_LevelMode = "Key_LevelMode";                //天线宝宝的速度等级
    
    //UI存储字段

    //游戏物件存储字段------------------------------------------------------------------
    private const string Key_GlobalAdvance = "Key_GlobalAdvance";       // 角色的升级丹 目前最大总共有8个升级丹 
    private const string Key_CurrentLevel = "Key_CurrentLevel";         // 当前的关卡数
    private const string Key_CurrentRoleID = "Key_CurrentRoleID";       // 当前选中的角色的ID
    private const string Key_ContinuousLogin = "Key_ContinuousLogin";    // 连续登陆多少天
    private const string Key_UnLockPet = "Key_UnLockPet";                // 宠物解锁 每位添加时加100累增
    private const string Key_FinishDailyCount = "Key_FinishDailyCount";  // 完成每日任务总数
    private const string Key_FinishTimeCount = "Key_FinishTimeCount";

    private const string Key_MainTaskProgress = "Key_MainTaskProgress";

    private const string Key_OpenNewArea = "Key_OpenNewArea";            // 增加新区域

    private const string Key_ExtractPet = "Key_ExtractPet";              // 游戏中抽取宠物的47次为极限

    //好友夺宝存储
    private const string Key_DeathTimes = "Key_DeathTimes";              // 死亡次数--好友夺宝次数判断
    private const string Key_ReviveTimes = "Key_ReviveTimes";            // 复活次数--好友夺宝次数判断
    private const string Key_JumpTimes = "Key_JumpTimes";                // 跳跃次数--好友夺宝次数判断
    private const string Key_DoubleJumpTimes = "Key_DoubleJumpTimes";    // 二段跳跃次数--好友夺宝次数判断
    private const string Key_SlumpTimes = "Key_SlumpTimes";              // 滑跃次数--好友夺宝次数判断
    private const string Key_IntoSuperMode = "Key_IntoSuperMode";        // 吸血鬼模式次数--好友夺宝次数判断
    private const string Key_IntoTravelMode = "Key_IntoTravelMode";      // 进入暗夜模式次数--好友夺宝次数判断
    //好友夺宝存储

    private const string Key_FirstTimeRecharge = "Key_FirstTimeRecharge"; // 首冲奖励
    private const string Key_CurrentRideID = "Key_CurrentRideID";        // 当前的骑乘宠物
    private const string Key_RideUnlock = "Key_RideUnlock";              // 当前坐骑的所有解锁信息
    private const string Key_DiamondCount = "Key_DiamondCount";          // 钻石数量
    private const string Key_BloodCount = "Key_BloodCount";              // 吸血鬼模式的数量
    private const string Key_ExpendBoold = "Key_ExpendBoold";            // 消耗血包

    private const string Key_GraceLevel = "Key_GraceLevel";              // 白雪等级
    private const string Key_JoeLevel = "Key_JoeLevel";                  // 黑子等级
    private const string Key_YeShouLevel = "Key_YeShouLevel";            // 野兽等级
    private const string Key_AiJiLevel = "Key_AijiLevel";                 // 传说中英雄等级--艾吉

    private const string Key_CurrentPos = "Key_CurrentPos";              //当前的位置
    private const string Key_CurrentMap = "Key_CurrentMap";              // 当前的地图名字
    //游戏物件存储字段

    //换装信息
    private const string Key_CurUseClothers = "Key_CurUseClothers";          // 当前使用的装备
    private const string Key_IshasClothers = "Key_IshasClothers";            // 是否拥有该装备以及和该角色对应装备信息的存储
    //换装信息
    
    private const string Key_LastLogtime = "Key_LastLogtime";                //上一次查看游戏的时间
    private const string Key_RewarDays = "Key_RewarDays";                    //每日奖励的进度--7天
    private const string Key_EverydayLogBtn = "Key_EverydayLogBtn";          //每日登陆按钮的光特效
    private const string Key_IsRecReward = "Key_IsRecReward";                // 完成任务同时可以领取大奖标识符
    private const string Key_IsBuyExperienceGift = "Key_IsBuyExperienceGift";   //是否购买体验礼包
    private const string Key_IsBuyBigGift = "Key_IsBuyBigGift";                // 是否购买大礼包
    private const string Key_IsBuyTreasure = "Key_IsBuyTreasure";                //是否购买永久宝物
    private const string Key_Lasttime = "Key_Lasttime";                         //上一次发送每日任务的时间
    private const string Key_UnlockSelmode = "Key_UnlockSelmode";       //无尽模式动作捕捉玩法的解锁状态
    
    //宠物系统
    private const string Key_PetDataInit = "Key_PetDataInit";                //标记宠物数据是否被初始化过
    private const string Key_PetLevel = "Key_PetLevel";                      //标记宠物的等级
    private const string Key_PetChosenID = "Key_PetChosenID";
    private const string Key_PetChosenButton = "Key_PetChosenButton";        //标记当前选中的宠物的序号
    private const string Key_PetBoxEntranceID = "Key_PetBoxEntranceID";      //用于记录当前活动中从哪个宠物入口打开的
    private const string Key_PetDraw_EggID = "Key_PetDraw_EggID";            //用于记录获取到的EGGID
    private const string Key_PetDraw_PetID = "Key_PetDraw_PetID";            //用于记录获取到的PetID
    // 宠物系统

    //宠物商店数据
    private const string Key_PetLevelID = "Key_PetLevelID";
    private const string Key_PetSkillID = "Key_PetSkillID";
    private const string Key_PetNameID = "Key_PetNameID";
    private const string Key_PetIntimateID = "Key_PetIntimateID";
    private const string Key_PetExpID = "Key_PetExpID";
    private const string Key_PetFoodID = "Key_PetFoodID";
    private const string Key_PetDesiredFoodID = "Key_PetDesiredFoodID";
    private const string Key_PetPosID = "Key_PetPosID";
    //宠物商店数据

    //新手引导数据
    private const string Key_GuideProgress = "Key_GuideProgress";//新手引导进度
    //收集进度
    private const string Key_GuideProgress_Step = "Key_GuideProgress_Step";
    private const string Key_StoryProgress = "Key_StoryProgress";//剧情进度
    //新手引导数据

    //指引系统
    private const string Key_FingerGuid_Slide = "Key_FingerGuid_Slide";//滑动指代引导
    private const string Key_FingerGuid_Jump = "Key_FingerGuid_Jump";//滑动指代引导
    private const string Key_FingerGuid_Task = "Key_FingerGuid_Task";//滑动指代引导
    //指引系统

    //挑战模式
    private const string Key_RunOverMeter = "Key_RunOverMeter";           //跑图完成米数
    private const string Key_ProtectionProCount = "Key_ProtectionProCount"; //无敌道具
    private const string Key_MagentProoCount = "Key_MagentProoCount";       //磁铁道具
    private const string Key_StartAddSpeedProCount = "Key_StartAddSpeedProCount";//全程加速
    private const string Key_RolerelayProCount = "Key_RolerelayProCount";   //接力棒道具
    private const string Key_GhostDrugProCount = "Key_GhostDrugProCount";   //幽灵药水
    private const string Key_RandomProp = "Key_RandomProp";       //不限道具
    private const string Key_UseStartSprint = "Key_UseStartSprint";   //使用过全程加速
    private const string Key_UseRelayProp = "Key_UseRelayProp";       //使用过过接力符
    private const string Key_UseGhostDrug = "Key_UseGhostDrug";       //使用过幽灵药水
  //挑战模式

    private const string Key_CollectUnbeatableProps = "Key_CollectUnbeatableProps";   //收集无敌道具
    private const string Key_CollectChangeCoinProps = "Key_CollectChangeCoinProps";   //收集转币道具
    private const string Key_CollectFlyProps = "Key_CollectFlyProps"; //收集飞行道具
    private const string Key_CollectMagneticProps = "Key_CollectMagneticProps";       //收集磁铁道具
    private const string Key_CollectCopperCoin = "Key_CollectCopperCoin";   //收集铜币
    private const string Key_CollectSilverCoin = "Key_CollectSilverCoin";   //收集银币
    private const string Key_CollectGoldCoin = "Key_CollectGoldCoin";       //收集金币
    private const string Key_CollectPetchip = "Key_CollectPetchip";       //收集宠物碎片

    private const string Key_WipeBricks = "Key_WipeBricks";    //砖块收集
    private const string Key_WipeCrab = "Key_WipeCrab";       //歪脖子螃蟹
    private const string Key_WipeFlybomb = "Key_WipeFlybomb";  //自爆式飞球
    private const string Key_WipeSmallMonster = "Key_WipeSmallMonster";  //小怪兽
    
    //缴纳日期
    public const string Key_Date = "Key_Date";

    private const string Key_HistoryHighestRank = "Key_HistoryHighestRank";    //最高排名
    private const string Key_EndlessMode_PlayerName = "Key_EndlessMode_PlayerName";  //无尽模式玩家名字
    
    //主角形态第一次的存储字段
    private const string Key_FirstLevel = "Key_FirstLevel";
    private const string EvolvePetState = "EvolvePetState";   //宠物进化
   //主角形态第一次的存储字段

    private const string Key_HasRunToEnd = "Key_HasRunToEnd";   //在挑战模式下，是否跑到了终点
    
    
    //聚彩船
    private const string Key_LevelProgress = "Key_LevelProgress";
    private const string Key_LevelIsClear = "Key_LevelIsClear";
    
    
    /// <summary>
    /// The purchase flags default to 0 when never written, so callers can treat 0 as "not bought"
    /// and any other stored value as bought.
    /// </summary>
    public static int IsBuyTreasure {
        get { return PlayerPrefs.GetInt(Key_IsBuyTreasure, 0); }
        set { PlayerPrefs.SetInt(Key_IsBuyTreasure, value); }
    }
    
    public static int IsBuyExperienceGift {
        get { return PlayerPrefs.GetInt(Key_IsBuyExperienceGift, 0); }
        set { PlayerPrefs.SetInt(Key_IsBuyExperienceGift, value); }
    }

    /// <summary>
    /// Reads and writes Key_IsBuyBigGift; the property name differs from the key, so searches for
    /// the key must look here.
    /// </summary>
    public static int IsBuyBiyGift {
        get { return PlayerPrefs.GetInt(Key_IsBuyBigGift, 0); }
        set { PlayerPrefs.SetInt(Key_IsBuyBigGift, value); }
    }
    
    // UI存储字段
    
    // 0 代表没刷新 1代表刷新后
    public static int IsRefreshed {
        get { return PlayerPrefs.GetInt(Key_IsRefreshed, 0); }
        set { PlayerPrefs.SetInt(Key_IsRefreshed, value); }
    }
    
    // 完成任务同时可以领取大奖标识符
    public static int IsRecReward {
        get { return PlayerPrefs.GetInt(Key_IsRecReward, 0); }
        set { PlayerPrefs.SetInt(Key_IsRecReward, value); }
    }
    //每日登陆按钮的光特效
    public static string EverydayLogBtn {
        // The default is null rather than an empty string, so before the first write callers get
        // null and must check for it before using string members.
        get { return PlayerPrefs.GetString(Key_EverydayLogBtn, null); }
        set { PlayerPrefs.SetString(Key_EverydayLogBtn, value); }
    }
    
    // 上次打开游戏的时间
    public static string LastLoginDate {
        // Also defaults to null until first written, so a null check tells whether a login time
        // has been stored.
        get { return PlayerPrefs.GetString(Key_LastLoginDate, null); }
        set { PlayerPrefs.SetString(Key_LastLoginDate, value); }
    }
    //第一次游戏
    public static int IsFirstGame
    {
        get { return PlayerPrefs.GetInt(Key_IsFirstGame, 0); }
        set { PlayerPrefs.SetInt(Key_IsFirstGame, value); }
    }
    // 指定额外存储的 Set & Get函数
    public static int QualityLevel {
        // Defaults to 2 rather than 0, so a fresh install starts at quality level 2 until a value
        // is saved.
        get { return PlayerPrefs.GetInt(Key_QualityLevel, 2); }
        set { PlayerPrefs.SetInt(Key_QualityLevel, value); }
    }
    
    //最高分
    public static int HighScore {
        get { return PlayerPrefs.GetInt(Key_HighScore, 0); }
        set { PlayerPrefs.SetInt(Key_HighScore, value); }
    }
    
    //无尽模式
    public static int HighScoreInEndless {
        // Uses a string literal for its key instead of a constant from the list above, so the
        // entry must be renamed here if it ever moves.
        get { return PlayerPrefs.GetInt("Key_HighScoreInEndless", 0); }
        set { PlayerPrefs.SetInt("Key_HighScoreInEndless", value); }
    }
    
    // 星星数量
    public static int StarCount {
        get { return PlayerPrefs.GetInt(Key_StarCount, 0); }
        set { PlayerPrefs.SetInt(Key_StarCount, value); }
    }
    
    // 金币数量
    public static int CoinCount {
        get { return PlayerPrefs.GetInt(Key_CoinCount, 0); }
        set {
            // The getter is read before the write, so the event gets the increase only; from 100
            // to 150 it reports 50, while a decrease or an equal value raises nothing.
            if (value > CoinCount)
            {
                // The event fires before SetInt, so any listener that reads CoinCount during the
                // notification still sees the old amount.
                GlobalEvent.NotifyAchieveChanged(AchieveData.eAchieveConditionType.GetCoin, (value - CoinCount));
            }
            PlayerPrefs.SetInt(Key_CoinCount, value);
        }
    }
    
    // 幸运帮数量
    public static int LuckyCoinCount {
        get { return PlayerPrefs.GetInt(Key_LuckyCoinCount, 0); }
        set { PlayerPrefs.SetInt(Key_LuckyCoinCount, value); }
    }
    
    // 最远距离
    public static int MaxDistance {
        get { return PlayerPrefs.GetInt(Key_MaxDistance, 0); }
        set {PlayerPrefs.SetInt(Key_MaxDistance, value);
        }
    }
    
    //成就进度列表
    public static string AchieveProgress {
        // The whole-list string under Key_AchieveProgress is separate from the per-ID floats
        // below, whose keys only add the ID to the same prefix.
        get { return PlayerPrefs.GetString(Key_AchieveProgress, string.Empty); }
        set { PlayerPrefs.SetString(Key_AchieveProgress, value); }
    }
    
    //按照id存储类型
    public static int GetAchieveType(int ID) {
        // Defaults to 1, not 0, for an ID whose type was never saved; the key is the prefix plus
        // the ID, so ID 12 uses "Key_AchieveType12".
        return PlayerPrefs.GetInt(Key_AchieveType + ID.ToString(), 1);
    }
    
    //按照id 设置类型
    public static void SetAchieveType(int ID, int Type) {
        PlayerPrefs.SetInt(Key_AchieveType + ID.ToString(), Type);
    }
    
    //按照id获取任务进度
    public static float GetAchieveProgress(int ID) {
        // ID 5 reads the float at "Key_AchieveProgress5", and it is 0 until SetAchieveProgress
        // writes it.
        return PlayerPrefs.GetFloat(Key_AchieveProgress + ID.ToString(), 0);
    }

    //按照id设置任务进度
    public static void SetAchieveProgress(int ID, float Progress) {
        PlayerPrefs.SetFloat(Key_AchieveProgress + ID.ToString(), Progress);
    }

    //当前的主线任务
    public static int CurrentMainID {
        get { return PlayerPrefs.GetInt(Key_CurrentMainID, 0); }
        set { PlayerPrefs.SetInt(Key_CurrentMainID, value); }
    }
    
    //临时参数存储
    public static int TmpPara {
        get { return PlayerPrefs.GetInt(Key_TmpPara, 0); }
        set { PlayerPrefs.SetInt(Key_TmpPara, value); }
    }
    
   
    // UI存储字段
    //游戏物件存储字段
    
    // 角色的升级丹
    //角色装备的升级丹
    public static int GlobalAdvance {
        get { return PlayerPrefs.GetInt(Key_GlobalAdvance, 0); }
        set { PlayerPrefs.SetInt(Key_GlobalAdvance, value); }
    }
   
    // 当前的关卡数
    //目前为加载的关卡
    public static int CurrentLevel {
        // The level and role both default to 1, so a fresh save starts on level 1 with role 1
        // selected.
        get { return PlayerPrefs.GetInt(Key_CurrentLevel, 1); }
        set { PlayerPrefs.SetInt(Key_CurrentLevel, value); }
    } 
    
    //当前用哪个角色进行游戏
    public static int CurrentRoleID {
        get { return PlayerPrefs.GetInt(Key_CurrentRoleID, 1); }
        set { PlayerPrefs.SetInt(Key_CurrentRoleID, value); }
    }
    
    //白雪等级
   //开局增加
    public static int GraceLevel {
        // This level defaults to 1 while the other three role levels default to 0.
        get { return PlayerPrefs.GetInt(Key_GraceLevel, 1); }
        set { PlayerPrefs.SetInt(Key_GraceLevel, value); }
    }
    
    //黑子等级
    //开局增加
    public static int JoeLevel {
        get { return PlayerPrefs.GetInt(Key_JoeLevel, 0); }
        set { PlayerPrefs.SetInt(Key_JoeLevel, value); }
    }
    
    //野兽等级
    //开局增加
    public static int YeShouLevel {
        get { return PlayerPrefs.GetInt(Key_YeShouLevel, 0); }
        set { PlayerPrefs.SetInt(Key_YeShouLevel, value); }
    }
    // 当前当前选中特色的艾吉
    public static int AiJiLevel {
        get { return PlayerPrefs.GetInt(Key_AiJiLevel, 0); }
        set { PlayerPrefs.SetInt(Key_AiJiLevel, value); }
    }

    //当前穿戴的装备
    public static int CurUseClothers {
        get { return PlayerPrefs.GetInt(Key_CurUseClothers, 0); }
        set { PlayerPrefs.SetInt(Key_CurUseClothers, value);}
    }

    // 当前获取的装备 以及和角色的对应信息
    public static string IshasClothers {
        // The format is "roleId,flag;" repeated, with 1 meaning owned; the default lists roles 5,
        // 8, 11 and 14 as not owned, and the trailing ';' is needed because the clothes helpers
        // skip the last split element.
        get { return PlayerPrefs.GetString(Key_IshasClothers, "5,0;8,0;11,0;14,0;"); }
        set { PlayerPrefs.SetString(Key_IshasClothers, value);}
    }
    
    //当前胜利所在的地点
    public static string CurrentPos {
        // The default is three comma-separated numbers, -160, -131 and 0, which callers get until
        // a position has been saved.
        get{return PlayerPrefs.GetString(Key_CurrentPos, "-160,-131,0"); }
        set { PlayerPrefs.SetString(Key_CurrentPos, value); }
    }
    // 钻石数量
    public static int DiamondCount {
        get{return PlayerPrefs.GetInt(Key_DiamondCount,0); }
        set
        {
            // Works like CoinCount: only a rise is reported, and only the difference, before the
            // new value is written.
            if (value > DiamondCount)
            {
                GlobalEvent.NotifyAchieveChanged(AchieveData.eAchieveConditionType.GetDiamond, (value - DiamondCount));
            }
            PlayerPrefs.SetInt(Key_DiamondCount, value);
        }
    }

    //吸血鬼模式中的数量
    public static int BloodCount {
        // A fresh save starts with 5 in this count.
        get { return PlayerPrefs.GetInt(Key_BloodCount, 5); }
        set {
			
			// Any decrease reports exactly 1 no matter how much it drops, so going from 5 to 2
			// counts as one use; increases report nothing.
			if(value<BloodCount){
				GlobalEvent.NotifyAchieveChanged(AchieveData.eAchieveConditionType.ExpendBlood,1);
			}
		PlayerPrefs.SetInt(Key_BloodCount, value);
    	}
	}
	//收集宠物碎片
	public static int CollectPetchip {
		get { return PlayerPrefs.GetInt (Key_CollectPetchip, 0); }
		set { 
			PlayerPrefs.SetInt (Key_CollectPetchip, value);

		}
	}

    public static int FirstTimeRecharge {
        get { return PlayerPrefs.GetInt(Key_FirstTimeRecharge, 0); }
        set { PlayerPrefs.SetInt(Key_FirstTimeRecharge, value); }
    }
    
    //当前的坐骑
    public static int CurrentRideID {
        // The ride defaults to ID 1, and the unlock string below defaults to "1,0" to match until
        // saved.
        get { return PlayerPrefs.GetInt(Key_CurrentRideID, 1); }
        set { PlayerPrefs.SetInt(Key_CurrentRideID, value); }
    } 
    
    // 当前坐骑的解锁信息
    public static string RideUnlock {
        get { return PlayerPrefs.GetString(Key_RideUnlock, "1,0"); }
        set { PlayerPrefs.SetString(Key_RideUnlock, value); }
    } 
    
    //宠物数据
    //--宝箱动作-宠物数据初始化的判断
    public static int PetDataInit {
        get { return PlayerPrefs.GetInt(Key_PetDataInit, 0); }
        set { PlayerPrefs.SetInt(Key_PetDataInit, value); } 
    }
    
    //设置宠物的等级
    public static void setPetLevel(int PetID,int Level)
    {
         // These lower-case methods use Key_PetLevel and default to 1, while
         // SetPetLevel/GetPetLevel below use Key_PetLevelID and default to 0, so the two pairs
         // hold separate values for the same ID.
         PlayerPrefs.SetInt(Key_PetLevel+PetID.ToString(), Level);   
    }
    
    //获取宠物的等级
    public static int getPetLevel(int PetID)
    {
        return PlayerPrefs.GetInt(Key_PetLevel+PetID.ToString(),1);
    }
    
    //设置置入指定位置的宠物的ID
    public static void setPetIDInPos (int positionID,int petID)
    {
        // Stored under Key_PetChosenID plus the position; this is a different entry from
        // SetPetInPos/GetPetInPos, which use Key_PetPosID.
        PlayerPrefs.SetInt(Key_PetChosenID+positionID.ToString(), petID);   
    }
    
    //读取置入指定位置的宠物的ID
    public static int getPetIDInPos (int positionID)
    {
        return PlayerPrefs.GetInt(Key_PetChosenID+positionID.ToString(), 0);   
    }
    
    //当前宠物的按钮状态
    public static int CurrentChoseButton {
        get { return PlayerPrefs.GetInt(Key_PetChosenButton, 0); }
        set { PlayerPrefs.SetInt(Key_PetChosenButton, value); } 
    }
    
    //宠物界面的入口 0-宝箱进入 1-商店进入 2-任务进入 3-活动进入 4-签到进入
    public static int PetBoxEntranceID {
        get { return PlayerPrefs.GetInt(Key_PetBoxEntranceID, 0); }
        set { PlayerPrefs.SetInt(Key_PetBoxEntranceID, value); } 
    }
    
    //宠物界面抽奖得到的EGGID
    public static int PetDrawEggID {
        get { return PlayerPrefs.GetInt(Key_PetDraw_EggID, 0); }
        set { PlayerPrefs.SetInt(Key_PetDraw_EggID, value); }
    }
    
    //宠物界面抽奖得到的PETID
    public static int PetDrawPetID {
        get { return PlayerPrefs.GetInt(Key_PetDraw_PetID, 0); }
        set { PlayerPrefs.SetInt(Key_PetDraw_PetID, value); } 
    }
    
    //宠物商店---设置宠物的等级
    public static void SetPetLevel(int ID,int Level)
    {
        PlayerPrefs.SetInt(Key_PetLevelID+ID.ToString(), Level);   
    }
    
    //宠物商店---获取宠物的等级
    public static int GetPetLevel(int ID)
    {
        return PlayerPrefs.GetInt(Key_PetLevelID+ID.ToString(), 0);
    }

    //宠物商店---设置宠物小游戏技能
    public static void SetPetSkill(int ID, int GID, int SkillID, int Level = 0)
    {
        // The skill slot and first-level keys put "_" between ID and GID or SkillID, so (1, 23) and
        // (12, 3) keep apart; the reads fall back to the joined keys that earlier saves hold.
        PlayerPrefs.SetInt(Key_PetSkillID + ID.ToString() + "_" + GID.ToString(), SkillID);
        // The first level is written only while it reads 0 and pet data is marked initialised
        // (PetDataInit == 1), so later calls keep the first value; writing a Level of 0 leaves it
        // at 0, and the next call writes again.
        if (GetSkillFirstLevel(ID, SkillID) == 0 && PetDataInit == 1)
        {
            Debuger.LogError("current level:" + Level);
            // For ID 3 and SkillID 7 this key is "Key_PetSkillID3_7Key_FirstLevel".
            PlayerPrefs.SetInt(Key_PetSkillID + ID.ToString() + "_" + SkillID.ToString() + Key_FirstLevel, Level);
        }
    }
    
    //宠物商店---获取宠物小游戏技能
    public static int GetPetSkill(int ID,int GID)
    {
        // For ID 3 and GID 2 it reads "Key_PetSkillID3_2" and, only if that is absent,
        // "Key_PetSkillID32", then 0.
        return PlayerPrefs.GetInt(Key_PetSkillID+ID.ToString()+"_"+GID.ToString(), PlayerPrefs.GetInt(Key_PetSkillID+ID.ToString()+GID.ToString(), 0));
    }

    public static int GetSkillFirstLevel(int ID, int SkillID)
    {
        // Same two-step lookup as GetPetSkill, with Key_FirstLevel appended; SetPetSkill relies on
        // a 0 result here to decide whether to record the first level.
        return PlayerPrefs.GetInt(Key_PetSkillID + ID.ToString() + "_" + SkillID.ToString() + Key_FirstLevel, PlayerPrefs.GetInt(Key_PetSkillID + ID.ToString() + SkillID.ToString() + Key_FirstLevel, 0));
    }

	//宠物进化的状态
    public static  int GetEvolveState(int ID)
	{
		// The state has its own key; earlier saves hold it under "Key_PetSkillID" plus the ID, which
		// is read when the own key is not there.
		return PlayerPrefs.GetInt(EvolvePetState+ID.ToString(), PlayerPrefs.GetInt(Key_PetSkillID+ID.ToString(), 0));
	}
	//宠物进化的状态
	public static  void SetEvolveState(int ID,int Value)
	{
		// Writes only the own EvolvePetState key, so after the first write GetEvolveState no
		// longer reaches its fallback for that ID.
		PlayerPrefs.SetInt(EvolvePetState+ID.ToString(), Value);
	}
    
    //宠物商店---设置宠物名字
    public static void SetPetName(int ID,string Name)
    {
        // The name is URL-escaped before storing, and GetPetName unescapes it, so the two must
        // stay paired or stored names come back escaped.
        PlayerPrefs.SetString(Key_PetNameID+ID.ToString(), UnityEngine.WWW.EscapeURL(Name));       
    }
    
    //宠物商店---获取宠物名字
    public static string GetPetName(int ID)
    {
        // A pet with no stored name gets an empty string after unescaping.
        return UnityEngine.WWW.UnEscapeURL(PlayerPrefs.GetString(Key_PetNameID+ID.ToString(), string.Empty));   
    }
    
    //宠物商店---设置宠物亲密度
    public static void SetPetIntimate(int ID,float Param)
    {
        PlayerPrefs.SetFloat(Key_PetIntimateID+ID.ToString(), Param);
    }
    
    //宠物商店---获取宠物亲密度
    public static float GetPetIntimate(int ID)
    {
        // The intimacy value defaults to 0 when nothing has been saved for that ID.
        return PlayerPrefs.GetFloat(Key_PetIntimateID+ID.ToString(),0);   
    }
    
   
    //宠物商店---删除食物的KEY--食用后
    public static void FoodKeyDelete(int ID,int FID)
    {
        // This removes the desired-food key of the pet and food, as SetDesiredFood writes it.
        PlayerPrefs.DeleteKey(Key_PetDesiredFoodID+ID.ToString()+FID.ToString());   
    }
    
    //宠物商店---设置宠物的渴望度
    public static void SetDesiredFood(int ID,int FID,int Count)
    {
        // The key is the prefix followed by the pet ID and the food ID, and FoodKeyDelete and
        // GetDesiredFood build it the same way; after a delete, GetDesiredFood returns 0 again.
        PlayerPrefs.SetInt(Key_PetDesiredFoodID+ID.ToString()+FID.ToString(), Count);   
    }
    
    //宠物商店---获取宠物的渴望度
    public static int GetDesiredFood(int ID,int FID)
    {
        return PlayerPrefs.GetInt(Key_PetDesiredFoodID+ID.ToString()+FID.ToString(), 0);
    }
    
    //宠物商店---设置食物的数量
    public static void SetFoodCount(int  Type,int Param)
    {
        // Food counts are keyed by food type only, not by pet, so every pet draws on the same
        // count for a type.
        PlayerPrefs.SetInt(Key_PetFoodID+Type.ToString(), Param);   
    }
    
    //宠物商店---获取食物的数量
    public static int GetFoodCount(int Type)
    {
        return PlayerPrefs.GetInt(Key_PetFoodID+Type.ToString(), 0);
    }
    
    //宠物商店---设置宠物的位置
    public static void SetPetInPos(int ID,int PetID)
    {
        PlayerPrefs.SetInt(Key_PetPosID+ID.ToString(), PetID);
    }
    
    //宠物商店---获取宠物在指定的位置
    public static int GetPetInPos(int ID)
    {
        // Defaults to 0 when no pet has been placed at that ID.
        return PlayerPrefs.GetInt(Key_PetPosID+ID.ToString(),0);
    }
    
    //新手引导--1-生成地图配置 2-更新关卡配置 3-生成装备信息和角色绑定信息（包括其World上的显示）
    public static int GuideProgress {
        // Defaults to 1, so guidance starts at step 1 on a fresh save.
        get { return PlayerPrefs.GetInt(Key_GuideProgress, 1); }
        set { PlayerPrefs.SetInt(Key_GuideProgress, value); } 
    }
    //获取引导步骤
    public static int GetGuideProgress_Step(int Guide)
    {
        // The int comes first in the concatenation, so guide 3 uses the key
        // "3Key_GuideProgress_Step"; the setter below builds the same key.
        return PlayerPrefs.GetInt(Guide+Key_GuideProgress_Step, 0);
    }
    //设置引导步骤
    public static  void SetGuideProgress_Step(int Guide,int Step)
    {
        PlayerPrefs.SetInt(Guide+Key_GuideProgress_Step, Step);
    }

    

    //剧情进度--剧情是否看过以及剧情附属的内容的解锁
    public static int StoryProgress {
        get { return PlayerPrefs.GetInt(Key_StoryProgress, 0); }
        set { PlayerPrefs.SetInt(Key_StoryProgress, value); } 
    }   

    //指引系统的存储
    public static int FingerGuide_SlideStatus {
        get { return PlayerPrefs.GetInt(Key_FingerGuid_Slide, 0);}
        set {PlayerPrefs.SetInt(Key_FingerGuid_Slide,value);}
    }

    public static int FingerGuide_JumpStatus {
        get { return PlayerPrefs.GetInt(Key_FingerGuid_Jump, 0);}
        set {PlayerPrefs.SetInt(Key_FingerGuid_Jump,value);}
    }

    public static int FingerGuide_TaskStatus {
        get { return PlayerPrefs.GetInt(Key_FingerGuid_Task, 0);}
        set {PlayerPrefs.SetInt(Key_FingerGuid_Task,value);}
    }
    //指引系统的存储
    
    // 上次查看游戏时间
    public static int LastLogtime {
        get { return PlayerPrefs.GetInt(Key_LastLogtime, 0); }
        set { PlayerPrefs.SetInt(Key_LastLogtime, value);}
    }
    
    public static string Lasttime {
        // When nothing is stored, the default is the current local time formatted by
        // DateTime.ToString, so the text depends on the device culture; the getter does not write
        // that default back.
        get { return PlayerPrefs.GetString(Key_Lasttime, System.DateTime.Now.ToString()); }
        set { PlayerPrefs.SetString(Key_Lasttime, value);}
    }
        
    // 每日奖励信息
    public static int RewarDays {
        // Starts at 1, not 0, before any reward progress is saved.
        get { return PlayerPrefs.GetInt(Key_RewarDays, 1); }
        set { PlayerPrefs.SetInt(Key_RewarDays, value); }
    }

    // 玩法是否解锁  0未解锁    1解锁
    public static int UnlockSelmode
    {
        get{ return PlayerPrefs.GetInt(Key_UnlockSelmode, 0); }
        set{ PlayerPrefs.SetInt(Key_UnlockSelmode, value); }
    }
    public static int GetUnlockStatus(string Key)
    {
      // Takes the full key from the caller, so the caller must use the same string for
      // SetUnlockStatus; an unknown key reads as 0.
      return PlayerPrefs.GetInt(Key, 0);  
    }
    public static void SetUnlockStatus(string Key,int Status)
    {
        PlayerPrefs.SetInt(Key,Status);
    }

    //无尽模式下的名字
    public static string EndLessModePlayerName {
        get
        {
            // The default is null, and the result is passed through UnEscapeURL to reverse the
            // escaping done by the setter.
            string Name = PlayerPrefs.GetString(Key_EndlessMode_PlayerName,null);
            return UnityEngine.WWW.UnEscapeURL(Name);
        }
        set {  PlayerPrefs.SetString(Key_EndlessMode_PlayerName, UnityEngine.WWW.EscapeURL(value)); }
    }
    
    //历史排名
    public static int HistoryHighestRank {
        get 
        {
            // Loads the Rank list on every read, even when a rank is already stored; the default
            // is one past the list length, so with 50 ranks an unranked player reads 51.
            List<Rank> rankList = DataFileManager.Instance.GetData<Rank>("Rank");
            return PlayerPrefs.GetInt(Key_HistoryHighestRank, rankList.Count+1);
        }
        set {  PlayerPrefs.SetInt(Key_HistoryHighestRank, value); }
    }

    //统计复活次数
    public static int ReviveTimes {
        get { return PlayerPrefs.GetInt(Key_ReviveTimes,0); }
        set { PlayerPrefs.SetInt(Key_ReviveTimes, value); }
    }

    public static float DateDay
    {
        get
        {
            // Stored as a float; when absent it returns today's day of the month from the local
            // clock (1 to 31), so two reads on different days without a write can differ.
            return PlayerPrefs.GetFloat(Key_Date, System.DateTime.Now.Day);
        }
        set { PlayerPrefs.SetFloat(Key_Date, value); }
    }
    
    //是否存储了某个Key的数据
    public static bool IsExistKey(string key){
        // Works for any key, including the constants here and keys built by the per-ID methods.
        return PlayerPrefs.HasKey(key);
    }
    
    // 玩游戏的总数
    public static int PlayGameTimes {
        get { return PlayerPrefs.GetInt(Key_PlayGameTimes, 0); }
        set { PlayerPrefs.SetInt(Key_PlayGameTimes, value); }
    }

    // 奖励点数
    public static int SettlementPoint    {
        get { return PlayerPrefs.GetInt(Key_SettlementPoint, 0); }
        set { PlayerPrefs.SetInt(Key_SettlementPoint, value); }
    }


    // 死亡的次数的
    public static int DeathTimes {
        get { return PlayerPrefs.GetInt(Key_DeathTimes, 0); }
        set { PlayerPrefs.SetInt(Key_DeathTimes, value); }
    }
    
    // 增加了新区域
    public static int OpenNewArea {
        get { return PlayerPrefs.GetInt(Key_OpenNewArea, 0); }
        set { PlayerPrefs.SetInt(Key_OpenNewArea, value); }
    }
	
	
    
    // 存储
    public static void SaveData(string key, string value){
        // Raw-key helpers share the same PlayerPrefs namespace as the constants, so passing one of
        // those names overwrites that property's value.
        PlayerPrefs.SetString(key, value);
    }
    
    public static void DeleteKey(string key){
        PlayerPrefs.DeleteKey(key);
    }
    
    //获取
    public static string GetData(string key){
       // No default is passed, so a missing key comes back as Unity's empty-string default.
       return PlayerPrefs.GetString(key);
    }

	public static float MainTaskProgress {
		get { return PlayerPrefs.GetFloat(Key_MainTaskProgress , 0); }
		set { PlayerPrefs.SetFloat(Key_MainTaskProgress, value); }
	}
	
	// 当前地图
	public static string CurrentMap {
		get { return PlayerPrefs.GetString(Key_CurrentMap, "UI_Ready_One"); }
		set { PlayerPrefs.SetString(Key_CurrentMap, value); }
	}
	
	//设置是否有衣服
	public static void SetHasClothers(int roleId)
	{
		// With the default string and roleId 8, the split gives five elements, the last one empty;
		// the loop stops before that empty one and rebuilds "5,0;8,1;11,0;14,0;".
		string[] entries = IshasClothers.Split (';');
		string currentStr = string.Empty;
		// Because the last split element is dropped, a stored string without a trailing ';' loses
		// its final pair on rewrite.
		for (int i = 0; i < entries.Length-1; i++) {
			
			string[] pair = entries[i].Split(',');
			if(pair[0].Equals(roleId.ToString()))
			{
				// A role that is not in the list is not added; the string comes back unchanged.
				entries [i] = roleId+",1";
			}
            currentStr += entries[i] + ';';
		}
		IshasClothers = currentStr;
	}
	
	//取消穿衣服的信息
	public static void SetDelClothers(int roleId)
	{
		string[] entries = IshasClothers.Split (';');
		string currentStr = string.Empty;
		// Mirrors SetHasClothers but writes flag 0 for the matching role, with the same
		// trailing-';' rule.
		for (int i = 0; i < entries.Length-1; i++) {
			
			string[] pair = entries[i].Split(',');
			if(pair[0].Equals(roleId.ToString()))
			{
				entries [i] = roleId+",0";
			}
			currentStr+=entries[i]+';';
		}
		IshasClothers = currentStr;
	}
	//获取是否拥有衣服
	public static bool GethasClothers(int roleId)
	{
		
		bool status = false;
		string[] entries = IshasClothers.Split (';');
		// Each pair must be "id,flag" with a numeric flag, since pair[1] is parsed as an int; any
		// non-zero flag counts as owned.
		for (int i = 0; i < entries.Length-1; i++) {
			
			string[] pair = entries[i].Split(',');
			if(pair[0].Equals(roleId.ToString()))
			{
			  if(int.Parse(pair[1])==0) {status = false;}
			  else  {status = true;}
			}
			
			// Role 0 is reported as owned once the loop runs at least once, which it does for the
			// default string; if the string has no entries the method returns false even for 0.
			if(roleId == 0 ) status = true;
		}
		
		return status;
	}
   
    // 无敌道具
	public static int ProtectionProCount {
		get{return PlayerPrefs.GetInt(Key_ProtectionProCount , 0); }
		set{ PlayerPrefs.SetInt(Key_ProtectionProCount, value); }
	}
	
	//全程加速
	public static int StartAddSpeedProCount {
		get{return PlayerPrefs.GetInt(Key_StartAddSpeedProCount, 0); }
		set{ PlayerPrefs.SetInt(Key_StartAddSpeedProCount, value); }		
	}
	
	// 磁铁
	public static int MagentProoCount {
		get{return PlayerPrefs.GetInt(Key_MagentProoCount, 0); }
		set{ PlayerPrefs.SetInt(Key_MagentProoCount, value); }
	}
	
	//接力符
	public static int RolerelayProCount {
		get{return PlayerPrefs.GetInt(Key_RolerelayProCount , 0); }
		set{ PlayerPrefs.SetInt(Key_RolerelayProCount, value); }
	}
	
	// 幽灵药水
	public static int GhostDrugProCount {
		get{return PlayerPrefs.GetInt(Key_GhostDrugProCount, 0); }
		set{ PlayerPrefs.SetInt(Key_GhostDrugProCount, value);}
	}
	// 随机道具
	public static int RandomProp {
		get{return PlayerPrefs.GetInt(Key_RandomProp , 0); }
		set{ PlayerPrefs.SetInt(Key_RandomProp, value);}
	}
	
	// 是否使用过角色加速
	public static int UseStartSprint {
		get{return PlayerPrefs.GetInt(Key_UseStartSprint , 0); }
		set{ PlayerPrefs.SetInt(Key_UseStartSprint, value);}
	}
	
	// 是否使用过接力符
	public static int UseRelayProp {
		get{return PlayerPrefs.GetInt(Key_UseRelayProp , 0); }
		set{ PlayerPrefs.SetInt(Key_UseRelayProp, value);}
	}
	
	// 是否使用过幽灵药水
	public static int UseGhostDrug {
		get{return PlayerPrefs.GetInt(Key_UseGhostDrug , 0); }
		set{ PlayerPrefs.SetInt(Key_UseGhostDrug, value);}
	}
	
	// 关卡道具信息
	public static void SetSaveData(string key, int count)
	{
		// Adds to the stored value instead of replacing it: with 3 stored, SetSaveData(key, 2)
		// leaves 5, and a negative count lowers it.
		PlayerPrefs.SetInt (key, count + GetSavaData (key));
	}
	
	public static int GetSavaData(string key)
	{
        return PlayerPrefs.GetInt(key, 0);
	}

	// 临时数据
	public static int TempData {
		get{return PlayerPrefs.GetInt(Key_TempData , 0); }
		set{ PlayerPrefs.SetInt(Key_TempData, value); }
	}
	
	// 临时数据最大值
	public static int TempDataMax {
		get{return PlayerPrefs.GetInt(Key_TempDataMax , 0); }
		set{ PlayerPrefs.SetInt(Key_TempDataMax, value); }
	}
    //海盗船-玩家是否跑到终点
	public static bool HasRunToEnd {
		get{ 
			// Any stored non-zero value reads as true, while the setter only ever writes 0 or 1.
			if (PlayerPrefs.GetInt(Key_HasRunToEnd, 0) == 0) {
				return false;
			}
			return true;
		}
		set {
			if (value) {
				PlayerPrefs.SetInt (Key_HasRunToEnd, 1);
			} else {
				PlayerPrefs.SetInt (Key_HasRunToEnd, 0);
			}
		}
	}
	
	//海盗船-地图-关卡数
	public static int LevelProgress {
		// The level progress starts at 0 until a value is saved.
		get{return PlayerPrefs.GetInt(Key_LevelProgress , 0); }
		set{ PlayerPrefs.SetInt(Key_LevelProgress, value); }
	}
	
	public static bool LevelIsClear
	{
		get{ 
			 int iLevelIsClear = PlayerPrefs.GetInt(Key_LevelIsClear, 0);
			// Same mapping as HasRunToEnd: 0 is false, anything else true, and writes store 1 or
			// 0.
			return iLevelIsClear == 0 ? false : true;
		}
		set {
			if (value) {
				PlayerPrefs.SetInt (Key_LevelIsClear, 1);
			}else {
				PlayerPrefs.SetInt (Key_LevelIsClear, 0);
			}
		}
	}
}
