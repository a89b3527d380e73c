using System;
using System.Collections;

namespace GameCommon
{
    /// <summary>
    /// One row of the endless-mode ranking; a player below every row ranks at row count + 1.
    /// </summary>
    [Serializable]
	public class Rank : IDataCell
    {
        #region Params
		// ID: the place, 1 = first
		public int ID	= 0;
		// Name
		public string Name	= string.Empty;
		// Score
		public int Score	= 0;
		#endregion
		public Rank(){}

        public override Hashtable SerializeTable()
        {
			Hashtable result = new Hashtable();
			result["ID"] = ID;
			result["Name"] = Name;
			result["Score"] = Score;
			return result;
        }


        protected override IDataCell Deserialize(string json)
        {
			Hashtable dict = MiniJSON_ForGC.JsonDecode(json) as Hashtable;
			if (dict.ContainsKey("ID")) { ID = Utility.StringToInt32(dict["ID"].ToString(), 0); }
			if (dict.ContainsKey("Name")) { Name = Utility.StringToString(dict["Name"].ToString(), string.Empty); }
			if (dict.ContainsKey("Score")) { Score = Utility.StringToInt32(dict["Score"].ToString(), 0); }
			return this;
        }
    }
}
