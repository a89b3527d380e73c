/*
 * Drives the task screen. It fills a main story entry, a list of daily entries and an optional
 * timed entry from TaskAssetManager string dictionaries and reward lists, and it routes button
 * clicks. OnShow and every click call OnInitTaskInfo, which refreshes the timed entry and the
 * story entry each time and refreshes the daily entries only once they are unlocked. In each
 * entry, the "button" value decides which one of its GO, GetReward or Complete buttons is visible.
 * Init subscribes to two UI events that update the countdown and the timed entry, and Dispose
 * unsubscribes from them.
 */
using GameCommon;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public class UI_TaskAndAchieve : UIBase
{
    public GameObject listGrid;

    GameObject mainItem;
    GameObject goTask;
    GameObject goAch;

    public GameObject TaskPanel;

    public UIButton TaskButton;
    public UI_Task_Items storyItem;
    public UI_Task_Items timeItem;
    public List<UI_Task_Items> dailyItems;
    public UIButton mainTaskButton;
    public UIButton dailyTaskButton;
    public UIButton timeTaskButton;
    public GameObject dailyLockedObj;
    private List<GameObject> dailyItem = new List<GameObject>();
    /// <summary>
    /// Changescale uses these two scales: it first pops the page up to Maxscale, then shrinks it to
    /// Minscale while it fades out.
    /// </summary>
    public Vector3 Minscale = new Vector3(0.8f, 0.8f, 0.8f); 
    public Vector3 Maxscale = new Vector3(1.1f, 1.1f, 1.1f);

	protected override void Init()
	{
        base.Init();

        // The same two handlers are removed in Dispose, so any event added here needs a matching
        // unregister there.
        UIManager.RegisterUIEventHander(UIEventType.ShowTaskTimeout, OnEvent);
        UIManager.RegisterUIEventHander(UIEventType.NotifyTimeTaskChanged, OnEvent);

        goTask = AssetLoader.Instance.LoadPreAsset("TaskItems");
        goAch = AssetLoader.Instance.LoadPreAsset("AchieveItems");
	}
    protected override void Dispose()
    {
        base.Dispose();
        UIManager.UnregisterUIEventHander(UIEventType.ShowTaskTimeout, OnEvent);
        UIManager.UnregisterUIEventHander(UIEventType.NotifyTimeTaskChanged, OnEvent);
    }

    void OnEvent(UIEventType eventType, object param)
    {
        if (eventType == UIEventType.ShowTaskTimeout)
        {
            string format = "{0}分{1}秒以后任务结束";
            // param is a total number of seconds, read through its string form; for example, 125
            // gives minutes 2 and seconds 5.
            int minutes = int.Parse(param.ToString()) / 60;
            int seconds = int.Parse(param.ToString()) % 60;

            timeItem.Timeout.text = string.Format(format, minutes, seconds);
        }

        if (eventType == UIEventType.NotifyTimeTaskChanged)
        {
            SetTimebtn();
        }
    }

    /// <summary>
    /// A currentTimeNum of -1 means there is no timed task, so the button is hidden. Both branches
    /// act only while this page is showing.
    /// </summary>
    void SetTimebtn()
    {
        // When a timed task exists, its entry is refilled from TaskAssetManager through
        // setParam_Times.
        if (TmpSaveData.currentTimeNum != -1)
        {
            if (UIManager.Instance.IsShowing(typeof(UI_TaskAndAchieve).Name))
            {
                timeTaskButton.gameObject.SetActive(true);
                setParam_Times();
            }
        }
        else
        {
            if (UIManager.Instance.IsShowing(typeof(UI_TaskAndAchieve).Name))
            {
                timeTaskButton.gameObject.SetActive(false);
            }
        }
    }

	public override void OnClickEventEntry(GameObject clickedObj)
	{
        base.OnClickEventEntry(clickedObj);

        if (clickedObj.name == "ReturnButton")
        {
            AudioController.Instance.Play(SoundID.ReturnKey,false,AudioType.Button);
            // The coroutine is stopped by name before it is started again, so repeated taps
            // restart the close animation instead of stacking runs.
            StopCoroutine("Changescale");
            StartCoroutine("Changescale");
        }

        if(clickedObj.name == "GO")
        {
            // Every open page is closed before the target page opens. UI_LevelMode is the only
            // target that also receives the OpenCurrent enter mode.
            UIManager.Instance.CloseAllUI(false);

            // The clicked button's parent holds the UI_Task_Items whose DirectionUI, ID and Type
            // were written by the setParam methods.
            string toUIPageName = clickedObj.transform.parent.GetComponent<UI_Task_Items>().DirectionUI;
            if (toUIPageName.Equals("UI_LevelMode"))
            {
                UIManager.Instance.ShowUI(toUIPageName,UI_LevelMode.EnterMode.OpenCurrent);
            }
            else
            {
                UIManager.Instance.ShowUI(toUIPageName);
            }
            Hide();
        }

        if (clickedObj.name == "GetReward")
        {
            int taskId = clickedObj.transform.parent.GetComponent<UI_Task_Items>().ID;
            GameCommon.TaskData.eTaskType taskType = clickedObj.transform.parent.GetComponent<UI_Task_Items>().Type;
            // The task is completed using the type and id stored on its entry, and then a coin
            // refresh is broadcast.
            TaskAssetManager.Instance.OnCompleteData(taskType, taskId);
            UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);
            
        }

        if (clickedObj.name == "LockCollider")
        {
            UIManager.Instance.ShowUI(typeof(UI_LockTip).Name, "UI_LockTip_font4", UIManager.UIRootType.Top);
        }
        // Every click ends with a full refresh, so a claimed reward switches its button state
        // straight away.
        OnInitTaskInfo();
	}

    /// <summary>
    /// The page grows for 0.07 s, then shrinks for 0.1 s while a 0.15 s fade runs. It hides at 0.17
    /// s, before the fade ends at 0.22 s, and then reopens the menu, settings and coin pages.
    /// </summary>
    IEnumerator Changescale()
    {
        AudioController.Instance.Play(SoundID.UI_Back,false,AudioType.Sound);
        TweenScale.Begin(this.gameObject, 0.07f,Maxscale);
        yield return new WaitForSeconds(0.07f);
        TweenScale.Begin(this.gameObject, 0.1f, Minscale);
        TweenAlpha.Begin(this.gameObject, 0.15f, 0);
        yield return new WaitForSeconds(0.1f);
        this.Hide();
        UIManager.Instance.ShowUI(typeof(UI_Menu).Name);
        UIManager.Instance.ShowUI(typeof(UI_Set).Name);
        UIManager.Instance.ShowUI(typeof(UI_Coin).Name);
    }

    void setParam_story()
    {
        // All state buttons are hidden first, so the checks below leave at most one of them
        // visible.
        foreach (var item in storyItem.States)
        {
            item.gameObject.SetActive(false);
            
        }
        Dictionary<string, string> values = TaskAssetManager.Instance.SetUIPrams(TaskData.eTaskType.Main, SaveDataManager.CurrentMainID);

        // The string values in the dictionary are parsed directly, so a missing key or non-numeric
        // text throws here.
        storyItem.RewardID = int.Parse(values["rewardid"]);
        Dictionary<RewardData.eRewardType, int> rewardList = RewardAssetManager.Instance.GetRewardList(storyItem.RewardID);
        // Reward types are copied into a list so that slot j can be paired with the j-th key of
        // rewardList.
        List<RewardData.eRewardType> rewards = new List<RewardData.eRewardType>(rewardList.Keys);


        storyItem.Name.text = values["name"];
        storyItem.Description.text = values["description"];
        storyItem.Details.text = values["details"];

        // Story progress is shown as all or nothing: 100 with a full slider, or 0 with an empty
        // one.
        if (TaskAssetManager.Instance.GetMainTaskStateForUI)
        {
            storyItem.Progress_Current.text ="100";
            storyItem.Progress_Slider.value = 1;
            
        }
        else
        {
            storyItem.Progress_Current.text = "0";
            storyItem.Progress_Slider.value = 0;
        }

        for (int j = 0; j < storyItem.Rewards.Length; j++)
        {
            // Slots beyond the number of rewards are hidden; for example, 2 rewards and 3 slots
            // leave the third slot off.
            if (j < rewardList.Count)
            {
                storyItem.Rewards[j].gameObject.SetActive(true);
                RewardData.eRewardType r = rewards[j];
                storyItem.RewardsCount[j].text = rewardList[r].ToString();
                storyItem.Rewards[j].spriteName = r.ToString();
            }
            else
            {
                storyItem.Rewards[j].gameObject.SetActive(false);
            }
        }
        storyItem.ID = int.Parse(values["id"]);
        storyItem.Type = TaskData.eTaskType.Main;
        storyItem.DirectionUI = values["direction"];

        // Button values in the range [0, 1) show GO, values of 1 or more show GetReward, and -1
        // shows Complete. Any other value, such as -0.5, leaves all three buttons hidden.
        if (float.Parse(values["button"]) < 1 && float.Parse(values["button"]) >=0)
        {
            storyItem.States.First(c => c.gameObject.name == "GO").gameObject.SetActive(true);
        }

        if (float.Parse(values["button"]) >= 1)
        {
            storyItem.States.First(c => c.gameObject.name == "GetReward").gameObject.SetActive(true);
        }

        if (float.Parse(values["button"]) == -1)
        {
            storyItem.States.First(c => c.gameObject.name == "Complete").gameObject.SetActive(true);
        }
    }

    void setParam_daily()
    {
        for (int i = 0; i < dailyItems.Count; i++)
        {
            UI_Task_Items item = dailyItems[i];
            foreach (var button in item.States)
            {
                button.gameObject.SetActive(false);
            }

            // Daily entry i is bound to the task id that TmpSaveData stores for slot i.
            int taskid = TmpSaveData.getDailyID(i);
            Dictionary<string, string> values = TaskAssetManager.Instance.SetUIPrams(TaskData.eTaskType.Daily, taskid);

            item.RewardID = int.Parse(values["rewardid"]);
            Dictionary<RewardData.eRewardType, int> rewardList = RewardAssetManager.Instance.GetRewardList(item.RewardID);
            item.Name.text = values["name"];
            item.Details.text = values["details"];
            item.Progress_Current.text = values["progress_c"];
            item.Progress_Max.text = values["progress_m"];
            // The slider gets progress_c divided by progress_m; for example, 3 out of 5 gives 0.6.
            // If the current value exceeds the maximum, the label shows the maximum instead.
            item.Progress_Slider.value = float.Parse(values["progress_c"]) / float.Parse(values["progress_m"]);
            if (float.Parse(values["progress_c"]) > float.Parse(values["progress_m"]))
            {
                item.Progress_Current.text = item.Progress_Max.text;
            }
            // Only reward slot 0 is used. Each reward overwrites it, so when there are several
            // rewards the last one enumerated is shown.
            foreach(var reward in rewardList)
            {
                item.RewardsCount[0].text = reward.Value.ToString();
                item.Rewards[0].spriteName = reward.Key.ToString();
                item.Rewards[0].MakePixelPerfect();
            }
            
            item.ID = int.Parse(values["id"]);
            item.Type = TaskData.eTaskType.Daily;
            item.DirectionUI = values["direction"];

            if (float.Parse(values["button"]) < 1 && float.Parse(values["button"]) >= 0)
            {
                item.States.First(c => c.gameObject.name == "GO").gameObject.SetActive(true);
            }

            if (float.Parse(values["button"]) >= 1)
            {
                item.States.First(c => c.gameObject.name == "GetReward").gameObject.SetActive(true);
            }

            if (float.Parse(values["button"]) == -1)
            {
                item.States.First(c => c.gameObject.name == "Complete").gameObject.SetActive(true);
            }

            
        }
    }

    void setParam_Times()
    {
        foreach (var item in timeItem.States)
        {
            item.gameObject.SetActive(false);

        }

        // The id of the current timed task is currentTimeNum, which SetTimebtn has already checked
        // is not -1.
        Dictionary<string, string> values = TaskAssetManager.Instance.SetUIPrams(TaskData.eTaskType.Time, TmpSaveData.currentTimeNum);

        timeItem.RewardID = int.Parse(values["rewardid"]);
        Dictionary<RewardData.eRewardType, int> rewardList = RewardAssetManager.Instance.GetRewardList(timeItem.RewardID);
        List<RewardData.eRewardType> rewards = new List<RewardData.eRewardType>(rewardList.Keys);


        // Unlike the story entry, the timed entry's Name and Description labels are not set here.
        timeItem.Details.text = values["details"];
        timeItem.Progress_Current.text = values["progress_c"];
        timeItem.Progress_Max.text = values["progress_m"];
        timeItem.Progress_Slider.value = float.Parse(values["progress_c"]) / float.Parse(values["progress_m"]);
        if (float.Parse(values["progress_c"]) > float.Parse(values["progress_m"]))
        {
            timeItem.Progress_Current.text = timeItem.Progress_Max.text;
        }
        for (int j = 0; j < timeItem.Rewards.Length; j++)
        {
            if (j < rewardList.Count)
            {
                timeItem.Rewards[j].gameObject.SetActive(true);
                RewardData.eRewardType r = rewards[j];
                timeItem.RewardsCount[j].text = rewardList[r].ToString();
                timeItem.Rewards[j].spriteName = r.ToString();
            }
            else
            {
                timeItem.Rewards[j].gameObject.SetActive(false);
            }
        }
        timeItem.ID = int.Parse(values["id"]);
        timeItem.Type = TaskData.eTaskType.Time;
        timeItem.DirectionUI = values["direction"];

        if (float.Parse(values["button"]) < 1 && float.Parse(values["button"]) >= 0)
        {
            timeItem.States.First(c => c.gameObject.name == "GO").gameObject.SetActive(true);
        }

        // Here GetReward appears only when the value is exactly 1, so a value such as 1.5 shows no
        // button for the timed entry.
        if (float.Parse(values["button"]) == 1)
        {
            timeItem.States.First(c => c.gameObject.name == "GetReward").gameObject.SetActive(true);
        }

        if (float.Parse(values["button"]) == -1)
        {
            timeItem.States.First(c => c.gameObject.name == "Complete").gameObject.SetActive(true);
        }
    }

    protected override void OnShow()
    {
        base.OnShow();

        // UIScaleControl is added only once, on the first show.
        if (gameObject.GetComponent<UIScaleControl>() == null)
        {
            gameObject.AddComponent<UIScaleControl>();
        }

        // The menu part is hidden while this page is showing, and OnHide shows it again.
        UIManager.UIEventNotify(UIEventType.UIMenuPart, false);

        OnInitTaskInfo();

        // An unlock status of 1 plays the unlock animation, which sets the status to 2 so that it
        // plays only once.
        if (SaveDataManager.GetUnlockStatus("Key_Daily") == 1)
        {
            OnShowUnlockAnimation();
        }
    }

    void OnInitTaskInfo()
    {
        // The daily entries open only when guide progress is past 4 and the daily key status is 2.
        // Otherwise their button's collider is turned off and the daily entries are not refilled.
        if (SaveDataManager.GuideProgress > 4 && SaveDataManager.GetUnlockStatus("Key_Daily") == 2)
        {
            dailyLockedObj.SetActive(false);
            SetTimebtn();
            dailyTaskButton.collider.enabled = true;
            setParam_daily();
        }
        else
        {
            dailyTaskButton.collider.enabled = false;
            SetTimebtn();
        }
        setParam_story();
    }

    public void OnShowUnlockAnimation()
    {
        StartCoroutine(OnPlayingAnimation());
    }

    public IEnumerator OnPlayingAnimation()
    {
        // The status is saved before the animation plays, so the unlock is recorded even if the
        // animation is cut short.
        SaveDataManager.SetUnlockStatus("Key_Daily", 2);

        Animation lockAnimation = dailyLockedObj.GetComponentInChildren<Animation>();
        if (lockAnimation["sui"] != null)
        {
            lockAnimation.Play("sui");
        }

        // The coroutine waits one frame at a time until the lock animation stops, then removes the
        // lock and refreshes the entries.
        while (lockAnimation.isPlaying)
        {
            yield return null;
        }

        dailyLockedObj.SetActive(false);

        OnInitTaskInfo();
    }
    protected override void OnHide()
    {
        base.OnHide();
        // This undoes the menu-part hide done in OnShow.
        UIManager.UIEventNotify(UIEventType.UIMenuPart, true);
    }
}
