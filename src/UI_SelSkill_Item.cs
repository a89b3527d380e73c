using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 脚本：取消选择
/// </summary>
public class UI_SelSkill_Item : MonoBehaviour {
    /// <summary>
    /// 技能描述1
    /// </summary>
    public UILabel SkillDescript;
    /// <summary>
    /// 按钮状态
    /// </summary>
    public UIButton[] Btnstate;

    /// <summary>
    /// 获取进化技能属性参数
    /// </summary>
    public Dictionary<GameCommon.PetEvolveData.EvolveSkill, int> pd;
    /// <summary>
    /// 猫ID
    /// </summary>
    [HideInInspector]
    public int ID;
    /// <summary>
    /// 进化技能GID
    /// </summary>
    [HideInInspector]
    public int GID;

    [HideInInspector]
    public int SkillID;
	// Use this for initialization
	void Start () {
       
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// 选择按钮按点
    /// </summary>
    public void ClickSel()
    {
        PetAssetManager.Instance.Evolve(ID, GID, SkillID);
        UIManager.Instance.CloseUI(typeof(UI_SelSkill).Name,true);
    }
    /// <summary>
    /// 右边点击选择
    /// </summary>
    public void ClickRight()
    {
        PetAssetManager.Instance.Evolve(ID, GID, SkillID);
        UIManager.Instance.CloseUI(typeof(UI_SelSkill).Name, true);
    }
}
