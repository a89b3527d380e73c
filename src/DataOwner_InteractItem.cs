using System;
using System.Collections.Generic;
using GameCommon;
using UnityEngine;

/// <summary>
/// One level-maker file of interact items, held in an LMAssets bundle: its name and its rows as
/// JSON text (an array of InteractItem tables). The rows are decoded once, through
/// DataFileManager.GetIIData, on the first read of items.
/// </summary>
[Serializable]
public class DataOwner_InteractItem
{
    /// <summary>
    /// One row: its type and position (local to the scene root) for placing, and the item data.
    /// </summary>
    public class Item
    {
        public InteractItemType type;
        public Vector3 position;
        InteractItem ii;

        public Item(InteractItem ii)
        {
            this.ii = ii;
            type = ii.type;
            position = new Vector3(ii.position.x, ii.position.y, ii.position.z);
        }

        public InteractItem GetII()
        {
            return ii;
        }
    }

    public string resName = string.Empty;
    public string data = string.Empty;

    [NonSerialized]
    List<Item> _items;

    /// <summary>
    /// Empty when DataFileManager has no file loader yet or the text is not a JSON array.
    /// </summary>
    public List<Item> items
    {
        get
        {
            if (_items == null)
            {
                _items = new List<Item>();
                List<InteractItem> list = DataFileManager.Instance.GetIIData(resName, data);
                if (list != null)
                {
                    list.ForEach(ii => _items.Add(new Item(ii)));
                }
            }
            return _items;
        }
    }
}
