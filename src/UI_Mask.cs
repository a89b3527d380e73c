/*
 * Fades the mask in to full alpha over 2 seconds on show and out over 1 second on hide.
 */
using UnityEngine;

[AddComponentMenu("UI/UI_Mask/UI_Mask")]
public class UI_Mask : UIBase
{
	public UI_Mask()
	{
	}

	protected override void OnShow()
	{
		base.OnShow();
		TweenAlpha.Begin(base.gameObject, 2f, 1f);
	}

	protected override void OnHide()
	{
		base.OnHide();
		TweenAlpha.Begin(base.gameObject, 1f, 0f);
	}
}
