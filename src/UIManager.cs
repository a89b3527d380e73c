using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 界面管理器. Screens are opened and closed by name. A screen's view is the prefab UI/&lt;name&gt;
/// (AssetLoader.LoadUI), made the first time it is shown under the root of its UIRootType (the
/// children "Normal" and "Top" of the NGUI object "UIRoot"), and kept until it is closed with
/// destroy. The copy keeps Unity's "(Clone)" name, which the guide looks screens up by.
/// Also holds the UI event registry (UIEventNotify and its handlers).
/// </summary>
public class UIManager : MonoBehaviour
{
    public enum UIRootType
    {
        Normal,
        Top,
    }

    private static UIManager _instance;
    /// <summary> Lives on the "UIRoot" object (made when the scene has none). </summary>
    public static UIManager Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject root = GameObject.Find("UIRoot");
                if (root == null)
                {
                    root = new GameObject("UIRoot");
                    root.layer = GlobalEnumDefine.LayerIdFor2DUI;
                    root.AddComponent<global::UIRoot>();
                }
                _instance = root.GetComponent<UIManager>();
                if (_instance == null)
                {
                    _instance = root.AddComponent<UIManager>();
                }
            }
            return _instance;
        }
    }

    private Dictionary<string, UIBase> _uiDict = new Dictionary<string, UIBase>();

    public GameObject UIRoot
    {
        get { return gameObject; }
    }

    /// <summary>
    /// Shows the screen, making it first if needed; param reaches it as _parameterExtend.
    /// </summary>
    public void ShowUI(string name, object param = null, UIRootType rootType = UIRootType.Normal)
    {
        UIBase ui = GetUI(name);
        if (ui == null)
        {
            GameObject prefab = AssetLoader.Instance.LoadUI(name);
            if (prefab == null)
            {
                Debuger.LogError("UIManager: no view " + AssetLoader.UIPath + name);
                return;
            }
            GameObject go = NGUITools.AddChild(GetRoot(rootType), prefab);
            ui = go.GetComponent<UIBase>();
            if (ui == null)
            {
                Debuger.LogError("UIManager: view " + name + " has no UIBase");
                Destroy(go);
                return;
            }
            ui.uiName = name;
            _uiDict[name] = ui;
        }
        ui.Show(param);
        // The guide waits on this to learn which screen the player opened.
        UIEventNotify(UIEventType.OnShowUI, ui.transform);
    }

    /// <summary> Hides the screen; with isDestroy it is destroyed and made anew on its next show. </summary>
    public void CloseUI(string name, bool isDestroy = false)
    {
        UIBase ui = GetUI(name);
        if (ui == null)
        {
            return;
        }
        if (isDestroy)
        {
            _uiDict.Remove(name);
        }
        ui.Close(isDestroy);
    }

    /// <summary> Closes every screen: destroys them (leaving a run or the menus), or with false only hides them. </summary>
    public void CloseAllUI(bool isDestroy = true)
    {
        foreach (string name in new List<string>(_uiDict.Keys))
        {
            CloseUI(name, isDestroy);
        }
    }

    public bool IsShowing(string name)
    {
        UIBase ui = GetUI(name);
        return ui != null && ui.IsShowing;
    }

    /// <summary> The screen if it has been made and not destroyed, else null. </summary>
    public UIBase GetUI(string name)
    {
        UIBase ui;
        if (_uiDict.TryGetValue(name, out ui) && ui != null)
        {
            return ui;
        }
        return null;
    }

    GameObject GetRoot(UIRootType rootType)
    {
        string rootName = rootType.ToString();
        Transform root = transform.Find(rootName);
        if (root == null)
        {
            GameObject go = new GameObject(rootName);
            go.layer = gameObject.layer;
            root = go.transform;
            root.parent = transform;
            root.localPosition = Vector3.zero;
            root.localScale = Vector3.one;
        }
        return root.gameObject;
    }

    #region UI event registry

    private static Dictionary<UIEventType, List<Action<UIEventType, object>>> _handlers = new Dictionary<UIEventType, List<Action<UIEventType, object>>>();

    public static void RegisterUIEventHander(UIEventType eventType, Action<UIEventType, object> handler)
    {
        List<Action<UIEventType, object>> list;
        if (!_handlers.TryGetValue(eventType, out list))
        {
            list = new List<Action<UIEventType, object>>();
            _handlers[eventType] = list;
        }
        list.Add(handler);
    }

    public static void UnregisterUIEventHander(UIEventType eventType, Action<UIEventType, object> handler)
    {
        List<Action<UIEventType, object>> list;
        if (_handlers.TryGetValue(eventType, out list))
        {
            list.Remove(handler);
        }
    }

    /// <summary>
    /// Calls every handler of the event, in the order they registered. A handler whose object has
    /// been destroyed is dropped instead.
    /// </summary>
    public static void UIEventNotify(UIEventType eventType, object param)
    {
        List<Action<UIEventType, object>> list;
        if (!_handlers.TryGetValue(eventType, out list))
        {
            return;
        }
        foreach (Action<UIEventType, object> handler in list.ToArray())
        {
            UnityEngine.Object owner = handler.Target as UnityEngine.Object;
            if (handler.Target is UnityEngine.Object && owner == null)
            {
                list.Remove(handler);
                continue;
            }
            handler(eventType, param);
        }
    }

    #endregion

    public static void SetLayerRecursively(GameObject go, int layer)
    {
        go.layer = layer;
        foreach (Transform child in go.transform)
        {
            SetLayerRecursively(child.gameObject, layer);
        }
    }
}
