using UnityEngine;

/// <summary>
/// Level run start tip: the level's main task name and goal (RollControl shows it when a level run
/// begins). It hides itself after showTime seconds.
/// </summary>
public class UI_RunningTaskDesc : UI_RunningTip
{
	public UILabel taskName;		//任务名称
	public UILabel taskDetails;		//任务目标
	public float showTime = 3f;		//显示时间

	public static void ShowImmediately(string name, string details)
	{
		UIManager.Instance.ShowUI(typeof(UI_RunningTaskDesc).Name, new string[] { name, details }, UIManager.UIRootType.Normal);
	}

	protected override void OnShow()
	{
		base.OnShow();
		string[] parameter = (string[])_parameterExtend;
		taskName.text = parameter[0];
		taskDetails.text = parameter[1];
		HideAfter(showTime);
	}
}
