/*
 * Runs the character selection screen for four roles. It previews a role, shows its level, level
 * cap, upgrade cost and stat bars, and lets the player unlock, upgrade and adopt it. OnShow fills
 * the labels for the guide role or the saved role and marks the saved role. OnClickEventEntry
 * routes each button by its GameObject name and keeps the previewed role in Linshi. Every click
 * ends with GetLevelUpCoin(Linshi), which refreshes the labels and the IsCoin/IsLevelUp flags; the
 * next level-up press reads those flags. Init registers the quality handler and Dispose removes
 * it, while OnHide clears Linshi.
 */
using System.Collections.Generic;
using Aperture;
using UnityEngine;
using System.Collections ;
using GameCommon;

public class UI_SelRole : UIBase
{
    /// <summary>
    /// 大图
    /// </summary>
    private GameObject Role;
    private GameObject player;
    /// <summary>
    /// 货币
    /// </summary>
    public UISprite PayTypeSprite;
    /// <summary>
    /// 等级
    /// </summary>
    public UILabel CurrentLevel;
    /// <summary>
    /// 消耗
    /// </summary>
    public UILabel LevelCoin;

    /// <summary>
    /// Holds the cost from the last GetLevelUpCoin call that found the role below its cap; at or
    /// above the cap the old value is kept and returned.
    /// </summary>
    private int LevelUpCoinCount;//升级消耗

    /// <summary>
    /// 人物图象
    /// </summary>
    public GameObject[] roleshow;
    /// <summary>
    /// 进度条
    /// </summary>
    public UISlider[] rolepro;
    /// <summary>
    /// 等级上限
    /// </summary>
    public UILabel LVUpper;
    /// <summary>
    /// Rewritten on every GetLevelUpCoin call: reset to true, then set false when the role's
    /// level-up pay type is 2. RoleLvup then passes 1 or 2 to GameFlow.Pay.
    /// </summary>
    bool IsCoin = true;//判断用钻石还是金币升级 true为金币false为钻石
    /// <summary>
    /// Also rewritten by each GetLevelUpCoin call, so it describes the role last passed there, not
    /// necessarily the role clicked next.
    /// </summary>
    bool IsLevelUp = true;//判断等级是否已满
    Animation _animation;
    /// <summary>
    /// Role currently previewed on this screen, 1 to 4; 0 means nothing has been picked since
    /// OnHide. Clicking Use copies it into SaveDataManager.CurrentRoleID.
    /// </summary>
    int Linshi;

    Dictionary<string, float> SelrolePro;

    /// <summary>
    /// 解锁按钮
    /// </summary>
    public UISprite BtnUnlock;
    /// <summary>
    /// 解锁消耗
    /// </summary>
    public UILabel UnlockCoin;
    /// <summary>
    /// 解锁货币类型
    /// </summary>
    public UISprite PaytypeSprite;

    /// <summary>
    /// Target scales for the back-button tween in Changescale: it grows to Maxscale first, then
    /// shrinks to Minscale while fading out.
    /// </summary>
    public Vector3 Minscale = new Vector3(.8f, .8f, .8f);
    public Vector3 Maxscale = new Vector3(1.1f, 1.1f, 1.1f);

    /// <summary>
    /// Marker sprites indexed by role ID minus one; OnShow enables only the one for the saved role.
    /// </summary>
    public UISprite[] Right;
    /// <summary>
    /// When non-zero, OnShow and IntisRole open on this role instead of the saved one, and it must
    /// lie between 1 and roleshow.Length for the toggle lookup in IntisRole.
    /// </summary>
    public static int roleidtoGuide =0;

    public static int IsUserClothers;

    /// <summary>
    /// Effect objects switched on or off together when the quality setting changes.
    /// </summary>
    public Transform[] Effectmanage;
    //升级特效
    GameObject lveffec;
   
    public UISprite Uppersprite;

