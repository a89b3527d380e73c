/*
 * Keeps the resource version, quality level and first-boot flag, writing them to a Hashtable and
 * reading them back from JSON under the same keys.
 */
using System;
using System.Collections;

namespace GameCommon
{
	[Serializable]
    public class GameSetting : IDataCell
    {
        public int resVersion = 1;
        public int qualityLevel = 2;
		public bool firstBoot = true;

        /// <summary>
        /// Sets the same defaults as the field initializers, so a fresh instance starts at 1, 2 and
        /// true.
        /// </summary>
        public GameSetting()
        {
            resVersion = 1;
            qualityLevel = 2;
			firstBoot = true;
        }

		public override Hashtable SerializeTable()
		{
			Hashtable hash = new Hashtable();
			
			hash["resVersion"] = resVersion;
			hash["qualityLevel"] = qualityLevel;
			hash["firstBoot"] = firstBoot;
			return hash;
		}

		protected override IDataCell Deserialize(string json)
		{
			Hashtable hash = MiniJSON_ForGC.JsonDecode(json) as Hashtable;
			// A missing key keeps the default; a present one is parsed with 0 or false as the
			// default argument.
			if(hash.ContainsKey("resVersion"))
			{
				resVersion = Utility.StringToInt32(hash["resVersion"].ToString(),0);
			}
			if(hash.ContainsKey("qualityLevel"))
			{
				qualityLevel = Utility.StringToInt32(hash["qualityLevel"].ToString(),0);
			}
			if(hash.ContainsKey("firstBoot"))
			{
				firstBoot = Utility.StringToBoolean(hash["firstBoot"].ToString(), false);
			}
			return this;
		}
    }
}
