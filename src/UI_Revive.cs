using UnityEngine;
using System;
using GameCommon;

/// <summary>
/// Paid revive offer after an endless-run death (P_DeadState): "UI_Revive_Yes" pays the diamond
/// price through GameFlow.Pay and answers true; "UI_Revive_No" or the countdown running out answers
/// false. A shortage shows the Pay tip and leaves the offer up until it is declined or runs out.
/// </summary>
public class UI_Revive : UIBase
{
	public UILabel priceLabel;		//复活价格
	public UISlider timeSlider;		//倒计时
	public int price = 5;			//复活所需钻石

	private Action<bool> _callBack;

	/// <summary>
	/// Shows the offer; callBack gets the answer once.
	/// </summary>
	public static void IsRevive(Action<bool> callBack)
	{
		UIManager.Instance.ShowUI(typeof(UI_Revive).Name, callBack, UIManager.UIRootType.Normal);
	}

	protected override void OnShow()
	{
		base.OnShow();
		_callBack = (Action<bool>)_parameterExtend;
		priceLabel.text = price.ToString();
		timeSlider.value = 1f;
		// Ticks every 0.05 s and drops the slider by 0.01, so the offer lasts about 5 s.
		InvokeRepeating("CountDown", 0f, 0.05f);
	}

	void CountDown()
	{
		timeSlider.value -= 0.01f;
		if (timeSlider.value <= 0f)
		{
			Answer(false);
		}
	}

	void Answer(bool revive)
	{
		CancelInvoke("CountDown");
		Action<bool> callBack = _callBack;
		_callBack = null;
		if (callBack != null)
		{
			callBack(revive);
		}
		// The caller usually closes the offer itself in its callback.
		if (IsShowing)
		{
			Hide();
		}
	}

	public override void OnClickEventEntry(GameObject clickedObj)
	{
		base.OnClickEventEntry(clickedObj);

		if (clickedObj.name == "UI_Revive_Yes")
		{
			if (GameFlow.Pay(2, price))
			{
				SaveDataManager.ReviveTimes++;
				Answer(true);
			}
		}
		else if (clickedObj.name == "UI_Revive_No")
		{
			AudioController.Instance.Play(SoundID.ReturnKey, false, AudioType.Button);
			Answer(false);
		}
	}

	protected override void OnHide()
	{
		base.OnHide();
		CancelInvoke("CountDown");
	}
}