    protected override void Init()
    {
        base.Init();

        // This writes the shared material, so every renderer using that material gets the new
        // render queue. Effectmanage needs at least one entry or Init throws.
        Effectmanage[0].renderer.sharedMaterial.renderQueue = 3011;

        // Paired with the unregister call in Dispose, so the handler stops firing once the screen
        // is disposed.
        UIManager.RegisterUIEventHander(UIEventType.QualityChanged, OnEvent);

    }

    private void OnEvent(UIEventType eventType, object parma)
    {
        if (eventType == UIEventType.QualityChanged)
        {
            // The parameter is compared by its string form: "Low" hides all effects, and any other
            // quality shows them again.
            if (parma.ToString() == "Low")
            {
                for (int i = 0; i < Effectmanage.Length; i++)
                {
                    Effectmanage[i].active = false;
                }
            }
            else
            {
                for (int i = 0; i < Effectmanage.Length; i++)
                {
                    Effectmanage[i].active = true;
                }
            }

        }
    }
    /// <summary>
    /// 进度条
    /// </summary>
    /// <param name="id"></param>
    /// <param name="level"></param>
    public void RoleProShow(int id, int level)
    {
        //当前人物属性
        if (id == 1)
        {
            // Each slider is matched by its GameObject name, and which RoleAssetmanager getter
            // feeds a given name differs per role ID. An ID outside 1 to 4 leaves every slider
            // unchanged.
            for (int i = 0; i < rolepro.Length; i++)
            {
                if (rolepro[i].name == "UI_SelRole_TouchCoin")
                {
                    // Values are divided by 1 or by 12 to fit the slider's 0 to 1 range. For
                    // example, a getter returning 6 under the divide-by-12 rule gives a value of
                    // 0.5.
                    rolepro[i].value = (float)RoleAssetmanager.Instance.RoleScoreAddition(1) / 1;
                }
                if (rolepro[i].name == "UI_SelRole_Protection")
                {
                    rolepro[i].value = (float)RoleAssetmanager.Instance.GetMagneticPro(1) / 12;

                }
                if (rolepro[i].name == "UI_SelRole_Magnetic")
                {

                    rolepro[i].value = (float)RoleAssetmanager.Instance.GetProtectionPro(1) / 12;
                }
                if (rolepro[i].name == "UI_SelRole_GhostDrug")
                {
                    rolepro[i].value = (float)RoleAssetmanager.Instance.GetGhostDrugPro(1) / 12;
                }

            }
        }
        //JOE
        if (id == 2)
        {
            for (int i = 0; i < rolepro.Length; i++)
            {
                if (rolepro[i].name == "UI_SelRole_TouchCoin")
                {
                    rolepro[i].value = (float)RoleAssetmanager.Instance.RoleCoinAddition(2) / 1;
                }
                if (rolepro[i].name == "UI_SelRole_Protection")
                {
                    rolepro[i].value = (float)RoleAssetmanager.Instance.GetStartAndSpeedPro(2) / 12;

                }
                if (rolepro[i].name == "UI_SelRole_Magnetic")
                {

                    rolepro[i].value = (float)RoleAssetmanager.Instance.GetProtectionPro(2) / 12;
                }
                if (rolepro[i].name == "UI_SelRole_GhostDrug")
                {
                    rolepro[i].value = (float)RoleAssetmanager.Instance.GetGhostDrugPro(2) / 12;
                }

            }
        }
        //哎吉
        if (id == 3)
        {
            for (int i = 0; i < rolepro.Length; i++)
            {
                if (rolepro[i].name == "UI_SelRole_TouchCoin")
                {
                    rolepro[i].value = (float)RoleAssetmanager.Instance.RoleCoinAddition(3) / 1;
                }
                if (rolepro[i].name == "UI_SelRole_Protection")
                {
                    rolepro[i].value = (float)RoleAssetmanager.Instance.RoleScoreAddition(3) / 1;

                }
                if (rolepro[i].name == "UI_SelRole_Magnetic")
                {

                    rolepro[i].value = (float)RoleAssetmanager.Instance.GetTouchCoinPro(3) / 12;
                }
                if (rolepro[i].name == "UI_SelRole_GhostDrug")
                {
                    rolepro[i].value = (float)RoleAssetmanager.Instance.GetMagneticPro(3) / 12;
                }

            }
        }
        //野兽
        if (id == 4)
        {
            for (int i = 0; i < rolepro.Length; i++)
            {
                if (rolepro[i].name == "UI_SelRole_TouchCoin")
                {
                    rolepro[i].value = (float)RoleAssetmanager.Instance.RoleCoinAddition(4) / 1;
                }
                if (rolepro[i].name == "UI_SelRole_Protection")
                {
                    rolepro[i].value = (float)RoleAssetmanager.Instance.RoleScoreAddition(4) / 1;

                }
                if (rolepro[i].name == "UI_SelRole_Magnetic")
                {

                    rolepro[i].value = (float)RoleAssetmanager.Instance.GetStartAndSpeedPro(4) / 12;
                }
                if (rolepro[i].name == "UI_SelRole_GhostDrug")
                {
                    rolepro[i].value = (float)RoleAssetmanager.Instance.GetGhostDrugPro(4) / 12;
                }

            }
        }
    }

