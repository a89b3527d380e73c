/*
 * Shows a tip dialog with a title, body text and one or two buttons. ShowTip stores the button
 * mode in a static flag and sends the text and an optional callback through the show parameter,
 * and OnShow reads them back. The Yes and No buttons pass true or false to the callback, or hide
 * the dialog when no callback was given.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UI_TipFrame : UIBase
{
    /// <summary> ShowTip 的 Btncount </summary>
    public static class Type
    {
        public const int GetOnlyBtn = 1;
    }

    public GameObject OneBtnObj;
    public GameObject TwoBtnObj;
    
    public UILabel Content;
    public UILabel Tiptext;

    public UISprite btnNo;
    string noBtnSprite = "未标题-1";
    Action<bool> _callback;
    /// <summary>
    /// Because this flag is static it carries over between calls, and a Btncount other than 1 or 2
    /// leaves the previous mode in place.
    /// </summary>
    static bool IsOneBtn = true;

    public static void ShowTip(string tip, string content, int Btncount = 1, System.Action<bool> callback = null)
    {
        if (Btncount == 1)
        {
            IsOneBtn = true;
        }
        else if (Btncount == 2)
        {
            IsOneBtn = false;
        }
        Dictionary<string, object> param = new Dictionary<string, object>();
        param["tip"] = tip;
        param["content"] = content;
        param["callback"] = callback;

        UIManager.Instance.ShowUI(typeof(UI_TipFrame).Name, param);
    }

    protected override void OnShow()
    {
        base.OnShow();
        // The cast expects the dictionary built by ShowTip, with the keys tip, content and
        // callback.
        Dictionary<string, object> param = (Dictionary<string, object>)_parameterExtend;
        Tiptext.text = param["tip"].ToString();
        Content.text = param["content"].ToString();
        _callback = (Action<bool>)param["callback"];

        if(IsOneBtn)
        {
            TwoBtnObj.SetActive(false);
            OneBtnObj.SetActive(true);
            
        }
        else if (!IsOneBtn)
        {
            TwoBtnObj.SetActive(true);
            OneBtnObj.SetActive(false);
            // When guide progress is 1, the No button uses the SkipBtn sprite. The field keeps
            // that sprite for later shows of this instance.
            if (SaveDataManager.GuideProgress == 1)
            {
                noBtnSprite = "SkipBtn";
            }
            btnNo.spriteName = noBtnSprite;
        }
    }

    public override void OnClickEventEntry(GameObject clickedObj)
    {
        base.OnClickEventEntry(clickedObj);
        if (clickedObj.name == "UI_TipFrame_BtnYes")
        {
            // When a callback is present, this branch does not hide the dialog.
            if (_callback != null)
            {
                _callback(true);
            }
            else
            {
                Hide();
            }
        }
        else if (clickedObj.name == "UI_TipFrame_BtnNo")
        {
            if (_callback != null)
            {
                _callback(false);
            }
            else
            {
                Hide();
            }
        }
        else if (clickedObj.name == "UI_TipFrame_BtnKnow")
        {
            // The Know button ignores the callback, sets UI_GiftSend.IsContinue and closes the
            // dialog.
            UI_GiftSend.IsContinue = true;
            Hide();
        }

    }
}
