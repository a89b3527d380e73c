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
    private GameObject cm;//摄像机
    public List<UI_SelSkill_Item> selskillitem;//选择技能脚本
    public UIGrid itemgrid;//Grid组件
    public GameObject obj;
    GameObject cmpet;//摄像机
    float timescontrol;//摄像机控制
    int ID = 1;
    /// <summary>
    /// Hides the skill items and closes the pet screen, then pans both cameras right. obj is
    /// revealed only once the pan ends, in Cameracontrol.
    /// </summary>
    protected override void OnShow()
    {
        base.OnShow();
        obj.SetActive(false);
        UIManager.Instance.CloseUI("UI_Pets",false);
        InsData();
        
        
        cm = GameObject.FindGameObjectWithTag("MainCamera");
        cmpet = GameObject.FindGameObjectWithTag("RoleShow");
        InvokeRepeating("Cameracontrol", 0.1f, 0.01f);
        
    }

    /// <summary>
    /// 摄像机控制
    /// </summary>
    void Cameracontrol()
    {
        // Each tick adds 0.008 and stops at 0.6, which takes about 75 ticks. The invoke is
        // cancelled once x reaches 0.6, and the mask is closed at that point.
        timescontrol += 0.008f;
        if(timescontrol>=0.6f)
        {
            timescontrol = 0.6f;
            cm.transform.localPosition = new Vector3(timescontrol, cm.transform.localPosition.y, cm.transform.localPosition.z);
            cmpet.transform.localPosition = new Vector3(timescontrol, cmpet.transform.localPosition.y, cmpet.transform.localPosition.z);
            obj.SetActive(true);
            UIManager.Instance.CloseUI("UI_Mask", false);
            CancelInvoke("Cameracontrol");
        }
        cm.transform.localPosition = new Vector3(timescontrol, cm.transform.localPosition.y, cm.transform.localPosition.z);
        cmpet.transform.localPosition = new Vector3(timescontrol, cmpet.transform.localPosition.y, cmpet.transform.localPosition.z);
    }
    /// <summary>
    /// 从表格中加载UI相关数据
    /// </summary>
    private void InsData()
    {
        int num = 0;

        // The pet id comes from the show parameter's text and falls back to 1, or to the last id
        // used, when no parameter is given.
        if (_parameterExtend != null)
        {
            ID = int.Parse(_parameterExtend.ToString());
        }

        Dictionary<GameCommon.PetEvolveData.EvolveSkill, int> pe = PetAssetManager.Instance.GetEvolvingSkills(ID);
        
        //初始化，清空选择状态
        foreach (var item in selskillitem)
        {
            foreach (var btn in item.Btnstate)
            {
                btn.gameObject.SetActive(false);
            }
        }
        // With zero or one skill, the second item is destroyed and the grid is re-laid out. The
        // loop below writes into selskillitem by index, so pe must hold no more entries than the
        // items still alive.
        if (pe.Count <= 1)
        {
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
        foreach (var i in pe)
        {
            selskillitem[num].ID = ID;
            selskillitem[num].GID = i.Value;
            selskillitem[num].SkillID = (int)i.Key;
            selskillitem[num].SkillDescript.text = PetAssetManager.Instance.GetSkillDescriptionForEvolve(ID,i.Value,(int)i.Key);
            num++;
        }
        

    }
    public override void OnClickEventEntry(GameObject clickedObj)
    {
        base.OnClickEventEntry(clickedObj);
    }

    /// <summary>
    /// The main camera is returned to x = 0 and the pet preview camera object is destroyed. The
    /// pet, settings and coin screens are then reopened.
    /// </summary>
    protected override void OnHide()
    {
        base.OnHide();
        cm.transform.localPosition = new Vector3(0, cm.transform.localPosition.y, cm.transform.localPosition.z);
        GameObject.Destroy(cmpet);
        UIManager.Instance.ShowUI(typeof(UI_Pets).Name, null, UIManager.UIRootType.Normal);
        UIManager.Instance.ShowUI(typeof(UI_Set).Name, null, UIManager.UIRootType.Normal);
        UIManager.Instance.ShowUI(typeof(UI_Coin).Name, null, UIManager.UIRootType.Normal);
    }
}
