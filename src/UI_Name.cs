/*
 * Name-entry dialog. ShowName packs a title, candidate names and a callback into a Hashtable under
 * the shared keys and asks UIManager to show the window by its type name. OnShow unpacks them and
 * fills the input with a random candidate; ButtonRandom picks another. On ButtonOk the trimmed
 * text always goes to the callback. Both name windows close only if the text is non-empty and the
 * sensitive-word filter does not flag it.
 */
using System;
using System.Collections;
using UnityEngine;

public class UI_Name : UIBase
{
    /// <summary>
    /// Protected so UI_Name4Sex can build the same Hashtable for the inherited InitParams.
    /// </summary>
    protected static string KEY_TITLE = "title";
    protected static string KEY_SRC = "src";

    protected static string KEY_EVENT_CALLBACK = "eventCallback";

    [SerializeField]
    private UIInput mInput;

    [SerializeField]
    private UILabel mLabelTitle;

    private Action<string> mCallback;

    private string[] mSrc;

    public static void ShowName(string title,string [] src,Action<string> callback)
    {
        Hashtable hashtable = new Hashtable();
        hashtable.Add(KEY_TITLE, title);
        hashtable.Add(KEY_SRC, src);
        hashtable.Add(KEY_EVENT_CALLBACK, callback);
        UIManager.Instance.ShowUI(typeof(UI_Name).Name, hashtable, UIManager.UIRootType.Normal);
    }
    
    protected override void Init()
    {
        base.Init();
    }

    protected override void OnShow()
    {
        base.OnShow();
        this.InitParams();
        // The listener is added on each show and removed by Clear in OnHide, so repeated shows
        // don't stack handlers.
        mInput.onChange.Add(new EventDelegate(new EventDelegate.Callback(OnInputContent)));
        mInput.value = GetRandomName(mSrc);
        NGUITools.BringForward(this.gameObject);//让下层级显示在上面;保证layer相同，不然没有反应;
    }

    private void InitParams()
    {
        if (this._parameterExtend != null)
        {
            // Assumes the Hashtable layout from ShowName; a missing key yields null for that
            // field.
            Hashtable hashtable = (Hashtable)this._parameterExtend;
            this.mLabelTitle.text = (string)hashtable[KEY_TITLE];
            this.mCallback = (Action<string>)hashtable[KEY_EVENT_CALLBACK];
            this.mSrc = (string[])hashtable[KEY_SRC];
        }
    }
    void OnInputContent()
    {
        string value = mInput.value;
    }

    protected override void OnHide()
    {
        base.OnHide();
        this.Clear();
    }

    protected override void Dispose()
    {
        base.Dispose();
    }

    void Clear()
    {
        mInput.onChange.Clear();
    }

	public override void OnClickEventEntry(GameObject clickedObj)
    {
        base.OnClickEventEntry(clickedObj);
        if (clickedObj.name.Equals("ButtonOk"))
        {
            // The callback runs before the checks, even for empty or flagged text. The caller
            // reports the problem while this window stays open for a retry.
            string name = mInput.value.Trim();
            if (this.mCallback != null)
            {
                mCallback(name);
            }
            if (name.Length > 0&&!IsSensitiveTxt(name))
            {
                UIManager.Instance.CloseUI(typeof(UI_Name4Sex).Name, true);
                UIManager.Instance.CloseUI(typeof(UI_Name).Name, true);
            }
        }
        else if (clickedObj.name.Equals("ButtonRandom"))
        {
            mInput.value = GetRandomName(mSrc);
        }
        
    }
    public static bool IsSensitiveTxt(string txt)
    {
       return FiltersFontAssetManager.Instance.IsHasFiltersfont(txt);    
    }
    private string GetRandomName(string[] array)
    {
        if (array == null || array.Length < 1)
        {
            return null;
        }
        // Random.Range with int arguments excludes the maximum. Example: a 30-name array gives
        // indexes 0 to 29.
        int index = UnityEngine.Random.Range(0, array.Length);
        return array[index];
    }
}
