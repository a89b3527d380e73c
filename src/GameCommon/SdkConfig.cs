/*
 * Holds a set of SDK settings as plain strings, copied into a Hashtable by SerializeTable and read
 * back from JSON by Deserialize. Three of the strings, mmjifeidaima, DxData and LTData, hold
 * comma-separated lists, which MMDatas, DXDatas and LTDatas split on each read. Fields start
 * empty, and Deserialize overwrites only those whose keys are present, so partial JSON keeps the
 * rest.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace GameCommon
{
    [Serializable]
	public class SdkConfig : IDataCell
    {
        #region Params
		// APPID
		public string APPID	= string.Empty;
		// APPKEY
		public string APPKEY	= string.Empty;
		// mmjifeidaima
		public string mmjifeidaima	= string.Empty;
		// DxData
		public string DxData	= string.Empty;
		// LTData
		public string LTData	= string.Empty;
		// dxChn
		public string dxChn	= string.Empty;
		// BillingFlag
		public string BillingFlag	= string.Empty;
		// ifStartLayer
		public string ifStartLayer	= string.Empty;
		// firmName
		public string firmName	= string.Empty;
		// arena
		public string arena	= string.Empty;
		// tkDataKey
		public string tkDataKey	= string.Empty;
		// tkDataID
		public string tkDataID	= string.Empty;
		// pushFalg
		public string pushFalg	= string.Empty;
		// wxkey
		public string wxkey	= string.Empty;
		#endregion
		/// <summary>
		/// Each read builds a new list from the current field, so changing the list leaves
		/// mmjifeidaima unchanged. Example: "a,b" gives two items, "a,,b" gives three with an empty
		/// middle one, and empty text gives an empty list rather than one empty item.
		/// </summary>
		public List<string> MMDatas { 
			get { 
				if (this.mmjifeidaima != string.Empty) {
					return new List<string>(this.mmjifeidaima.Split(new char[1]{','}));
				}
				return new List<string>();
			} 
		}
		/// <summary>
		/// Same splitting as MMDatas, applied to DxData.
		/// </summary>
		public List<string> DXDatas { 
			get { 
				if (this.DxData != string.Empty) {
					return new List<string>(this.DxData.Split(new char[1]{','}));
				}
				return new List<string>();
			} 
		}
		/// <summary>
		/// Same splitting as MMDatas, applied to LTData.
		/// </summary>
		public List<string> LTDatas { 
			get { 
				if (this.LTData != string.Empty) {
					return new List<string>(this.LTData.Split(new char[1]{','}));
				}
				return new List<string>();
			} 
		}

        /// <summary>
        /// Keys match the field names exactly, the same names Deserialize looks for.
        /// </summary>
        public override Hashtable SerializeTable()
        {
			Hashtable result = new Hashtable();
			result["APPID"] = APPID;
			result["APPKEY"] = APPKEY;
			result["mmjifeidaima"] = mmjifeidaima;
			result["DxData"] = DxData;
			result["LTData"] = LTData;
			result["dxChn"] = dxChn;
			result["BillingFlag"] = BillingFlag;
			result["ifStartLayer"] = ifStartLayer;
			result["firmName"] = firmName;
			result["arena"] = arena;
			result["tkDataKey"] = tkDataKey;
			result["tkDataID"] = tkDataID;
			result["pushFalg"] = pushFalg;
			result["wxkey"] = wxkey;
			return result;
        }


        /// <summary>
        /// The key order here differs from SerializeTable but does not matter, since each key is
        /// read on its own; StringToString turns an empty value into string.Empty, and present
        /// values are copied as their ToString text.
        /// </summary>
        protected override IDataCell Deserialize(string json)
        {
			Hashtable dict = MiniJSON_ForGC.JsonDecode(json) as Hashtable;
			if (dict.ContainsKey("APPID")) { APPID = Utility.StringToString(dict["APPID"].ToString(), string.Empty); }
			if (dict.ContainsKey("APPKEY")) { APPKEY = Utility.StringToString(dict["APPKEY"].ToString(), string.Empty); }
			if (dict.ContainsKey("mmjifeidaima")) { mmjifeidaima = Utility.StringToString(dict["mmjifeidaima"].ToString(), string.Empty); }
			if (dict.ContainsKey("dxChn")) { dxChn = Utility.StringToString(dict["dxChn"].ToString(), string.Empty); }
			if (dict.ContainsKey("DxData")) { DxData = Utility.StringToString(dict["DxData"].ToString(), string.Empty); }
			if (dict.ContainsKey("LTData")) { LTData = Utility.StringToString(dict["LTData"].ToString(), string.Empty); }
			if (dict.ContainsKey("BillingFlag")) { BillingFlag = Utility.StringToString(dict["BillingFlag"].ToString(), string.Empty); }
			if (dict.ContainsKey("ifStartLayer")) { ifStartLayer = Utility.StringToString(dict["ifStartLayer"].ToString(), string.Empty); }
			if (dict.ContainsKey("firmName")) { firmName = Utility.StringToString(dict["firmName"].ToString(), string.Empty); }
			if (dict.ContainsKey("arena")) { arena = Utility.StringToString(dict["arena"].ToString(), string.Empty); }
			if (dict.ContainsKey("tkDataKey")) { tkDataKey = Utility.StringToString(dict["tkDataKey"].ToString(), string.Empty); }
			if (dict.ContainsKey("tkDataID")) { tkDataID = Utility.StringToString(dict["tkDataID"].ToString(), string.Empty); }
			if (dict.ContainsKey("pushFalg")) { pushFalg = Utility.StringToString(dict["pushFalg"].ToString(), string.Empty); }
			if (dict.ContainsKey("wxkey")) { wxkey = Utility.StringToString(dict["wxkey"].ToString(), string.Empty); }
			return this;
        }
    }
}
