using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 界面基类. A screen is shown and closed by name through UIManager: Init runs once, before the
/// first show; OnShow on every show, with the parameter of ShowUI in _parameterExtend; OnHide on
/// every close; Dispose before the screen is destroyed. Clicks on the screen's collider objects
/// (added later ones too) arrive in OnClickEventEntry.
/// </summary>
public class UIBase : MonoBehaviour
{
    /// <summary> ShowUI的参数 </summary>
    protected object _parameterExtend;
    /// <summary> Render queue for particle effects shown on a screen: above the widgets (3000). </summary>
    protected int particleRenderQ = 3100;

    /// <summary> The name UIManager knows this screen by. </summary>
    internal string uiName;
    private bool _inited = false;
    private HashSet<GameObject> _listened = new HashSet<GameObject>();

    public bool IsShowing { get; private set; }

    protected virtual void Init()
    {
    }

    protected virtual void OnShow()
    {
        IsShowing = true;
    }

    protected virtual void OnHide()
    {
        IsShowing = false;
    }

    protected virtual void Dispose()
    {
    }

    public virtual void OnClickEventEntry(GameObject clickedObj)
    {
    }

    /// <summary> 关闭自己 </summary>
    public void Hide()
    {
        UIManager.Instance.CloseUI(uiName ?? GetType().Name);
    }

    /// <summary> UIManager: shows the screen; a screen that closes itself in OnShow stays closed. </summary>
    internal void Show(object param)
    {
        if (!_inited)
        {
            _inited = true;
            Init();
        }
        _parameterExtend = param;
        gameObject.SetActive(true);
        OnShow();
        IsShowing = gameObject.activeSelf;
        ListenClicks();
    }

    /// <summary> UIManager: hides the screen, or destroys it. </summary>
    internal void Close(bool isDestroy)
    {
        if (IsShowing)
        {
            IsShowing = false;
            OnHide();
        }
        if (isDestroy)
        {
            Dispose();
            Destroy(gameObject);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary> Rows and buttons made while the screen is up get their clicks too. </summary>
    void LateUpdate()
    {
        ListenClicks();
    }

    void ListenClicks()
    {
        foreach (Collider col in GetComponentsInChildren<Collider>(true))
        {
            if (_listened.Add(col.gameObject))
            {
                UIEventListener.Get(col.gameObject).onClick += OnClickEventEntry;
            }
        }
    }
}
