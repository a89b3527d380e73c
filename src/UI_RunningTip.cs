/// <summary>
/// A tip shown in a run that hides itself some seconds after each show; showing it again starts the
/// time anew, and closing it early drops the pending hide.
/// </summary>
public abstract class UI_RunningTip : UIBase
{
	protected void HideAfter(float seconds)
	{
		CancelInvoke("AutoHide");
		Invoke("AutoHide", seconds);
	}

	void AutoHide()
	{
		Hide();
	}

	protected override void OnHide()
	{
		base.OnHide();
		CancelInvoke("AutoHide");
	}
}
