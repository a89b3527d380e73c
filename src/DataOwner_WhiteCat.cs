using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The WhiteCat paths of the loaded scenes, looked up by key.
/// </summary>
public class DataOwner_WhiteCat : MonoBehaviour
{
    static DataOwner_WhiteCat _instance;

    public List<WCPair> pairs = new List<WCPair>();

    /// <summary>
    /// The one in the loaded scenes; when there is none an empty one is made, so lookups just find
    /// nothing.
    /// </summary>
    public static DataOwner_WhiteCat InstanceObj
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<DataOwner_WhiteCat>();
            }
            if (_instance == null)
            {
                _instance = new GameObject("DataOwner_WhiteCat").AddComponent<DataOwner_WhiteCat>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Null when no pair has the key.
    /// </summary>
    public WCPair this[string key]
    {
        get
        {
            return pairs.Find(p => p.key == key);
        }
    }
}
