/*
 * One pet row: its type, skill and skill timings, top level, price with its currency, description,
 * model and whether it keeps to the ground. SerializeTable writes enums by name and numbers as
 * they are; Deserialize reads each key present in a JSON object, so missing keys keep the defaults
 * below.
 */
using System;
using System.Collections;

namespace GameCommon
{
    [Serializable]
	public class PetData : IDataCell
    {
        #region Params
		// ID
		public int ID	= 0;
		// PType
		public PetType PType	= PetType.Skill;
		// SkillType
		public PetSkillType SkillType	= PetSkillType.None;
		// MaxLevel
		public int MaxLevel	= 0;
		// PetDesc
		public string PetDesc	= string.Empty;
		// CType
		public PetFoodData.CostType CType	= PetFoodData.CostType.Coin;
		// Price
		public int Price	= 0;
		// SkillBaseData
		public float SkillBaseData	= 0;
		// SkillCoolDown
		public float SkillCoolDown	= 0;
		// SkillDuration
		public float SkillDuration	= 0;
		// SkillName
		public string SkillName	= string.Empty;
		// Model
		public string Model	= string.Empty;
		// IsGround: 1 = the pet jumps and lands with the runner
		public int IsGround	= 0;
		#endregion
		public PetData(){}

        public override Hashtable SerializeTable()
        {
			Hashtable result = new Hashtable();
			result["ID"] = ID;
			// Enums are written by name, so the table reads back through StringToEnum.
			result["PType"] = PType.ToString();
			result["SkillType"] = SkillType.ToString();
			result["MaxLevel"] = MaxLevel;
			result["PetDesc"] = PetDesc;
			result["CType"] = CType.ToString();
			result["Price"] = Price;
			result["SkillBaseData"] = SkillBaseData;
			result["SkillCoolDown"] = SkillCoolDown;
			result["SkillDuration"] = SkillDuration;
			result["SkillName"] = SkillName;
			result["Model"] = Model;
			result["IsGround"] = IsGround;
			return result;
        }


        protected override IDataCell Deserialize(string json)
        {
			Hashtable dict = MiniJSON_ForGC.JsonDecode(json) as Hashtable;
			if (dict.ContainsKey("ID")) { ID = Utility.StringToInt32(dict["ID"].ToString(), 0); }
			if (dict.ContainsKey("PType")) { PType = Utility.StringToEnum<PetType>(dict["PType"].ToString(), PetType.Skill); }
			if (dict.ContainsKey("SkillType")) { SkillType = Utility.StringToEnum<PetSkillType>(dict["SkillType"].ToString(), PetSkillType.None); }
			if (dict.ContainsKey("MaxLevel")) { MaxLevel = Utility.StringToInt32(dict["MaxLevel"].ToString(), 0); }
			// PetDesc and SkillName may be JSON null; the extra check leaves them empty instead of
			// calling ToString on null.
			if (dict.ContainsKey("PetDesc") && dict["PetDesc"] != null) { PetDesc = Utility.StringToString(dict["PetDesc"].ToString(), string.Empty); }
			if (dict.ContainsKey("CType")) { CType = Utility.StringToEnum<PetFoodData.CostType>(dict["CType"].ToString(), PetFoodData.CostType.Coin); }
			if (dict.ContainsKey("Price")) { Price = Utility.StringToInt32(dict["Price"].ToString(), 0); }
			// The three skill floats are parsed with 0 as the fallback; for example, a cooldown of
			// "12.5" becomes 12.5f.
			if (dict.ContainsKey("SkillBaseData")) { SkillBaseData = Utility.StringToSingle(dict["SkillBaseData"].ToString(), 0); }
			if (dict.ContainsKey("SkillCoolDown")) { SkillCoolDown = Utility.StringToSingle(dict["SkillCoolDown"].ToString(), 0); }
			if (dict.ContainsKey("SkillDuration")) { SkillDuration = Utility.StringToSingle(dict["SkillDuration"].ToString(), 0); }
			if (dict.ContainsKey("SkillName") && dict["SkillName"] != null) { SkillName = Utility.StringToString(dict["SkillName"].ToString(), string.Empty); }
			if (dict.ContainsKey("Model")) { Model = Utility.StringToString(dict["Model"].ToString(), string.Empty); }
			// Only the value 1 has a meaning given above; any other number is stored as read.
			if (dict.ContainsKey("IsGround")) { IsGround = Utility.StringToInt32(dict["IsGround"].ToString(), 0); }
			return this;
        }
    }
}
