/*
 * One mount row: its id, name, model prefab and two skill ids. SerializeTable writes all five
 * fields under their own names; Deserialize reads them back from a JSON object, leaving a field at
 * its default when its key is missing.
 */
using System;
using System.Collections;

namespace GameCommon
{
    [Serializable]
	public class MountData : IDataCell
    {
        #region Params
		// ID
		public int ID	= 0;
		// Name
		public string Name	= string.Empty;
		// Model: prefab under Prefabs/Pets/
		public string Model	= string.Empty;
		// SkillOne
		public int SkillOne	= 0;
		// SkillTwo
		public int SkillTwo	= 0;
		#endregion
		public MountData(){}

        public override Hashtable SerializeTable()
        {
			Hashtable result = new Hashtable();
			result["ID"] = ID;
			result["Name"] = Name;
			result["Model"] = Model;
			result["SkillOne"] = SkillOne;
			result["SkillTwo"] = SkillTwo;
			return result;
        }


        protected override IDataCell Deserialize(string json)
        {
			Hashtable dict = MiniJSON_ForGC.JsonDecode(json) as Hashtable;
			// Each value goes through ToString before parsing, so a JSON number 3 and a string "3"
			// are read the same way.
			if (dict.ContainsKey("ID")) { ID = Utility.StringToInt32(dict["ID"].ToString(), 0); }
			if (dict.ContainsKey("Name")) { Name = Utility.StringToString(dict["Name"].ToString(), string.Empty); }
			if (dict.ContainsKey("Model")) { Model = Utility.StringToString(dict["Model"].ToString(), string.Empty); }
			if (dict.ContainsKey("SkillOne")) { SkillOne = Utility.StringToInt32(dict["SkillOne"].ToString(), 0); }
			if (dict.ContainsKey("SkillTwo")) { SkillTwo = Utility.StringToInt32(dict["SkillTwo"].ToString(), 0); }
			return this;
        }
    }
}
