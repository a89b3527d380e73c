/*
 * Two implicitly numbered enums: SoundID names sound effects and background tracks, and each of
 * its members carries a System.ComponentModel DescriptionAttribute with a readable label.
 * InteractItemType names the pickups, hazards and markers a level can hold. Both start at None =
 * 0, so a default-initialised field reads as None. No member has an explicit value, so each number
 * is the member's position; inserting, removing or reordering one shifts all later numbers and
 * changes what any stored integer means.
 */
using System;
using System.ComponentModel;

namespace GameCommon
{
    /// <summary>
    /// 音效类型，此枚举尽量和MusicClip的id一致
    /// </summary>
    [System.Serializable]
    public enum SoundID
    {
        /// <summary>
        /// None = 0 is the default of a SoundID field, so an unset field means no sound rather than
        /// EatCoin.
        /// </summary>
        [Description("无")]
        None,
        [Description("吃金币")]
        EatCoin,
        [Description("吃银币")]
        EatSilverCoin,
        [Description("吃铜币")]
        EatCopperCoin,
        [Description("吃道具")]
        EatItem,
        [Description("踩怪")]
   		TreadMonster,
        [Description("布丁")]
        Pudding,
        [Description("秋千")]
        Swing,
        [Description("导弹")]
        Missile,
        [Description("倒计时")]
        Countdown,
        [Description("二、三段跳")]
        Jump2,
        [Description("飞行")]
        Fly,
        [Description("复活")]
        Revive,
        [Description("不复活音乐")]
        NoRevive,
        [Description("结算得分")]
        Points,
        [Description("吸入黑洞")]
        IntoTravel,
        [Description("落地")]
        Landing,
        [Description("死亡")]
        Dead,
        [Description("清屏道具")]
        FullScreenCoins,
        [Description("升级成功购买成功02")]
        Success,
        [Description("无敌")]
        Invincible,
        [Description("体力消耗")]
        CostHeart,
        [Description("开始滑翔")]
        StartGliding,
        [Description("解锁牢笼")]
        UnlockCage,
        [Description("幸运转盘(转动)01")]
        LuckyWheelStart,
        [Description("幸运转盘(停止)01")]
        LuckyWheelStop,
        [Description("瀑布")]
        Waterfall,
        [Description("体力消除")]
        HeartBoom,
        [Description("钟乳石晃动")]
        StalactiteShake,
        [Description("穿越黑洞打开")]
        TrvalOpen,
        [Description("吃宝石")]
        EatGem,
        [Description("穿越流水声")]
        TrvalWatersound,
        [Description("拉布帘")]
        PullCurtain,
        [Description("开锁")]
        Unlock,
        [Description("冲刺")]
        Sprint,
        [Description("落地拍水")]
        DropInWater,
        [Description("宠物射出子弹")]
        PetEmitBullet,
        [Description("滑索")]
        SlideLine,
        [Description("撞怪")]
        CollideMonster,
        [Description("企鹅叫声（幼）")]
        PenguinShoutnonage,
        /// <summary>
        /// The young/adult pairs sit side by side: penguin 39/40, cat 41/42, wolf 43/44.
        /// </summary>
        [Description("企鹅叫声（成）")]
       PenguinShoutadult ,
        [Description("猫叫声（幼年）")]
        CatShoutnonage,
        [Description("猫叫声（成年）")]
       CatShoutadult ,
        [Description("狼叫声（幼）")]
        WolfShoutnonage,
        [Description("狼叫声（成）")]
        WolfShoutadult,

