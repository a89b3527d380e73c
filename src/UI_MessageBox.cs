/*
 * Shows a message box: the caller passes a MessageBoxInfo as the show parameter, and the box
 * clones buttons from a template for the requested layout. Each clone's GameObject name is its
 * sprite base name, and OnClickEventEntry maps those names back to a DialogResult. The matching
 * result goes to the callback before the box hides. OnHide destroys every button except the
 * template, so each show rebuilds its buttons, and a click that matches no button makes the first
 * button flash.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class UI_MessageBox : UIBase
{
    private GameObject okButton;
    private GameObject cancelButton;
    private GameObject yesButton;
    private GameObject noButton;
    private GameObject iknowButton;
    private MessageBoxInfo info;

    /// <summary>
    /// Sprite base names; CloneButton appends "_normal", "_hover" and "_pressed". They are also the
    /// clone names the click handler compares, so renaming one changes both.
    /// </summary>
    public const string img_ok = "anqueding";
    public const string img_cancel = "anquxiao";
    public const string img_yes = "anshi";
    public const string img_no = "anfou";
    public const string img_iknow = "anzhidaola";

    /// <summary>
    /// None is never passed to the callback by OnClickEventEntry.
    /// </summary>
    public enum DialogResult
    {
        None,
        OK,
        Cancel,
        Iknow,
        Yes,
        No
    }
    /// <summary>
    /// Message has no case in OnShow, so it shows text with no buttons and no flash.
    /// </summary>
    public enum MessageBoxButtons
    {
        OK,
        OKCancel,
        IKnow,
        YesNo,
        YesNoCancel,
        Cancel,
        Message
    }
    public UILabel messageLabel;
    public GameObject _buttonTemplate;
    /// <summary>
    /// Holds the clones in left-to-right order; OnFlash highlights index 0.
    /// </summary>
    public List<UIImageButton> _buttons = new List<UIImageButton>();

    /// <summary>
    /// Blanking the template's sprites and sending OnHover(false) makes the template itself show no
    /// button image.
    /// </summary>
    protected override void Init()
    {
        base.Init();
        UIImageButton button = _buttonTemplate.GetComponent<UIImageButton>();
        button.normalSprite = string.Empty;
        button.hoverSprite = string.Empty;
        button.pressedSprite = string.Empty;
        button.SendMessage("OnHover", false);
    }

    protected override void OnHide()
    {
        // Without includeInactive, GetComponentsInChildren only finds active buttons; the name
        // check also keeps the template.
        UIImageButton[] buttons = gameObject.GetComponentsInChildren<UIImageButton>();
        foreach (UIImageButton button in buttons)
        {
            if (button.name != this._buttonTemplate.name)
            {
                GameObject.DestroyImmediate(button.gameObject);
            }
        }

        base.OnHide();
    }

    protected override void OnShow()
    {
        base.OnShow();

        // The show parameter must be a MessageBoxInfo; anything else, including null, logs an
        // error and hides the box at once.
        info = this._parameterExtend as MessageBoxInfo;
        if (info == null)
        {
            Debuger.LogError("MessageBoxInfo Is Null!");
            this.Hide();
            return;
        }
        BoxCollider box = gameObject.GetComponent<BoxCollider>();
        if (box == null)
        {
            box = gameObject.AddComponent<BoxCollider>();
        }
        // The collider is sized to the screen's pixel dimensions. A click reported on the box
        // itself, not on a named button, takes the flash branch of OnClickEventEntry.
        box.size = new Vector3(Screen.width, Screen.height, 1);

        // Buttons sit at y = -68 and z = -1. A single button is centred, two sit at x = ±60, and
        // three at -80, 0 and 80.
        _buttons.Clear();
        switch (info.messageBoxButtons)
        {
            case MessageBoxButtons.OK:
                _buttons.Add(CloneButton(ref this.okButton, new Vector3(0, -68, -1), img_ok));
                break;
            case MessageBoxButtons.OKCancel:
                _buttons.Add(CloneButton(ref this.okButton, new Vector3(-60, -68, -1), img_ok));
                _buttons.Add(CloneButton(ref this.cancelButton, new Vector3(60, -68, -1), img_cancel));
                break;
            case MessageBoxButtons.IKnow:
                _buttons.Add(CloneButton(ref this.iknowButton, new Vector3(0, -68, -1), img_iknow));
                break;
            case MessageBoxButtons.YesNo:
                // The stored field does not decide the result; the sprite name does. This clone is
                // named img_yes, so it reports Yes.
                _buttons.Add(CloneButton(ref this.okButton, new Vector3(-60, -68, -1), img_yes));
                _buttons.Add(CloneButton(ref this.noButton, new Vector3(60, -68, -1), img_no));
                break;
            case MessageBoxButtons.YesNoCancel:
                _buttons.Add(CloneButton(ref this.okButton, new Vector3(-80, -68, -1), img_yes));
                _buttons.Add(CloneButton(ref this.noButton, new Vector3(0, -68, -1), img_no));
                _buttons.Add(CloneButton(ref this.cancelButton,new Vector3(80, -68, -1), img_cancel));
                break;
            case MessageBoxButtons.Cancel:
                // Stored in okButton but named img_cancel, so this single button reports Cancel.
                _buttons.Add(CloneButton(ref this.okButton, new Vector3(0, -68, -1), img_cancel));
                break;
			default:break;
        }
        messageLabel.text = info.Text;
        // The template is hidden only after all clones are made from it.
        NGUITools.SetActive(_buttonTemplate, false);
    }
    
    /// <summary>
    /// Creates one button from the template and writes it to the given field through ref.
    /// </summary>
    private UIImageButton CloneButton(ref GameObject clone, Vector3 localPosition, string spriteName)
    {
        clone = Instantiate(this._buttonTemplate) as GameObject;
        clone.name = spriteName;
        // Setting transform.parent keeps the world transform, so the local position and scale are
        // reassigned afterwards.
        clone.transform.parent = this._buttonTemplate.transform.parent;
        clone.transform.localPosition = localPosition;
        clone.transform.localScale = this._buttonTemplate.transform.localScale;
        try
        {
            UIImageButton button = clone.GetComponent<UIImageButton>();
            button.normalSprite = spriteName + "_normal";
            button.hoverSprite = spriteName + "_hover";
            button.pressedSprite = spriteName + "_pressed";
            button.SendMessage("OnHover", false);
            button.GetComponentInChildren<UISprite>().MakePixelPerfect();

            return button;
        }
        catch (Exception ex)
        {
            // On failure this returns null, and OnShow adds the null to _buttons.
            Debuger.LogError(ex.Message);

            return null;
        }
    }

    public override void OnClickEventEntry(GameObject clickedObj)
    {
        base.OnClickEventEntry(clickedObj);
        // Each branch calls the callback, when set, before Hide. info is assumed non-null, which
        // OnShow ensures by hiding when it is missing.
        if (clickedObj.name == img_ok)
        {
            if (info.resultCallBack != null)
            {
                info.resultCallBack(DialogResult.OK);
            }
            
            Hide();
        }
        else if (clickedObj.name == img_cancel)
        {
            if (info.resultCallBack != null)
            {
                info.resultCallBack(DialogResult.Cancel);
            }
            
            Hide();
        }
        else if (clickedObj.name == img_yes)
        {
            if (info.resultCallBack != null)
            {
                info.resultCallBack(DialogResult.Yes);
            }
            Hide();
        }
        else if (clickedObj.name == img_no)
        {
            if (info.resultCallBack != null)
            {
                info.resultCallBack(DialogResult.No);
            }
            Hide();
        }
        else if (clickedObj.name == img_iknow)
        {
            if (info.resultCallBack != null)
            {
                info.resultCallBack(DialogResult.Iknow);
            }
            Hide();
        }
        else if (_buttons.Count > 0)
        {
            StartCoroutine(OnFlash(3));
        }
    }
    System.Collections.IEnumerator OnFlash(int flashTime)
    {
        for (int i = 0; i < flashTime; i++)
        {
            _buttons[0].SendMessage("OnHover", true);
            yield return new WaitForSeconds(0.1f); ;
            _buttons[0].SendMessage("OnHover", false);
            yield return new WaitForSeconds(0.1f); ;
        }
    }

    public class MessageBoxInfo
    {
        public string Text { get; set; }
        public MessageBoxButtons messageBoxButtons { get; set; }
        public Action<DialogResult> resultCallBack { get; set; }
    }
}
