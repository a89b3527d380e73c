/*
 * A data row holding one ProType. SerializeTable writes it by enum name, and Deserialize reads it
 * back from a JSON object, keeping RadomPro when the key is absent.
 */
using System;
using System.Collections;

namespace GameCommon
{
    [Serializable]
	public class ItemsData : IDataCell
    {
        #region Params
		// Protype
		public ProType Protype	= ProType.RadomPro;
		#endregion
		public ItemsData(){}

        public override Hashtable SerializeTable()
        {
			Hashtable result = new Hashtable();
			// Written as the name, the form the reader takes back.
			result["Protype"] = Protype.ToString();
			return result;
        }


        protected override IDataCell Deserialize(string json)
        {
			Hashtable dict = MiniJSON_ForGC.JsonDecode(json) as Hashtable;
			// Protype is read by name (any case) or number.
			if (dict.ContainsKey("Protype")) { Protype = Utility.StringToEnum<ProType>(dict["Protype"].ToString(), ProType.RadomPro); }
			return this;
        }
    }
}