        /// <summary>
        /// The blank line above does not restart numbering; PetEvolve continues at 45.
        /// </summary>
        [Description("宠物进化")]
        PetEvolve,
        [Description("宠物变蛋")]
        PetChangetoEgg,
        [Description("宠物蛋破")]
        PetEggBroken,
        [Description("道具展示")]
        ShowProps,
        [Description("grace换完装后的语音")]
        GraceChangeClother,
        [Description("joe换完装后的语音")]
        JoeChangeClother,
        [Description("虎人换完装后的语音-1")]
        HurenChangeClother,
        [Description("猫女换完装后的语音")]
        MaonvChangeClother,
        [Description("过关短音乐")]
        PassLevel,
        [Description("旋风")]
        Whirlwind,
        [Description("宠物吃食")]
        PetEatfood,
        [Description("技能释放")]
        PetReleaseSkill,
        [Description("界面弹出")]
        UI_Out,
        [Description("界面收回")]
        UI_Back,
        [Description("按键")]
        PressKey,
        [Description("返回")]
        ReturnKey,
        [Description("开宝箱")]
        OpenBox,
        [Description("外冒金币")]
        UpCoin,
        [Description("下掉金币")]
        DownCoin,
        [Description("光柱")]
        Lightpillar,
        [Description("柱子")]
        Pillar,
        /// <summary>
        /// The Background_ entries run from 66 to 73; Sea02 and Forest02 come last in that group,
        /// not beside Sea and Forest.
        /// </summary>
        [Description("UI背景")]
        Background_UI,
        [Description("海边背景")]
        Background_Sea,
        [Description("森林背景")]
        Background_Forest,
        [Description("穿越模式背景")]
        Background_Travel,
        [Description("奖励模式背景")]
        Background_Reward,
        [Description("片头动画背景")]
        Background_HeadAnimation,
        [Description("海边场景02")]
        Background_Sea02,
        [Description("森林场景02")]
        Background_Forest02,
        [Description("宠物界面")]
        UI_Pets,
        /// <summary>
        /// EatCoinHigh, JumpHigh and DeadHigh (75 to 77) are separate IDs from EatCoin (1) and Dead
        /// (17), so a caller picks one or the other explicitly.
        /// </summary>
        [Description("吃金币Hi")]
        EatCoinHigh,
        [Description("跳跃Hi")]
        JumpHigh,
        [Description("死亡Hi")]
        DeadHigh,
        [Description("点击人物")]
        UI_TouchRole,
        [Description("切换人物")]
        UI_SwithRole,
        /// <summary>
        /// Boss sounds span BossFight = 80 to FireBall = 84.
        /// </summary>
        [Description("boss战")]
        BossFight,
        [Description("boss吼叫")]
        BossRoar,
        [Description("boss低吼")]
        BossLowRoar,
        [Description("boss受击")]
        BossHurt,
        [Description("boss的火球出现音效")]
        FireBall,
        /// <summary>
        /// BirsPass = 85 is the last value; a sound appended after it takes 86 and leaves every
        /// existing number unchanged.
        /// </summary>
        [Description("一群鸟经过")]
        BirsPass,
    }

    public enum InteractItemType
    {
        /// <summary>
        /// None = 0 is the default, so an unassigned item field reads as None.
        /// </summary>
        None,
        Coin,			// 金币
        SilverCoin,		// 银币
        CopperCoin,		// 铜币
        Diamond,		// 钻石
        FlyCoin,		// 飞行金币
        BigCoin,		// 大金币
        Feather,		// 羽毛
        TreasureBox,    // 宝箱
        DriftBottle,    // 漂流瓶
		LabattCoin,		// 实验室软妹币
		Gem,			// 宝石 
		Shield,			// 护盾
		Invincible,		// 无敌
		Magnet,			// 磁铁
		SpeedUp,		// 加速
		SpeedDown,		// 减速
		Fly,			// 飞行
		FlyChannel,		// 飞行通道
		FullScreenCoin,	// 全屏金币
		GoldConverter,	// 宝石点金手
		Balloon,		// 热气球
		Key,			// 钥匙
		Logo,			// 游戏品牌logo
		/// <summary>
		/// SmallMonster (24) through Bramble (34) are the monster and obstacle entries.
		/// </summary>
		SmallMonster,	// 小怪兽
        BigMonster,     // 大怪兽
        Missile,        // 导弹
        Missile_Top,    // 导弹(天上来的)
        RollingStone,   // 滚动石
        Spike,          // 地刺
        Abyss,          // 深渊
        Block,          // 方块
        RandomBlock,    // 随机方块
        Boss,           // boss
        Bramble,        // 荆棘
        OnlyForDisPlay, // [诡异手段] 只为了在maker里面显示而加

        Transport,      // 瞬移道具 模块内部有用 不能外部触发
        RewardTransport,// 奖励模式用的传送门 模块内部有用 不能外部触发

        /// <summary>
        /// SpawnPoint = 38, EndPoint = 39 and SceneStartPoint = 40; the blank lines between them do
        /// not affect numbering.
        /// </summary>
        SpawnPoint,     // 出生点
        EndPoint,       // 终结点

        SceneStartPoint,// 场景开始点

        Slide,          // 滚轮
        Chain,          // 锁链

        Mushroom,       // 蘑菇
        TheRainbow,     // 彩虹
        BlackHole,      // 黑洞
        ClimbingWall, //攀爬道具
        ActivityBlock,          //通关后变化的箱子
        /// <summary>
        /// Downhill = 48; the uncommented entries from here run to TrvalAddSpeed = 60.
        /// </summary>
        Downhill,
        HangingBridge,
        WaterFall,
        Ponding,
        Stalactite,
        Watercart,
        CameraAnimation,
        Rope,
        SlideRoad,
        BrickDisintegrate,
        StoneFigures,
        TrvalPath,
        TrvalAddSpeed,

        /// <summary>
        /// RevivePoint = 61 is the last member; adding after it keeps every existing value.
        /// </summary>
        RevivePoint,
    }
}