    public override void OnClickEventEntry(GameObject clickedObj)
    {
        base.OnClickEventEntry(clickedObj);
        // Linshi is 0 right after OnHide resets it, so the first click of a visit starts from the
        // role OnShow previewed (the guide role, else the saved current role) rather than from no role.
        if (Linshi == 0)
        {
            Linshi = roleidtoGuide == 0 ? SaveDataManager.CurrentRoleID : roleidtoGuide;
        }
        // Adopts the previewed role, closes this screen and sends UIMenuPart true, undoing the
        // false that OnShow sent.
        if (clickedObj.name == "UI_SelRole_Use")
        {
            SaveDataManager.CurrentRoleID = Linshi;

            UIManager.Instance.CloseUI(typeof(UI_SelRole).Name, false);
            UIManager.UIEventNotify(UIEventType.UIMenuPart, true);

        }
        else if (clickedObj.name == "UI_SelRole_Role1")
        {
            // Each role owns a range of outfit IDs: role 1 owns 1 to 7, role 2 owns 8 to 10, role
            // 3 owns 11 to 13 and role 4 owns 14 to 16. If the worn outfit is in the clicked
            // role's range it is previewed; otherwise the base role ID is shown. For example, with
            // outfit 9 worn, clicking Role2 shows 9 and clicking Role1 shows 1.
            if (SaveDataManager.CurUseClothers != 0 && SaveDataManager.CurUseClothers <=7)
            {
                UI_Menu_PreShow.Instance.RoleShow(SaveDataManager.CurUseClothers, 0, GlobalEnumDefine.LayerIdForPreVew);
            }
            else
            {
                UI_Menu_PreShow.Instance.RoleShow(1, 0, GlobalEnumDefine.LayerIdForPreVew);
            }
           
            BtnUnlock.gameObject.active = false;
            Linshi = 1;
			
			// Any UI audio already playing is stopped first so the switch sounds do not overlap;
			// Linshi is passed along with the sound ID.
			if(AudioController.Instance.UIAudio!=null)
			{
				AudioController.Instance.UIAudio.Stop();
			}
			AudioController.Instance.Play(SoundID.UI_SwithRole, Linshi, false, AudioType.Sound);
            
		}
        else if (clickedObj.name == "UI_SelRole_Role2")
        {
            if (SaveDataManager.CurUseClothers > 7 && SaveDataManager.CurUseClothers <=10)
            {
                UI_Menu_PreShow.Instance.RoleShow(SaveDataManager.CurUseClothers, 0, GlobalEnumDefine.LayerIdForPreVew);
            }
            else
            {
                UI_Menu_PreShow.Instance.RoleShow(2, 0, GlobalEnumDefine.LayerIdForPreVew);
            }
            Linshi = 2;
			if(AudioController.Instance.UIAudio!=null)
			{
				AudioController.Instance.UIAudio.Stop();
			}
			AudioController.Instance.Play(SoundID.UI_SwithRole, Linshi, false, AudioType.Sound);
            
            // A level of 0 or below means the role is locked, so the unlock button is shown with
            // its price. Unlocking later sets the level to 1.
            if (SaveDataManager.JoeLevel <= 0)
            {
                BtnUnlock.gameObject.active = true;
                this.PaytypeSprite.spriteName = "UI_Menu_coin";
                // The label text doubles as the price: the Unlock branch parses it back with
                // int.Parse and chooses the currency from PaytypeSprite.spriteName.
                this.UnlockCoin.text = "38000";
                this.BtnUnlock.GetComponentInChildren<UISprite>().gameObject.active = true;
            }
            else
            {

                BtnUnlock.gameObject.active = false;
            }
        }
        else if (clickedObj.name == "UI_SelRole_Role3")
        {
            if (SaveDataManager.CurUseClothers > 10 && SaveDataManager.CurUseClothers <=13)
            {
                UI_Menu_PreShow.Instance.RoleShow(SaveDataManager.CurUseClothers, 0, GlobalEnumDefine.LayerIdForPreVew);
            }
            else
            {
                UI_Menu_PreShow.Instance.RoleShow(3, 0, GlobalEnumDefine.LayerIdForPreVew);
            }
            Linshi = 3;
			if(AudioController.Instance.UIAudio!=null)
			{
				AudioController.Instance.UIAudio.Stop();
			}
			AudioController.Instance.Play(SoundID.UI_SwithRole, Linshi, false, AudioType.Sound);
			
            if (SaveDataManager.AiJiLevel <= 0)
            {
                BtnUnlock.gameObject.active = true;
                this.PaytypeSprite.spriteName = "UI_Menu_Diamond";
                this.UnlockCoin.text = "340";
                this.BtnUnlock.GetComponentInChildren<UISprite>().gameObject.active = true;
            }
            else
            {

                BtnUnlock.gameObject.active = false;
            }
        }
        else if (clickedObj.name == "UI_SelRole_Role4")
        {
            if (SaveDataManager.CurUseClothers > 13 && SaveDataManager.CurUseClothers <=16)
            {
                UI_Menu_PreShow.Instance.RoleShow(SaveDataManager.CurUseClothers, 0, GlobalEnumDefine.LayerIdForPreVew);
            }
            else
            {
                UI_Menu_PreShow.Instance.RoleShow(4, 0, GlobalEnumDefine.LayerIdForPreVew);
            }
            Linshi = 4;
			if(AudioController.Instance.UIAudio!=null)
			{
				AudioController.Instance.UIAudio.Stop();
			}
			AudioController.Instance.Play(SoundID.UI_SwithRole, Linshi, false, AudioType.Sound);
			
            Debuger.Log("~~" + SaveDataManager.YeShouLevel);
            if (SaveDataManager.YeShouLevel <= 0)
            {
                BtnUnlock.gameObject.active = true;
                this.PaytypeSprite.spriteName = "UI_Menu_Diamond";
                this.UnlockCoin.text = "400";
                this.BtnUnlock.GetComponentInChildren<UISprite>().active = true;
            }
            else
            {
                BtnUnlock.gameObject.active = false;
            }
        }
        else if (clickedObj.name == "ReturnButton")
        {
			AudioController.Instance.Play(SoundID.ReturnKey, false, AudioType.Button);
            // The coroutine is stopped by name before it starts, so a repeated click restarts the
            // animation instead of running two copies.
            StopCoroutine("Changescale");
            StartCoroutine("Changescale");
            // Resets the 3D preview through the argument-less RoleShow overload while the close
            // animation runs.
            UI_Menu_PreShow.Instance.RoleShow();
        }
        else if (clickedObj.name == "UI_SelRole_BtnLevel")//加号按钮
        {
            // Roles 2 to 4 can level up only once unlocked (level above 0), and role 1 can always
            // level up; otherwise a "not unlocked" tip is shown.
            if (Linshi == 2)
            {
                if (SaveDataManager.JoeLevel > 0)
                {
                    RoleLvup();
                }
                else
                {
                    UI_TipFrame.ShowTip("人物", "人物未解锁！", 1);
                }
            }
            else if (Linshi == 3)
            {
                if (SaveDataManager.AiJiLevel > 0)
                {
                    RoleLvup();
                }
                else
                {
                    UI_TipFrame.ShowTip("人物", "人物未解锁！", 1);
                }
            }
            else if (Linshi == 4)
            {
                if (SaveDataManager.YeShouLevel > 0)
                {
                    RoleLvup();
                }
                else
                {
                    UI_TipFrame.ShowTip("人物", "人物未解锁！", 1);
                }
            }
            else if (Linshi == 1)
            {
                RoleLvup();
            }
            else if (IsLevelUp == true)
            {
                // Reached only when Linshi is none of 1 to 4 and the last GetLevelUpCoin call
                // found room below the cap. This path charges for and levels
                // SaveDataManager.CurrentRoleID, with no effects or sound.
                if (IsCoin == true)
                {
                    if (GameFlow.Pay(1, GetLevelUpCoin(SaveDataManager.CurrentRoleID)))
                    {
                        RoleAssetmanager.Instance.LevelUp(SaveDataManager.CurrentRoleID);
                    }
                }
                else
                {
                    if (GameFlow.Pay(2, GetLevelUpCoin(SaveDataManager.CurrentRoleID)))//升级所用货币
                    {
                        RoleAssetmanager.Instance.LevelUp(SaveDataManager.CurrentRoleID);
                    }
                }
            }
            else
            {
                UI_TipFrame.ShowTip("人物", "人物等级已达上限，请您查看！", 1);
            }
     
        }
        else if (clickedObj.name == "UI_SelRole_Unlock")
        {
            // Currency 1 goes with the coin sprite and currency 2 with the diamond sprite. After a
            // successful payment, the coin path sets a level only for role 2 and the diamond path
            // only for roles 3 and 4.
            if (this.PaytypeSprite.spriteName == "UI_Menu_coin")
            {
                if (GameFlow.Pay(1, int.Parse(this.UnlockCoin.text)))
                {
                    BtnUnlock.gameObject.active = false;
                    if (Linshi == 2)
                    {
                        SaveDataManager.JoeLevel = 1;
						JavaCommunication.Instance.OnTDEvent("JOE购买次数","");
                        GlobalEvent.NotifyAchieveChanged(AchieveData.eAchieveConditionType.UnLockRole, 1);
                    }
                }
            }
            else if (PaytypeSprite.spriteName == "UI_Menu_Diamond")
            {
                if (GameFlow.Pay(2, int.Parse(this.UnlockCoin.text)))
                {
                    BtnUnlock.gameObject.active = false;
                    if (Linshi == 3)
                    {
                        SaveDataManager.AiJiLevel = 1;
						JavaCommunication.Instance.OnTDEvent("猫女购买次数","");
                        GlobalEvent.NotifyAchieveChanged(AchieveData.eAchieveConditionType.UnLockRole, 1);
                    }
                    if (Linshi == 4)
                    {
                        SaveDataManager.YeShouLevel = 1;
						JavaCommunication.Instance.OnTDEvent("虎男购买次数","");
                        GlobalEvent.NotifyAchieveChanged(AchieveData.eAchieveConditionType.UnLockRole, 1);
                    }
                }
            }
            Debuger.Log("~~" + SaveDataManager.YeShouLevel);
        }
        else if (clickedObj.name == "UI_SelRole_ChangeClother")
        {
			
           
            UIManager.Instance.ShowUI(typeof(UI_ShowClothers).Name, null, UIManager.UIRootType.Normal);
            UIManager.Instance.CloseUI(typeof(UI_SelRole).Name, false);

        }

        // UI_ShowClothers.clo receives the previewed role whenever one has been chosen, which
        // covers the ChangeClother branch above.
        if (Linshi != 0)
        {
            UI_ShowClothers.clo = Linshi;
        }

        // Runs after every click, so labels, stat bars and the IsCoin/IsLevelUp flags follow
        // Linshi, including right after a level-up or unlock.
        GetLevelUpCoin(Linshi);


    }
    //改变上一个界面按钮缩放显示
    IEnumerator Changescale()
    {
		// Pops to 1.1 over 0.07 s, then shrinks to 0.8 and fades to alpha 0. The screen is hidden
		// 0.1 s into that second tween, and the menu, settings and coin screens reopen.
		AudioController.Instance.Play(SoundID.UI_Back, false, AudioType.Sound);
        TweenScale.Begin(this.gameObject, 0.07f, Maxscale);

        yield return new WaitForSeconds(0.07f);
        TweenScale.Begin(this.gameObject, 0.1f, Minscale);
        TweenAlpha.Begin(this.gameObject, 0.15f, 0);

        yield return new WaitForSeconds(0.1f);
        // Sends UIMenuPart true, the same notice the Use branch sends, before the menu screens are
        // shown again.
        UIManager.UIEventNotify(UIEventType.UIMenuPart, true);
        Hide();
        UIManager.Instance.ShowUI(typeof(UI_Menu).Name, null, UIManager.UIRootType.Normal);
        UIManager.Instance.ShowUI(typeof(UI_Set).Name, null, UIManager.UIRootType.Normal);
        UIManager.Instance.ShowUI(typeof(UI_Coin).Name, null, UIManager.UIRootType.Normal);//UI_coin界面

        // The scale and alpha are restored to 1 so the next time the screen opens it is not left
        // at the shrunken 0.8 or faded out.
        this.gameObject.transform.localScale = Vector3.one;
        TweenAlpha.Begin(this.gameObject, 0f, 1f);

    }
    //人物升级
    void RoleLvup()
    {
        // IsLevelUp and IsCoin come from the GetLevelUpCoin call at the end of the previous click.
        // The GetLevelUpCoin(Linshi) inside Pay recomputes both flags and supplies the actual
        // cost.
        if (IsLevelUp == true)
        {
            if (IsCoin == true)
            {
                // Effects, the level-up, the sound and the task notice all run only when Pay
                // returns true.
                if (GameFlow.Pay(1, GetLevelUpCoin(Linshi)))
                {
                    // Both effects destroy themselves after 3 seconds. Only the coin path keeps a
                    // reference to the first one in lveffec.
                    EffectAssetManager.CreateEffect("LvUP_shengji", Vector3.zero, delegate(GameObject o)
                    {
                        lveffec = o;
                        GameObject.Destroy(o, 3);
                    });
					
					// The text effect is placed 0.7 units up and rotated to (90, -180, 0).
					EffectAssetManager.CreateEffect("LV_up_zi",new Vector3 (0,0.7f,0),delegate(GameObject p){
                         p.transform.localEulerAngles=new Vector3(90,-180,0);
						 GameObject.Destroy(p,3);
					    
					});
					
                    RoleAssetmanager.Instance.LevelUp(Linshi);
                    AudioController.Instance.Play(SoundID.Success, false, 2);
                    // Reports a RoleSelected task change carrying the upgraded role's ID.
                    GlobalEvent.NotyfyTaskChangedOther(TaskData.eTaskConditionType_Other.RoleSelected, (int)Linshi);
                }
            }
            else
            {
                if (GameFlow.Pay(2, GetLevelUpCoin(Linshi)))
                {
                    EffectAssetManager.CreateEffect("LvUP_shengji", Vector3.zero, delegate(GameObject o)
                    {
                        GameObject.Destroy(o, 3);
                    });
                    EffectAssetManager.CreateEffect("LV_up_zi", new Vector3(0, 0.7f, 0), delegate(GameObject p)
                        {
                            p.transform.localEulerAngles = new Vector3(90, -180, 0);
                            GameObject.Destroy(p, 3);

                        });
                    RoleAssetmanager.Instance.LevelUp(Linshi);
                    AudioController.Instance.Play(SoundID.Success, false, 2);
                    GlobalEvent.NotyfyTaskChangedOther(TaskData.eTaskConditionType_Other.RoleSelected, (int)Linshi);
                }
            }
        }
        else
        {
            UI_TipFrame.ShowTip("人物", "等级已达上限！", 1);
        }
    }

