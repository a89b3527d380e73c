/*
 * Shows a mask that is brought forward in its panel every frame and set to full alpha on show.
 */
using System.Collections;
using UnityEngine;

public class UI_Mask_Common : UIBase
{
	public UI_Mask_Common()
	{
	}

	private void Update()
	{
		// Runs every frame, so the mask stays in front even when other widgets are added later.
		NGUITools.BringForward(base.gameObject);
	}

	protected override void OnShow()
	{
		base.OnShow();
		base.StartCoroutine(this.OnTweenBegin());
	}

	private IEnumerator OnTweenBegin()
	{
		// The zero wait defers the alpha change to a later frame, and the zero-length tween then
		// sets full alpha at once.
		yield return new WaitForSeconds(0f);
		TweenAlpha.Begin(base.gameObject, 0f, 1f);
		yield break;
	}
}
