/*
 * Static helpers drive the startup loading screen. OnProgress opens it on first use and then
 * writes the message and the slider value. Close removes it.
 */
using UnityEngine;

/// <summary>
/// 开始加载的界面
/// </summary>
public class UI_LoadingStart : UIBase
{
	public UISlider slider;
	public UILabel loadingText;
	
	public static void OnProgress(string message, float percent)
	{
		if(!UIManager.Instance.IsShowing("UI_LoadingStart"))
			UIManager.Instance.ShowUI("UI_LoadingStart");
		
		UI_LoadingStart loading = UIManager.Instance.GetUI("UI_LoadingStart") as UI_LoadingStart;
		
		loading.loadingText.text = message;
		// Percent goes straight to the slider, so callers pass the 0 to 1 range a UISlider uses.
		loading.slider.value = percent;
	}
	
	public static void Close()
	{
		UIManager.Instance.CloseUI("UI_LoadingStart", true);
	}
}
