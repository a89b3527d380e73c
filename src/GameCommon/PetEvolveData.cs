using System;
using System.Collections;
using System.Collections.Generic;

namespace GameCommon
{
    [Serializable]
	public class PetEvolveData : IDataCell
    {
        #region Params
		// ID: evolve group, 1..n in evolve order
		public int ID	= 0;
		// PetID
		public int PetID	= 0;
		// RelateID: "0" for the first group, else "group,skill" of the evolution chosen before it
		public string RelateID	= "0";
		// EvolveSkills: the choices of this group, paired by position:
		// "SkillID":"[1,2]" with "SkillParam":"[0.3,0.5]"
		public enum EvolveSkill
		{
			E_CoolDown = 1,
			E_Duration = 2,
			E_RideAndSprint = 3,
			E_CollectGem = 4,
			E_CollectGemAddtion = 5,
			E_ScoreAddtion = 6,
			E_CoinAddtion = 7,
			E_AddJump3 = 8,
			E_StartEnergyFullAndRealeyes = 9,
			E_StartEnergyFull = 10,
		}
		public Dictionary<EvolveSkill, float> EvolveSkills = new Dictionary<EvolveSkill, float>();
		#endregion
		public PetEvolveData(){}

        public override Hashtable SerializeTable()
        {
			Hashtable result = new Hashtable();
			result["ID"] = ID;
			result["PetID"] = PetID;
			result["RelateID"] = RelateID;
			return result;
        }


        protected override IDataCell Deserialize(string json)
        {
			Hashtable dict = MiniJSON_ForGC.JsonDecode(json) as Hashtable;
			if (dict.ContainsKey("ID")) { ID = Utility.StringToInt32(dict["ID"].ToString(), 0); }
			if (dict.ContainsKey("PetID")) { PetID = Utility.StringToInt32(dict["PetID"].ToString(), 0); }
			if (dict.ContainsKey("RelateID")) { RelateID = Utility.StringToString(dict["RelateID"].ToString(), "0"); }
			if (dict.ContainsKey("SkillID") && dict.ContainsKey("SkillParam"))
			{
				// Both are bracketed lists in a string; the brackets are stripped before splitting.
				string skills = Utility.StringToString(dict["SkillID"].ToString(), string.Empty).Trim('[', ']');
				string param = Utility.StringToString(dict["SkillParam"].ToString(), string.Empty).Trim('[', ']');
				if (skills.Length > 0)
				{
					string[] skillItems = skills.Split(',');
					string[] paramItems = param.Split(',');
					for (int i = 0; i < skillItems.Length; i++)
					{
						EvolveSkills.Add(Utility.StringToEnum<EvolveSkill>(skillItems[i].Trim(), EvolveSkill.E_CoolDown), Utility.StringToSingle(paramItems[i].Trim(), 0));
					}
				}
			}
			return this;
        }
    }
}
