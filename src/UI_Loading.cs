/*
 * Blocks input for as long as the loading screen is shown.
 */
using UnityEngine;

/// <summary>
/// Loading界面
/// </summary>
public class UI_Loading : UIBase
{
	protected override void OnShow()
	{
		base.OnShow();
		
		RuntimeGlobalValue.DisableInputEvent(true);
	}
	
	protected override void OnHide()
	{
		base.OnHide();
		
		RuntimeGlobalValue.DisableInputEvent(false);
	}
}
