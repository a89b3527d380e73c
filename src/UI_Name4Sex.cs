/*
 * Name dialog shown under its own type name. ShowName builds the same Hashtable as UI_Name, so the
 * inherited InitParams, input handling and random naming all apply. Each override defers to
 * UI_Name. Clicks pass through UI_Name's handler first, so ButtonOk and ButtonRandom behave as
 * they do there.
 */
using System;
using System.Collections;

public class UI_Name4Sex : UI_Name
{
    public static void ShowName(string title, string[] src, Action<string> callback)
    {
        Hashtable hashtable = new Hashtable();
        hashtable.Add(KEY_TITLE, title);
        hashtable.Add(KEY_SRC, src);
        hashtable.Add(KEY_EVENT_CALLBACK, callback);
        // UI_Name's OK handler closes this window by this same type name.
        UIManager.Instance.ShowUI(typeof(UI_Name4Sex).Name, hashtable, UIManager.UIRootType.Normal);
    }
    protected override void Init()
    {
        base.Init();
    }

    protected override void OnShow()
    {
        base.OnShow();
    }

    protected override void OnHide()
    {
        base.OnHide();
    }
    protected override void Dispose()
    {
        base.Dispose();
    }

    public override void OnClickEventEntry(UnityEngine.GameObject clickedObj)
    {
        base.OnClickEventEntry(clickedObj);
        if (clickedObj.name.Equals("0_Sprite_Btn_Man"))
        {

        }
        else if (clickedObj.name.Equals("1_Sprite_Btn_WoMan"))
        {

        }
    }
}
