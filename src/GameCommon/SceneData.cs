/*
 * Holds one scene's id, group, type flags, name and resource name, written to a Hashtable by
 * SerializeTable and read back from JSON by Deserialize when each key is present.
 */
using System;
using System.Collections;

namespace GameCommon
{
    [Serializable]
	public class SceneData : IDataCell
    {
        #region Params
		// SceneID
		public int id	= 0;
		// Scene_Group
		public int group	= 0;
		// Scene_Type
		[Flags]
		public enum SceneType
		{
			Normal = 1,
			Travel = 2,
			Reward = 4,
			Boss = 8,
			Background = 16,
			Map = 32,
			All = 255,
		}
		public SceneType type = SceneType.Normal;
		// Scene_Name
		public string name	= string.Empty;
		// ResName
		public string resName	= string.Empty;
		#endregion
		public SceneData(){}

        public override Hashtable SerializeTable()
        {
			Hashtable result = new Hashtable();
			result["id"] = id;
			result["name"] = name;
			result["resName"] = resName;
			result["group"] = group;
			// Flag sets are written as names so Deserialize can parse them back: Normal | Boss (9)
			// becomes "Normal, Boss", which Enum.Parse accepts.
			result["type"] = type.ToString();
			return result;
        }


        protected override IDataCell Deserialize(string json)
        {
			Hashtable dict = MiniJSON_ForGC.JsonDecode(json) as Hashtable;
			if (dict.ContainsKey("id")) { id = Utility.StringToInt32(dict["id"].ToString(), 0); }
			if (dict.ContainsKey("name")) { name = Utility.StringToString(dict["name"].ToString(), string.Empty); }
			if (dict.ContainsKey("resName")) { resName = Utility.StringToString(dict["resName"].ToString(), string.Empty); }
			if (dict.ContainsKey("group")) { group = Utility.StringToInt32(dict["group"].ToString(), 0); }
			// Names are matched in any case; empty text gives 0, a value that no named flag
			// matches.
			if (dict.ContainsKey("type")) { type = Utility.StringToEnum<SceneType>(dict["type"].ToString(), 0); }
			return this;
        }
    }
}
