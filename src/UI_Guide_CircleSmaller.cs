/*
 * Guide overlay that hides itself three seconds after being shown, through a coroutine started by
 * name.
 */
using UnityEngine;
using System.Collections;

public class UI_Guide_CircleSmaller : UIBase {

	protected override void OnShow()
	{
		base.OnShow();
		StartCoroutine("WaitForDestroy");
	}
	protected override void OnHide()
	{
		base.OnHide();
	}
	IEnumerator WaitForDestroy()
	{
		yield return new WaitForSeconds(3);
		Hide();
	}
	
}
