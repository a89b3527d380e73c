/*
 * Serializable enums for prop kinds, player sex, upgrade currency, pet skills and pet types. All
 * five start at 1, so a default-initialised field holds 0, which matches no named member.
 */
using System;
using UnityEngine;

namespace GameCommon
{
    [System.Serializable]
    public enum ProType
    {
        RadomPro = 1,
        ProtectionPro ,
        StartAddSpeedPro,
        MagentPro,
        RolerelayPro,
        GhostDrugPro,
        ExtractPetPro,

    }
    [System.Serializable]
    public enum SelSex
    {
          Boy=1,
          Girl,
    }
    [System.Serializable]
    public enum LevelUpType
    {
        Coin = 1,
        Diamond,
    }
    [System.Serializable]
    public enum PetSkillType
    {
        /// <summary>
        /// 属性增益
        /// </summary>
        ScoreAddtion=1,
        /// <summary>
        /// 全屏消除敌人
        /// </summary>
        FullScreenClearMonster,

        /// <summary>
        /// None = 3, not 0, so a zero PetSkillType is neither None nor a skill.
        /// </summary>
        None,
    }
    [System.Serializable]
    public enum PetType
    {
        /// <summary>
        /// 坐骑
        /// </summary>
        Mount = 1,
        /// <summary>
        /// 技能
        /// </summary>
        Skill,
        /// <summary>
        /// 属性加成
        /// </summary>
        PropertyAddtion,
    }
}
