/*
 * Holds one sound entry linking a role ID and a SoundID to a resource name, written to a Hashtable
 * by SerializeTable and read back from JSON by Deserialize.
 */
using System;
using System.Collections;

namespace GameCommon
{
    [Serializable]
	public class SoundData : IDataCell
    {
        #region Params
		// RoleID
		public int RoleID	= -1;
		// SoundID
		public SoundID SoundID;
		// ResName
		public string ResName	= string.Empty;
		#endregion
		public SoundData(){}

        public override Hashtable SerializeTable()
        {
			Hashtable result = new Hashtable();
			result["RoleID"] = RoleID;
			// SoundID goes in as its name; Deserialize parses names in any case, and empty text
			// gives SoundID.None.
			result["SoundID"] = SoundID.ToString();
			result["ResName"] = ResName;
			return result;
        }


        protected override IDataCell Deserialize(string json)
        {
			Hashtable dict = MiniJSON_ForGC.JsonDecode(json) as Hashtable;
			// A missing RoleID keeps -1, but an empty value gives 0.
			if (dict.ContainsKey("RoleID")) { RoleID = Utility.StringToInt32(dict["RoleID"].ToString(), 0); }
			if (dict.ContainsKey("SoundID")) { SoundID = Utility.StringToEnum<SoundID>(dict["SoundID"].ToString(), GameCommon.SoundID.None); }
			if (dict.ContainsKey("ResName")) { ResName = Utility.StringToString(dict["ResName"].ToString(), string.Empty); }
			return this;
        }
    }
}
