/*
 * Holds a role level with its level-up type and amount, written to a Hashtable by SerializeTable
 * and read back from JSON by Deserialize, where each key is optional.
 */
using System;
using System.Collections;

namespace GameCommon
{
    [Serializable]
	public class RoleLevelProData : IDataCell
    {
        #region Params
		// RoleLevel
		public int RoleLevel	= 0;
		// LevelUpType
		public int LevelUpType	= 1;
		// LevelUpNum
		public int LevelUpNum	= 0;
		#endregion
		public RoleLevelProData(){}

        public override Hashtable SerializeTable()
        {
			Hashtable result = new Hashtable();
			result["RoleLevel"] = RoleLevel;
			result["LevelUpType"] = LevelUpType;
			result["LevelUpNum"] = LevelUpNum;
			return result;
        }


        protected override IDataCell Deserialize(string json)
        {
			Hashtable dict = MiniJSON_ForGC.JsonDecode(json) as Hashtable;
			if (dict.ContainsKey("RoleLevel")) { RoleLevel = Utility.StringToInt32(dict["RoleLevel"].ToString(), 0); }
			// A missing LevelUpType keeps the initial 1, but an empty value gives 0; text that
			// isn't a number makes Convert.ToInt32 throw.
			if (dict.ContainsKey("LevelUpType")) { LevelUpType = Utility.StringToInt32(dict["LevelUpType"].ToString(), 0); }
			if (dict.ContainsKey("LevelUpNum")) { LevelUpNum = Utility.StringToInt32(dict["LevelUpNum"].ToString(), 0); }
			return this;
        }
    }
}
