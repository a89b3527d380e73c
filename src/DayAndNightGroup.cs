/*
 * Inspector container for a list of objects and a second lightmap texture.
 */
using UnityEngine;
using System.Collections.Generic;

public class DayAndNightGroup : MonoBehaviour {
    public List<GameObject> mList = new List<GameObject>();
    public Texture2D lightMap2;

}
