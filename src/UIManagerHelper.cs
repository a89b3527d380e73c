using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The guide lifts single buttons or models above its mask by moving them to a higher UI layer
/// (order 1: 2DUI_Top, 2: 2DUI_Middle) and puts them back on their own layer afterwards.
/// </summary>
public class UIManagerHelper
{
    private static Dictionary<GameObject, int> _savedLayers = new Dictionary<GameObject, int>();

    public static void ChangeDisplayOrder_2D(GameObject go, int order)
    {
        ChangeLayer(go, order);
    }

    public static void ChangeDisplayOrder_3D(GameObject go, int order)
    {
        ChangeLayer(go, order);
    }

    public static void RecoverDisplayOrder(GameObject go)
    {
        int layer;
        if (_savedLayers.TryGetValue(go, out layer))
        {
            _savedLayers.Remove(go);
            if (go != null)
            {
                UIManager.SetLayerRecursively(go, layer);
            }
        }
    }

    public static void RecoverDisplayOrder_All()
    {
        foreach (GameObject go in new List<GameObject>(_savedLayers.Keys))
        {
            RecoverDisplayOrder(go);
        }
    }

    static void ChangeLayer(GameObject go, int order)
    {
        if (!_savedLayers.ContainsKey(go))
        {
            _savedLayers[go] = go.layer;
        }
        UIManager.SetLayerRecursively(go, order == 1 ? GlobalEnumDefine.LayerIdFor2DUI_Top : GlobalEnumDefine.LayerIdFor2DUI_Middle);
    }
}
