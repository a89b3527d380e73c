/*
 * Global enums for UI event kinds, player and pet states, left/right positions, axis locks and
 * lottery rewards; all but LocalPosition number from zero, so each value is its position in the
 * list.
 */
using UnityEngine;


public enum UIEventType
{
    Unknown,
    UIMenuPart,
    UISelPetPart,
    UIPetDrawUI,
    UITaskPart,
    UIShowTip,
    OnShowUI,
    OnCloseUI,
    PlayerJump,
    PlayerSlide,
    ShowPointsEffect,
    ShowPoints,
    ShowDisctance,
    UIProgress,
    UpdataCoinData,
    BossFaceControl,
    ShowAchieve,
    ShowFPS,
    ShowMainTips,
    ShowLogoEffect,
    ShowRewardProgress,
    QualityChanged,
    IsPlayCartoon,
    OnButtonClick,
    IsShowPetskill,
    Playlveffect,
    PlayTilieffect,
    CD_PetSkill,
    CD_PetMount,
    NotifyTimeTaskChanged,
    ShowTaskTimeout,
    UIGetLevelReward,
    /// <summary>
    /// Equals 32, the count of members above it, so new event types go above it to keep it usable
    /// as a count.
    /// </summary>
    UIEventTypeCount
};

public enum Gender
{
    UNKNOW = 0,
    MALE,
    FEMALE,
};


public enum LocalPosition
{
    /// <summary>
    /// Starts at 1, so Right_Right = 6 and None = 7; the default 0 has no name.
    /// </summary>
    Left_Left = 1,
    Left_Middle,
    Left_Right,
    Right_Left,
    Right_Middle,
    Right_Right,
    None,
};

public enum PlayerState
{
    eRun = 0,
    eJump_1,
    eJump_2,
    eJump_3,
    eJump_Monster,
    eSlide,
    eStand,
    eFly,
    eJumpFly,
    eGliding,
    eDead,
    eMoveTo,
    eFall,
    eFallForce,
    eTimetravel,
    eChaining,
    eClimbingWall,
    eRewardTime,
    /// <summary>
    /// eMaX = 18 is not the highest state: eGraspingRope through eIdle follow at 19 to 22.
    /// </summary>
    eMaX,
    eGraspingRope,
    eWait,
    eSlideRoad,
    eIdle
};


public enum PetState
{
    eRun = 0,
    eJump,
    eStand,
    eFall,
};

public enum LockAxis
{
    x,
    y,
    z,
};

#region UI
public enum eLotteryType
{
    Diamond1,
    Diamond5,
    Petchip1,
    Petchip5,
    Petchip10,
    Lockycoin3,
    Ghostdrug1,
    Coin100,
    Coin300,
    Coin500,
    Relaydrug1,
    Shielddrug5,
}
#endregion
