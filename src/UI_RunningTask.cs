using UnityEngine;
using System.Collections.Generic;
using GameCommon;

/// <summary>
/// In-run task tip: TaskAssetManager shows a task's progress ("跑步 200/800") when it passes 25%,
/// 50% and 100%. The tip hides itself after showTime seconds; a new tip replaces the one shown.
/// </summary>
public class UI_RunningTask : UI_RunningTip
{
	public UILabel taskText;		//任务描述
	public UILabel taskProgress;	//任务进度 "当前/目标"
	public UISprite taskType;		//任务类型图标, named after the TaskData.eTaskType (Main, Daily, Time ...)
	public float showTime = 2f;		//显示时间

	public static void ShowImmediately(string text, int currentCount, int maxCount, TaskData.eTaskType type)
	{
		Dictionary<string, object> parmeterDic = new Dictionary<string, object>();
		parmeterDic["text"] = text;
		parmeterDic["current"] = currentCount;
		parmeterDic["max"] = maxCount;
		parmeterDic["type"] = type;
		// Showing it again while it is up puts the new tip in place of the old one.
		UIManager.Instance.ShowUI(typeof(UI_RunningTask).Name, parmeterDic, UIManager.UIRootType.Normal);
	}

	protected override void OnShow()
	{
		base.OnShow();
		Dictionary<string, object> parmeterDic = (Dictionary<string, object>)_parameterExtend;
		int current = (int)parmeterDic["current"];
		int max = (int)parmeterDic["max"];
		taskText.text = parmeterDic["text"].ToString();
		taskProgress.text = string.Format("{0}/{1}", Mathf.Min(current, max), max);
		taskType.spriteName = parmeterDic["type"].ToString();
		// Each new tip starts its own display time.
		HideAfter(showTime);
	}
}
