using UnityEngine;
using GameCommon;

/// <summary>
/// 画质设置 (settings bar "UI_Menu_Set"): one toggle per quality level, named
/// "UI_Quality_" + the RuntimeGlobalValue.QualityLevel name. Choosing one sets
/// RuntimeGlobalValue.QALevel, keeps it in GameSetting.txt (GameSetting.qualityLevel, read again at
/// the next start) and sends UIEventType.QualityChanged ("Low" or "Normal") so the screens turn their
/// effects off or on. "ReturnButton" closes it.
/// </summary>
public class UI_Quality : UIBase
{
	private const string Prefix = "UI_Quality_";

	public UIToggle[] levels;	//画质选项

	protected override void OnShow()
	{
		base.OnShow();
		ShowCurrent();
	}

	void ShowCurrent()
	{
		string current = Prefix + RuntimeGlobalValue.QALevel.ToString();
		for (int i = 0; i < levels.Length; i++)
		{
			levels[i].value = levels[i].name == current;
		}
	}

	void SetQuality(RuntimeGlobalValue.QualityLevel level)
	{
		// QALevel lives in RuntimeGlobalValue.Setting, which SaveConfig writes to GameSetting.txt.
		RuntimeGlobalValue.QALevel = level;
		UpgradeManager.instance.SaveConfig(RuntimeGlobalValue.Setting);
		// As UI_Set does at the start: only Low turns the screens' effects off.
		UIManager.UIEventNotify(UIEventType.QualityChanged, level == RuntimeGlobalValue.QualityLevel.Low ? "Low" : "Normal");
		ShowCurrent();
	}

	public override void OnClickEventEntry(GameObject clickedObj)
	{
		base.OnClickEventEntry(clickedObj);

		if (clickedObj.name == "ReturnButton")
		{
			AudioController.Instance.Play(SoundID.ReturnKey, false, AudioType.Button);
			Hide();
			return;
		}
		if (clickedObj.name.StartsWith(Prefix))
		{
			AudioController.Instance.Play(SoundID.PressKey, false, AudioType.Button);
			SetQuality(Utility.StringToEnum<RuntimeGlobalValue.QualityLevel>(clickedObj.name.Substring(Prefix.Length)));
		}
	}
}
