/*
 * Shows the skill choice for evolving a pet. OnShow closes the pets screen and fills one or two
 * UI_SelSkill_Item entries from PetAssetManager's evolving skills for the pet ID passed in. It
 * then slides the main camera and the pet preview sideways through a repeating Cameracontrol call,
 * revealing obj once they arrive. OnHide puts the camera back at x 0, destroys the pet preview and
 * reopens the pets, settings and coin screens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aperture;
using UnityEngine;

public class UI_SelSkill : UIBase
{
    /// <summary>
    /// 取消图片
    /// </summary>
    public GameObject[] skillpoint;
    /// <summary>
    /// 命名图片切换
    /// </summary>
    public UISprite[] skillfont;
    private GameObject mainCamera;//摄像机
    public List<UI_SelSkill_Item> selskillitem;//选择技能脚本
    public UIGrid itemgrid;//Grid组件
    public GameObject obj;
    GameObject petShow;//摄像机
    float cameraX;//摄像机控制
    /// <summary>
    /// Defaults to 1 and keeps the last parsed value when no parameter is passed.
    /// </summary>
    int ID = 1;
    protected override void OnShow()
    {
        base.OnShow();
        obj.SetActive(false);
        UIManager.Instance.CloseUI("UI_Pets",false);
        InsData();
        
        
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        petShow = GameObject.FindGameObjectWithTag("RoleShow");
        // Runs every 0.01 s after 0.1 s. Adding 0.008 per call, cameraX reaches 0.6 after 75 calls
        // from 0.
        InvokeRepeating("Cameracontrol", 0.1f, 0.01f);
        
    }

    /// <summary>
    /// 摄像机控制
    /// </summary>
    void Cameracontrol()
    {
        cameraX += 0.008f;
        // At 0.6 the position is clamped, obj is shown, the mask screen closes and the repeating
        // call is cancelled.
        if(cameraX>=0.6f)
        {
            cameraX = 0.6f;
            mainCamera.transform.localPosition = new Vector3(cameraX, mainCamera.transform.localPosition.y, mainCamera.transform.localPosition.z);
            petShow.transform.localPosition = new Vector3(cameraX, petShow.transform.localPosition.y, petShow.transform.localPosition.z);
            obj.SetActive(true);
            UIManager.Instance.CloseUI("UI_Mask", false);
            CancelInvoke("Cameracontrol");
        }
        mainCamera.transform.localPosition = new Vector3(cameraX, mainCamera.transform.localPosition.y, mainCamera.transform.localPosition.z);
        petShow.transform.localPosition = new Vector3(cameraX, petShow.transform.localPosition.y, petShow.transform.localPosition.z);
    }
    /// <summary>
    /// 从表格中加载UI相关数据
    /// </summary>
    private void InsData()
    {
        int index = 0;

        if (_parameterExtend != null)
        {
            ID = int.Parse(_parameterExtend.ToString());
        }

        // Each key is an evolve skill and each value its GID; both are copied into the items below
        // along with the pet ID.
        Dictionary<GameCommon.PetEvolveData.EvolveSkill, int> skills = PetAssetManager.Instance.GetEvolvingSkills(ID);
        
        //初始化，清空选择状态
        foreach (var item in selskillitem)
        {
            foreach (var btn in item.Btnstate)
            {
                btn.gameObject.SetActive(false);
            }
        }
        // With zero or one skill, the second item is destroyed and the grid is re-laid out. The
        // loop below writes into selskillitem by index, so skills must hold no more entries than the
        // items still alive.
        if (skills.Count <= 1)
        {
            // With one skill the second item is removed and the single-choice sprites are shown;
            // with two or more, both items show their first button state.
            Destroy(selskillitem[1].gameObject);
            selskillitem[0].Btnstate[1].gameObject.SetActive(true);
            skillpoint[0].gameObject.SetActive(true);
            skillpoint[1].gameObject.SetActive(false);
            skillfont[0].gameObject.SetActive(true);
            skillfont[1].gameObject.SetActive(false);
            itemgrid.Reposition();
            itemgrid.repositionNow = true;

        }
        else
        {
            {
                selskillitem[0].Btnstate[0].gameObject.SetActive(true);
                selskillitem[1].Btnstate[0].gameObject.SetActive(true);
                skillpoint[0].gameObject.SetActive(false);
                skillpoint[1].gameObject.SetActive(true);
                skillfont[0].gameObject.SetActive(false);
                skillfont[1].gameObject.SetActive(true);
            }
        }
        foreach (var skill in skills)
        {
            selskillitem[index].ID = ID;
            selskillitem[index].GID = skill.Value;
            selskillitem[index].SkillID = (int)skill.Key;
            selskillitem[index].SkillDescript.text = PetAssetManager.Instance.GetSkillDescriptionForEvolve(ID,skill.Value,(int)skill.Key);
            index++;
        }
        

    }
    public override void OnClickEventEntry(GameObject clickedObj)
    {
        base.OnClickEventEntry(clickedObj);
    }

    protected override void OnHide()
    {
        base.OnHide();
        mainCamera.transform.localPosition = new Vector3(0, mainCamera.transform.localPosition.y, mainCamera.transform.localPosition.z);
        GameObject.Destroy(petShow);
        UIManager.Instance.ShowUI(typeof(UI_Pets).Name, null, UIManager.UIRootType.Normal);
        UIManager.Instance.ShowUI(typeof(UI_Set).Name, null, UIManager.UIRootType.Normal);
        UIManager.Instance.ShowUI(typeof(UI_Coin).Name, null, UIManager.UIRootType.Normal);
    }
}
