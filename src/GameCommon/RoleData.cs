/*
 * Holds one role's ID, name, sex, skill, message and model text, copying them into a Hashtable in
 * SerializeTable and reading them back from JSON in Deserialize. Each key is optional: a missing
 * key leaves the field's initial value, while a present empty value becomes the default passed to
 * Utility.
 */
using System;
using System.Collections;

namespace GameCommon
{
    [Serializable]
	public class RoleData : IDataCell
    {
        #region Params
		// ID
		public int ID	= 1;
		// Name
		public string Name	= string.Empty;
		// Sex
		public SelSex Sex	= SelSex.Boy;
		// Skill
		public string Skill	= string.Empty;
		// Message
		public string Message	= string.Empty;
		// Model
		public string Model	= string.Empty;
		#endregion

        public override Hashtable SerializeTable()
        {
			Hashtable result = new Hashtable();
			result["ID"] = ID;
			result["Name"] = Name;
			result["Sex"] = Sex;
			result["Skill"] = Skill;
			result["Message"] = Message;
			result["Model"] = Model;
			return result;
        }


        protected override IDataCell Deserialize(string json)
        {
			Hashtable dict = MiniJSON_ForGC.JsonDecode(json) as Hashtable;
			if (dict.ContainsKey("ID")) { ID = Utility.StringToInt32(dict["ID"].ToString(), 0); }
			if (dict.ContainsKey("Name")) { Name = Utility.StringToString(dict["Name"].ToString(), string.Empty); }
			// Sex is written to the table as the enum value itself and read back by name, in any
			// case, or by number; empty text gives 0.
			if (dict.ContainsKey("Sex")) { Sex = Utility.StringToEnum<SelSex>(dict["Sex"].ToString(), 0); }
			if (dict.ContainsKey("Skill")) { Skill = Utility.StringToString(dict["Skill"].ToString(), string.Empty); }
			if (dict.ContainsKey("Message")) { Message = Utility.StringToString(dict["Message"].ToString(), string.Empty); }
			if (dict.ContainsKey("Model")) { Model = Utility.StringToString(dict["Model"].ToString(), string.Empty); }
			return this;
        }
    }
}
