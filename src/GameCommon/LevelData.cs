/*
 * One level row: its id, the scenes and level-maker files it loads, and its weather.
 * SerializeTable writes both lists as ArrayLists and the weather by name; Deserialize fills fields
 * from a JSON object and keeps the defaults for absent keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace GameCommon
{
    [Serializable]
	public class LevelData : IDataCell
    {
        #region Params
		// id
		public int id	= 0;
		// sceneList: SceneList ids, loaded in order
		public List<int> sceneList = new List<int>();
		// fileList: LMAssets file names, one per scene
		public List<string> fileList = new List<string>();
		// weatherType
		public enum WeatherType
		{
			Day = 1,
			Night = 2,
		}
		public WeatherType weatherType	= WeatherType.Day;
		#endregion
		public LevelData(){}

        public override Hashtable SerializeTable()
        {
			Hashtable result = new Hashtable();
			result["id"] = id;
			result["sceneList"] = new ArrayList(sceneList);
			result["fileList"] = new ArrayList(fileList);
			result["weatherType"] = weatherType.ToString();
			return result;
        }


        protected override IDataCell Deserialize(string json)
        {
			Hashtable dict = MiniJSON_ForGC.JsonDecode(json) as Hashtable;
			if (dict.ContainsKey("id")) { id = Utility.StringToInt32(dict["id"].ToString(), 0); }
			// sceneList and fileList are JSON arrays, e.g. [0,1] and ["lm_haibian_00","lm_haibian_01"].
			if (dict.ContainsKey("sceneList") && dict["sceneList"] is ArrayList)
			{
				// Entries are appended, not replacing what is there, so this expects a fresh
				// instance; each entry goes through ToString, with 0 passed as the fallback.
				foreach (object o in dict["sceneList"] as ArrayList)
				{
					sceneList.Add(Utility.StringToInt32(o.ToString(), 0));
				}
			}
			if (dict.ContainsKey("fileList") && dict["fileList"] is ArrayList)
			{
				foreach (object o in dict["fileList"] as ArrayList)
				{
					// File names keep their order, so the n-th file goes with the n-th scene id.
					fileList.Add(Utility.StringToString(o.ToString(), string.Empty));
				}
			}
			// Day is the fallback for a weather value that does not match.
			if (dict.ContainsKey("weatherType")) { weatherType = Utility.StringToEnum<WeatherType>(dict["weatherType"].ToString(), WeatherType.Day); }
			return this;
        }
    }
}