    protected override void OnShow()
    {
        base.OnShow();

        // IntisRole waits 0.1 s before calling into UI_Menu_PreShow to show the role.
        StartCoroutine("IntisRole");

        UIManager.Instance.ShowUI(typeof(UI_Coin).Name, null, UIManager.UIRootType.Normal);
        UIManager.Instance.ShowUI(typeof(UI_Set).Name, null, UIManager.UIRootType.Normal);
        // Sends UIMenuPart false while this screen is open; Use and Changescale send true again.
        UIManager.UIEventNotify(UIEventType.UIMenuPart, false);




        UI_ShowClothers.clo = SaveDataManager.CurrentRoleID;
        // Labels are filled for the guide role when one is set, else for the saved role.
        if (roleidtoGuide == 0)
        {
            GetLevelUpCoin(SaveDataManager.CurrentRoleID);
        }
        else
        {
            GetLevelUpCoin(roleidtoGuide);
        }

        BtnUnlock.gameObject.active = false;

        // The marker and toggle follow the saved role even when a guide role is being previewed.
        // An ID outside 1 to 4 leaves them as they were.
        if (SaveDataManager.CurrentRoleID == 1)
        {
            Right[0].enabled = true;
            roleshow[0].GetComponent<UIToggle>().isChecked = true;
            for (int i = 0; i < Right.Length; i++)
            {
                if (i != 0)
                {
                    Right[i].enabled = false;
                }
            }
        }
        if (SaveDataManager.CurrentRoleID == 2)
        {
            Right[1].enabled = true;
            roleshow[1].GetComponent<UIToggle>().isChecked = true;
            for (int i = 0; i < Right.Length; i++)
            {
                if (i != 1)
                {
                    Right[i].enabled = false;
                }
            }
        }
        if (SaveDataManager.CurrentRoleID == 3)
        {
            Right[2].enabled = true;
            roleshow[2].GetComponent<UIToggle>().isChecked = true;
            for (int i = 0; i < Right.Length; i++)
            {
                if (i != 2)
                {
                    Right[i].enabled = false;
                }
            }
        }
        if (SaveDataManager.CurrentRoleID == 4)
        {
            Right[3].enabled = true;
            roleshow[3].GetComponent<UIToggle>().isChecked = true;
            for (int i = 0; i < Right.Length; i++)
            {
                if (i != 3)
                {
                    Right[i].enabled = false;
                }
            }
        }
    }

