/*
 * Drives the mode-selection screen, which has level mode, endless mode, and a lock that can hide
 * endless mode. OnShow refreshes the lock and both info labels from SaveDataManager. Clicks go
 * through OnClickEventEntry: return and lock clicks are handled at once, and other clicks start
 * the OnClickMode coroutine. That coroutine plays a particle effect, waits, then opens
 * UI_LevelMode or, once a player name exists, UI_Ready. Before opening either screen it closes the
 * settings and task screens and this screen.
 */
using GameCommon;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 模式选择界面
/// </summary>
public class UI_SelectMode : UIBase
{
    public UILabel levelInfo;   // 关卡模式信息：章节、关卡
    public UILabel endlessInfo; // 无尽模式信息：排名、最高分值
    public GameObject EndlessmodeLock;//无尽关卡锁
    public List<GameObject> ClickEffects = new List<GameObject>();

    protected override void Init()
    {
        base.Init();

    }

    protected override void OnShow()
    {
        base.OnShow();

        // The lock is hidden only when both conditions hold, so a saved unlock has no effect while
        // GuideProgress is 3 or less.
        if (SaveDataManager.GuideProgress > 3 && SaveDataManager.UnlockSelmode == 2)
        {
            if (EndlessmodeLock != null)
                EndlessmodeLock.gameObject.SetActive(false);
        }
        // Each chapter holds 15 levels; for example, LevelProgress 16 gives chapter 16/15+1 = 2
        // and level 17, so the level shown is the overall count, not the position within the
        // chapter.
        int curChapter = SaveDataManager.LevelProgress / 15 + 1;
        int curLevel = SaveDataManager.LevelProgress + 1;
        this.levelInfo.text = string.Format("章节：第{0}章\n关卡：{1}关", curChapter, curLevel);
        this.endlessInfo.text = string.Format("排名：{0}\n得分：{1}", SaveDataManager.HistoryHighestRank, SaveDataManager.HighScoreInEndless);
    }

    /// <summary>
    /// Saves the unlock flag that OnShow checks, then shows the lock so its "sui" clip can play
    /// once before the object is destroyed 0.7 seconds later.
    /// </summary>
    public void Playunlock()
    {
        if (EndlessmodeLock != null)
        {
            SaveDataManager.UnlockSelmode = 2;
            EndlessmodeLock.gameObject.SetActive(true);
            Animation a = EndlessmodeLock.GetComponentInChildren<Animation>();
            if (a != null)
            {
                a["sui"].wrapMode = WrapMode.Once;
                a.CrossFade("sui");
            }

            AudioController.Instance.Play(SoundID.Unlock, false, AudioType.Sound);
            // After this runs, EndlessmodeLock becomes null in Unity's sense, which is why OnShow
            // and this method test it first.
            GameObject.Destroy(EndlessmodeLock, 0.7f);
        }
    }

    public override void OnClickEventEntry(GameObject clickedObj)
    {
        base.OnClickEventEntry(clickedObj);

        // 返回
        if (clickedObj.name == "ReturnButton")
        {
            AudioController.Instance.Play(SoundID.ReturnKey, false, AudioType.Button);

            Hide();

            return;
        }
        else if (clickedObj.name == "EndlessModeLock")
        {
            UIManager.Instance.ShowUI(typeof(UI_LockTip).Name, "UI_LockTip_font3", UIManager.UIRootType.Normal);
            return;
        }

        // Starting by name lets the string-based StopCoroutine cancel a click still waiting out
        // its delay, so rapid clicks lead to one navigation.
        base.StopCoroutine("OnClickMode");
        base.StartCoroutine("OnClickMode", clickedObj);
    }

    
    private IEnumerator OnClickMode(GameObject clickedObj)
    {
        // 进入：关卡模式
        if (clickedObj.name == "LevelMode")
        {
            PlayClickEffect(0);
            // The delay lets the click particle effect be seen before this screen closes.
            yield return new WaitForSeconds(0.6f);

            UIManager.UIEventNotify(UIEventType.UIMenuPart, false);
            
            UIManager.Instance.CloseUI("UI_Set",false);
            UIManager.Instance.CloseUI("UI_TaskAndAchieve", false);

            UIManager.Instance.ShowUI(typeof(UI_LevelMode).Name, UI_LevelMode.EnterMode.OpenCurrent, UIManager.UIRootType.Normal);

            UIManager.Instance.CloseUI("UI_SelectMode", true);
        }

        // 进入：无尽模式
        if (clickedObj.name == "EndlessMode")
        {
            PlayClickEffect(1);
            yield return new WaitForSeconds(0.6f);

            // An empty saved name counts as missing, so the name prompt appears again on the next
            // click.
            if (string.IsNullOrEmpty(SaveDataManager.EndLessModePlayerName))
            {
                string[] names = new string[] 
                {
                    "Neo",
                    "Shadow",
                    "Roller",
                    "King",
                    "Sandy",
                    "Don",
                    "Martin",
                    "Mikey",
                    "Winston",
                    "Alex",
                    "米小涛",
                    "小跟班",
                    "随风如云",
                    "柏拉图图",
                    "路人甲",
                    "泷泽",
                    "萱萱",
                    "绯色琉璃",
                    "牛奶糖",
                    "荷包蛋",
                    "肉小瘦",
                    "棉花糖",
                    "向乞丐求面包",
                    "桐少",
                    "南笙几梦",
                    "锅大侠",
                    "战神",
                    "小海绵哟",
                    "倔强的小草",
                    "苍月",
                };
                // The callback saves the name and enters the game only if it passes the
                // sensitive-word check; a rejected name shows a tip and nothing is saved.
                UI_Name4Sex.ShowName("你的名字", names, delegate(string x)
                {
                    if (UI_Name.IsSensitiveTxt(x))
                    {
                        UI_TipFrame.ShowTip("提示", "不能包含敏感词汇");
                    }
                    else
                    {
                        SaveDataManager.EndLessModePlayerName = x;
                        if (!string.IsNullOrEmpty(x) && x.Length > 0)
                        {
                            EnterEndlessGame();
                        }
                    }
                });
            }
            else
            {
                EnterEndlessGame();
            }
        }

        yield return null;
    }

    private void PlayClickEffect(int idx)
    {
        // Out-of-range indexes do nothing; index 0 is used for level mode and 1 for endless mode.
        if (idx >= 0 && idx < ClickEffects.Count)
        {
            ClickEffects[idx].GetComponent<ParticleSystem>().Play();
        }
    }

    /// <summary>
    /// Follows the same close-and-open order as level mode, but opens UI_Ready with no argument.
    /// </summary>
    private void EnterEndlessGame()
    {

        UIManager.UIEventNotify(UIEventType.UIMenuPart, false);

        UIManager.Instance.CloseUI("UI_Set",false);
        UIManager.Instance.CloseUI("UI_TaskAndAchieve", false);

        UIManager.Instance.ShowUI(typeof(UI_Ready).Name, null, UIManager.UIRootType.Normal);

        // This screen is closed last, after the next screen has been requested.
        UIManager.Instance.CloseUI("UI_SelectMode", true);
    }
}
