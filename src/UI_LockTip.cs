/*
 * Shows a locked-item tip whose sprite name comes from the show parameter. It fades out and closes
 * 1.5s after showing, or at once on any click.
 */
using UnityEngine;

public class UI_LockTip : UIBase
{
	public UISprite Tip;

	TweenAlpha ta;

	protected override void OnShow()
	{
		base.OnShow();

		transform.localPosition = new Vector3(0, 0, -125f);

		if(_parameterExtend != null)
		{
			Tip.spriteName = _parameterExtend.ToString();
		}

		if(gameObject.GetComponent<UIScaleControl>() == null)
		{
			gameObject.AddComponent<UIScaleControl>();
		}

		// Tohide cancels this repeat itself, so normally only the 1.5s call fires.
		InvokeRepeating("Tohide", 1.5f, 10f); 
	}
	
	void Tohide()
	{
		ta=TweenAlpha.Begin(gameObject,0.3f,0);

		ta.SetOnFinished(
			delegate()
			{
				UIManager.Instance.CloseUI(typeof(UI_LockTip).Name,false);
				CancelInvoke("Tohide");

			});
		
	}

	public override void OnClickEventEntry(GameObject clickedObj)
	{
		base.OnClickEventEntry(clickedObj);

		ta=TweenAlpha.Begin(gameObject,0.3f,0);
		
		ta.SetOnFinished(
			delegate()
			{
				UIManager.Instance.CloseUI(typeof(UI_LockTip).Name,false);
				
			});
		
		// Cancelling the repeat stops a queued Tohide from starting a second fade.
		CancelInvoke("Tohide");

	}

	protected override void OnHide()
	{
		base.OnHide();

		if(ta!=null)
		{
			// Removes the alpha tween that Begin put on this object.
			Destroy(ta);
		}
	}
}