    private IEnumerator IntisRole()
    {
        yield return new WaitForSeconds(.1f);
        if (roleidtoGuide == 0)
        {
            UI_Menu_PreShow.Instance.RoleShow();
        }
        else
        {
            UI_Menu_PreShow.Instance.RoleShow(roleidtoGuide, 0, GlobalEnumDefine.LayerIdForPreVew);
            // roleidtoGuide minus one indexes roleshow, so a guide role of 2 checks roleshow[1].
            roleshow[roleidtoGuide - 1].GetComponent<UIToggle>().value = true;
        }
    }

    protected override void OnHide()
    {
        base.OnHide();
        // Clearing Linshi makes the next visit's first click start from the guide or saved role.
        Linshi = 0;
        // Slots 1 to 4 are checked and each non-zero pet ID is shown again in its slot.
        for (int i = 1; i <= 4; i++)
        {
            int Petid = SaveDataManager.getPetIDInPos(i);
            if (Petid != 0)
            {
                UI_Menu_PreShow.Instance.PetShow(Petid, i, false);
            }
        }
    }


    /// <summary>
    /// 人物消耗
    /// </summary>
    /// <param name="currid"></param>
    /// <returns></returns>
    public int GetLevelUpCoin(int currid)
    {
        // Both flags start at true and are lowered below, so a role with no cap reached and pay
        // type 1 leaves them both true.
        IsLevelUp = true;
        IsCoin = true;
        CurrentLevel.text = RoleAssetmanager.Instance.GetRoleLevel(currid).ToString();//获取当前等级
        int CurrentUpper = RoleAssetmanager.Instance.GetLevelUpper(currid);
        this.LVUpper.text = CurrentUpper.ToString();
        // The level is compared by parsing the label just written. For example, level 3 with cap
        // 10 takes this branch; pay type 2 then sets the diamond sprite and IsCoin to false, and
        // the cost is returned.
        if (int.Parse(CurrentLevel.text.ToString()) < CurrentUpper)
        {
			Uppersprite.gameObject.SetActive(false);
            if (RoleAssetmanager.Instance.GetLevelupPaytype(currid) == 1)
            {
                PayTypeSprite.spriteName = "UI_Menu_coin";
                LevelCoin.text = RoleAssetmanager.Instance.GetLevelUpCoin(currid).ToString();
            }
            else if (RoleAssetmanager.Instance.GetLevelupPaytype(currid) == 2)
            {
                PayTypeSprite.spriteName = "UI_Menu_Diamond";
                LevelCoin.text = RoleAssetmanager.Instance.GetLevelUpCoin(currid).ToString();
                IsCoin = false;
            }
            else
            {
                UI_TipFrame.ShowTip("系统错误", "位置：UI_selrole的GetLevelUpCoin方法中", 1);
            }
            // Parses whatever LevelCoin holds; with an unknown pay type that is the text left from
            // an earlier call.
            LevelUpCoinCount = int.Parse(LevelCoin.text);
        }
        else if (int.Parse(CurrentLevel.text.ToString()) == CurrentUpper)
        {
            // At exactly the cap the label shows "满 级" ("max level") and Uppersprite appears, but
            // LevelUpCoinCount is not updated.
            IsLevelUp = false;
            LevelCoin.text = "满 级";
			Uppersprite.gameObject.SetActive(true);
        }
        else
        {
            // Above the cap only IsLevelUp is lowered; the labels keep the previous role's cost.
            IsLevelUp = false;
        }
        // The stat bars are redrawn for the same role on every call, whichever branch ran.
        RoleProShow(currid, int.Parse(CurrentLevel.text.ToString()));

        // This is the field, not a fresh value, so at or above the cap the caller receives the
        // last cost computed.
        return LevelUpCoinCount;
    }
    /// <summary>
    /// Plays one roleshow TweenPosition forward and reverses every other entry whose index is not
    /// CurrentRoleID minus one. Nothing happens for IDs outside 1 to 4.
    /// </summary>
    private void DefaultSelRole()
    {
        if (SaveDataManager.CurrentRoleID == 1)
        {
            this.roleshow[0].GetComponent<TweenPosition>().PlayForward();
            for (int i = 0; i < roleshow.Length; i++)
            {
                if (i != 0)
                {
                    this.roleshow[i].GetComponent<TweenPosition>().PlayReverse();
                }
            }

        }
        else if (SaveDataManager.CurrentRoleID == 2)
        {
            this.roleshow[1].GetComponent<TweenPosition>().PlayForward();
            for (int i = 0; i < roleshow.Length; i++)
            {
                if (i != 1)
                {
                    this.roleshow[i].GetComponent<TweenPosition>().PlayReverse();
                }
            }
        }
        else if (SaveDataManager.CurrentRoleID == 3)
        {
            this.roleshow[1].GetComponent<TweenPosition>().PlayForward();
            for (int i = 0; i < roleshow.Length; i++)
            {
                if (i != 2)
                {
                    this.roleshow[i].GetComponent<TweenPosition>().PlayReverse();
                }
            }
        }
        else if (SaveDataManager.CurrentRoleID == 4)
        {
            this.roleshow[1].GetComponent<TweenPosition>().PlayForward();
            for (int i = 0; i < roleshow.Length; i++)
            {
                if (i != 3)
                {
                    this.roleshow[i].GetComponent<TweenPosition>().PlayReverse();
                }
            }
        }

    }
    protected override void Dispose()
    {
        base.Dispose();
        // Removes the quality handler registered in Init.
        UIManager.UnregisterUIEventHander(UIEventType.QualityChanged, OnEvent);
    }
}
