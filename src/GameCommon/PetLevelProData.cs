/*
 * One pet-level row: which pet and level it is, the foods and counts needed to move up, whether
 * the level grants an evolution, and its model. Deserialize reads a JSON object and turns two
 * bracketed list strings into the UpgradeFoods map.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace GameCommon
{
    [Serializable]
	public class PetLevelProData : IDataCell
    {
        #region Params
		// PetID
		public int PetID	= 0;
		// PetLevel
		public int PetLevel	= 0;
		// UpgradeFoods: foods wanted to leave this level, paired by position:
		// "UpgradeFoods":"[1,3]" with "UpgradeCounts":"[2,1]"
		public Dictionary<PetFoodData.FoodType, int> UpgradeFoods = new Dictionary<PetFoodData.FoodType, int>();
		// Evolve: 1 = reaching this level grants an evolution choice
		public int Evolve	= 0;
		// Model
		public string Model	= string.Empty;
		#endregion
		public PetLevelProData(){}

        public override Hashtable SerializeTable()
        {
			Hashtable result = new Hashtable();
			result["PetID"] = PetID;
			result["PetLevel"] = PetLevel;
			result["Evolve"] = Evolve;
			result["Model"] = Model;
			return result;
        }


        protected override IDataCell Deserialize(string json)
        {
			Hashtable dict = MiniJSON_ForGC.JsonDecode(json) as Hashtable;
			if (dict.ContainsKey("PetID")) { PetID = Utility.StringToInt32(dict["PetID"].ToString(), 0); }
			if (dict.ContainsKey("PetLevel")) { PetLevel = Utility.StringToInt32(dict["PetLevel"].ToString(), 0); }
			if (dict.ContainsKey("UpgradeFoods") && dict.ContainsKey("UpgradeCounts"))
			{
				// Both are bracketed lists in a string; the brackets are stripped before splitting.
				string foods = Utility.StringToString(dict["UpgradeFoods"].ToString(), string.Empty).Trim('[', ']');
				string counts = Utility.StringToString(dict["UpgradeCounts"].ToString(), string.Empty).Trim('[', ']');
				// An empty food list leaves UpgradeFoods empty and ignores the counts entirely.
				if (foods.Length > 0)
				{
					string[] foodItems = foods.Split(',');
					string[] countItems = counts.Split(',');
					// Entries are paired by index, so "[1,3]" with "[2,1]" gives Apple→2 and
					// Milk→1. UpgradeCounts needs at least as many entries as UpgradeFoods, and a
					// food listed twice throws on Add.
					for (int i = 0; i < foodItems.Length; i++)
					{
						// Counts use int.Parse with no fallback, so a count that is not an integer
						// throws instead of becoming 0.
						UpgradeFoods.Add(Utility.StringToEnum<PetFoodData.FoodType>(foodItems[i].Trim(), PetFoodData.FoodType.Apple), int.Parse(countItems[i]));
					}
				}
			}
			if (dict.ContainsKey("Evolve")) { Evolve = Utility.StringToInt32(dict["Evolve"].ToString(), 0); }
			if (dict.ContainsKey("Model")) { Model = Utility.StringToString(dict["Model"].ToString(), string.Empty); }
			return this;
        }
    }
}
