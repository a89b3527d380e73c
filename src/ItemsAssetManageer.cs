/*
 * Holds the item table loaded from ItemsData in Start and maps item type names to their Protype
 * values and back. It also reads and raises the owned count of each purchasable type, stored in
 * SaveDataManager. Type names are the string forms of Protype. "RadomPro" has a count of 0 and
 * cannot be added to, and unknown names give 0 or change nothing. Coinbonus and Integralbonus are
 * static values reset together by Clearbonus.
 */
using UnityEngine;
using System.Collections.Generic;
using GameCommon;

public class ItemsAssetManageer : MonoBehaviour {

    public static ItemsAssetManageer Instance = null;

    //T载入道具表
    private List<ItemsData> Itemsdata = new List<ItemsData>();
    
    void Awake()
    {
        Instance = this;  
    }
   
    /// <summary>
    /// 读取列表
    /// </summary>
    /// <returns></returns>
    public List<ItemsData> GetItems()
    {
        // Returns the stored list itself, so changes made by a caller affect later lookups.
        return Itemsdata;
    }
    /// <summary>
    /// 根据类型获取类型ID
    /// </summary>
    /// <returns></returns>
    public int GetItemsID(string type)
    {

        // Returns the Protype value of the first row whose Protype name equals type, or 0 when no
        // row matches.
        int ID = 0;

        for (int i = 0; i < Itemsdata.Count; i++)
        {

            if (Itemsdata[i].Protype.ToString() == type)
            {

                ID = (int)Itemsdata[i].Protype;

                break;
            }

        }

        return ID;
    }

    public string GetItemsIDName(int type)
    {

        // The reverse of GetItemsID: the Protype name for a numeric value, or an empty string when
        // no row has it.
        string Name = string.Empty;

        for (int i = 0; i < Itemsdata.Count; i++)
        {

            if ((int)Itemsdata[i].Protype == type)
            {

                Name = Itemsdata[i].Protype.ToString();

                break;
            }

        }

        return Name;
    }
    /// <summary>
    /// 获取列表长度
    /// </summary>
    /// <returns></returns>
    public int GetItemsCount()
    {
        return Itemsdata.Count;
    }

    /// <summary>
    /// 获取列表中某项的长度
    /// </summary>
    /// <returns></returns>
    public int GetItemsCount(string type)
    {
        int Count = 0;

        // Only the five listed type names read a saved count. Any other name, including
        // "RadomPro", returns 0.
        if (type == "RadomPro")
        {
            return Count;
        }
        else if (type == "ProtectionPro")
        {
            //首先读取里原始保存的数据
            Count = SaveDataManager.ProtectionProCount;

        }
        else if (type == "StartAddSpeedPro")
        {
            //首先读取里原始保存的数据
            Count = SaveDataManager.StartAddSpeedProCount;
        }
        else if (type == "MagentPro")
        {
            //首先读取里原始保存的数据
            Count = SaveDataManager.MagentProoCount;

        }
        else if (type == "RolerelayPro")
        {
            //首先读取里原始保存的数据
            Count = SaveDataManager.RolerelayProCount;
        }
        else if (type == "GhostDrugPro")
        {
            //首先读取里原始保存的数据
            Count = SaveDataManager.GhostDrugProCount;
        }



        return Count;
    }    


    /// <summary>
    /// 增加某类型道具的数量
    /// </summary>
    public void AddItemsCount(string type)
    { 
        // Each known type raises its saved count by one and sends an event through
        // JavaCommunication with a fixed label. "RadomPro" and unknown names change nothing.
        if (type == "RadomPro")
        {
            return;
        }
        else if (type == "ProtectionPro")
        {
            SaveDataManager.ProtectionProCount++;
            JavaCommunication.Instance.OnTDEvent("购买“护盾”次数", string.Empty);
        }
        else if (type == "StartAddSpeedPro")
        {
            SaveDataManager.StartAddSpeedProCount++;
            JavaCommunication.Instance.OnTDEvent("购买“开局加速”次数", string.Empty);
        }
        else if (type == "MagentPro")
        {
            SaveDataManager.MagentProoCount++;
            JavaCommunication.Instance.OnTDEvent("购买“吸铁石”次数", string.Empty);
        }
        else if (type == "RolerelayPro")
        {
            SaveDataManager.RolerelayProCount++;
            JavaCommunication.Instance.OnTDEvent("购买“角色接力”次数", string.Empty);
        }
        else if (type == "GhostDrugPro")
        {
            SaveDataManager.GhostDrugProCount++;
            JavaCommunication.Instance.OnTDEvent("购买“幽灵药剂”次数", string.Empty);
        }
    }

    void Start()
    {
        // Until Start runs, Itemsdata is the empty list created with the field, so lookups give 0
        // or an empty string.
        Itemsdata = DataFileManager.Instance.GetData<ItemsData>("ItemsData");
        Debuger.Log(Itemsdata.Count);
    }

    /// <summary>
    /// Static, so these values are shared by every instance and outlive scene changes.
    /// </summary>
    public static float Coinbonus = 0;
    public static float Integralbonus = 0;

    public void Clearbonus()
    {

        Coinbonus = 0;

        Integralbonus = 0;

    }
}
