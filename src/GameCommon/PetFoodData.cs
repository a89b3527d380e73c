/*
 * One food row: which food it is, its name and description, and its price with currency. Both
 * enums are written by name and read back from a JSON object, with Apple and Coin as the
 * fallbacks.
 */
using System;
using System.Collections;

namespace GameCommon
{
    [Serializable]
	public class PetFoodData : IDataCell
    {
        #region Params
		// FType: the food id (1..7) used as the key of the food counts
		public enum FoodType
		{
			Apple = 1,
			Watermelon = 2,
			Milk = 3,
			Cooky = 4,
			Leaf = 5,
			Sardine = 6,
			Prawn = 7,
		}
		public FoodType FType	= FoodType.Apple;
		// Name
		public string Name	= string.Empty;
		// Description
		public string Description	= string.Empty;
		// CType: same numbers as GameFlow.Pay's pay types
		public enum CostType
		{
			Coin = 1,
			Diamond = 2,
			Petchip = 3,
		}
		public CostType CType	= CostType.Coin;
		// Price
		public int Price	= 0;
		#endregion
		public PetFoodData(){}

        public override Hashtable SerializeTable()
        {
			Hashtable result = new Hashtable();
			result["FType"] = FType.ToString();
			result["Name"] = Name;
			result["Description"] = Description;
			result["CType"] = CType.ToString();
			result["Price"] = Price;
			return result;
        }


        protected override IDataCell Deserialize(string json)
        {
			Hashtable dict = MiniJSON_ForGC.JsonDecode(json) as Hashtable;
			if (dict.ContainsKey("FType")) { FType = Utility.StringToEnum<FoodType>(dict["FType"].ToString(), FoodType.Apple); }
			if (dict.ContainsKey("Name")) { Name = Utility.StringToString(dict["Name"].ToString(), string.Empty); }
			// Description alone gets a null check, since ToString on a JSON null would throw.
			if (dict.ContainsKey("Description") && dict["Description"] != null) { Description = Utility.StringToString(dict["Description"].ToString(), string.Empty); }
			if (dict.ContainsKey("CType")) { CType = Utility.StringToEnum<CostType>(dict["CType"].ToString(), CostType.Coin); }
			if (dict.ContainsKey("Price")) { Price = Utility.StringToInt32(dict["Price"].ToString(), 0); }
			return this;
        }
    }
}
