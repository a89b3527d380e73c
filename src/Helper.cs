using System;
using System.Collections.Generic;
using UnityEngine;
using GameCommon;

/// <summary>
/// 通用辅助方法: finding children, bounds, random picks and the level data's vector conversions.
/// </summary>
public class Helper
{
    /// <summary> The first object of that name below parent (parent itself included), depth first, hidden ones too; null if none. </summary>
    public static Transform FindChildByName(Transform parent, string name)
    {
        if (parent.name == name)
        {
            return parent;
        }
        foreach (Transform child in parent)
        {
            Transform found = FindChildByName(child, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary> Runs action on every material of the renderers on go and below it. </summary>
    public static void ForEachMaterial(GameObject go, Action<Material> action)
    {
        foreach (Renderer r in go.GetComponentsInChildren<Renderer>(true))
        {
            foreach (Material m in r.materials)
            {
                action(m);
            }
        }
    }

    /// <summary> World bounds of all renderers on go and below it; an empty box at its position when it has none. </summary>
    public static Bounds GetBounds(GameObject go)
    {
        Renderer[] renderers = go.GetComponentsInChildren<Renderer>();
        if (renderers.Length == 0)
        {
            return new Bounds(go.transform.position, Vector3.zero);
        }
        Bounds bounds = renderers[0].bounds;
        for (int i = 1; i < renderers.Length; i++)
        {
            bounds.Encapsulate(renderers[i].bounds);
        }
        return bounds;
    }

    public static T GetComponentInChildren<T>(GameObject go, bool includeInactive) where T : Component
    {
        T[] found = go.GetComponentsInChildren<T>(includeInactive);
        return found.Length > 0 ? found[0] : null;
    }

    /// <summary> A key picked with the chance of its weight, e.g. {1:0.5, 2:0.5} gives 1 or 2 equally often. </summary>
    public static int GetRandomByWeight(Dictionary<int, float> weights)
    {
        float total = 0;
        foreach (float w in weights.Values)
        {
            total += w;
        }
        float pick = UnityEngine.Random.Range(0f, total);
        int last = 0;
        foreach (KeyValuePair<int, float> pair in weights)
        {
            last = pair.Key;
            if (pick < pair.Value)
            {
                return pair.Key;
            }
            pick -= pair.Value;
        }
        return last;
    }

    /// <summary> Shuffles the list in place. </summary>
    public static void RandomList<T>(List<T> list)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            int j = UnityEngine.Random.Range(0, i + 1);
            T tmp = list[i];
            list[i] = list[j];
            list[j] = tmp;
        }
    }

    public static Vector3 ToUnityVector3(InteractVector3<float> v)
    {
        return new Vector3(v.x, v.y, v.z);
    }

    public static List<Vector3> ToUnityVector3List(List<InteractVector3<float>> list)
    {
        List<Vector3> result = new List<Vector3>();
        foreach (InteractVector3<float> v in list)
        {
            result.Add(ToUnityVector3(v));
        }
        return result;
    }

    /// <summary> Points local to t, turned into world points. </summary>
    public static List<Vector3> ToWorldPoints(Transform t, List<Vector3> points)
    {
        List<Vector3> result = new List<Vector3>();
        foreach (Vector3 p in points)
        {
            result.Add(t.TransformPoint(p));
        }
        return result;
    }
}
