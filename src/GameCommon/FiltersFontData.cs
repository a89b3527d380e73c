/*
 * Pairs an integer ID with one string entry and converts it to and from JSON under the keys "ID"
 * and "Filtersfont".
 */
using System;
using System.Collections;

namespace GameCommon
{
	[Serializable]
	public class FiltersFontData : IDataCell
	{
		public int ID;
		public string Filtersfont;
		
		public override Hashtable SerializeTable()
		{
			Hashtable hash = new Hashtable();
			
			hash["ID"] = ID;
			hash["Filtersfont"] = Filtersfont;
			return hash;
		}

		protected override IDataCell Deserialize(string json)
		{
			Hashtable hash = MiniJSON_ForGC.JsonDecode(json) as Hashtable;
			if(hash.ContainsKey("ID"))
			{
				ID = Utility.StringToInt32(hash["ID"].ToString(),0);
			}
			if(hash.ContainsKey("Filtersfont"))
			{
                // Filtersfont stays null when the key is absent, since the field has no
                // initializer.
                Filtersfont = Utility.StringToString(hash["Filtersfont"].ToString(), string.Empty);
			}

			return this;
		}
	}
}
