using System;
using UnityEngine;

/// <summary>
/// A named WhiteCat path: key as used by IIParam_Move.whiteCatKey, path the object holding the
/// BezierPath and TweenInterpolator.
/// </summary>
[Serializable]
public class WCPair
{
    public string key = string.Empty;
    public GameObject path;
}
