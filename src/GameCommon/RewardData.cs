/*
 * Holds one reward entry: an ID and a map from reward kind to amount, filled from JSON by
 * Deserialize. Deserialize decodes the text into a Hashtable with MiniJSON_ForGC, then reads
 * RewardID and RewardCount as two bracketed, comma-separated lists matched by position, adding one
 * RewardList entry per pair. SerializeTable puts the ID into a new Hashtable.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace GameCommon
{
    [Serializable]
	public class RewardData : IDataCell
    {
        #region Params
		// ID
		public int ID	= 1;
		// RewardID
		public enum eRewardType {
			Coin = 0,
			Diamond = 1,
			Power = 2,
			Relay = 3,
			Ghost = 4,
			Sprint = 5,
			Magnet_Global = 6,
			Shiled = 7,
			Luckycoin = 8,
			Apple = 9,
			Watermelon = 10,
			Milk = 11,
			Cooky = 12,
			Leaf = 13,
			Sardine = 14,
			Prawn = 15,
		}
		/// <summary>
		/// Keys are unique, so a reward kind repeated in RewardID makes Dictionary.Add throw
		/// ArgumentException; entries are added onto any already present.
		/// </summary>
		public Dictionary<eRewardType, int> RewardList = new Dictionary<eRewardType, int>();
		#endregion

        public override Hashtable SerializeTable()
        {
			Hashtable result = new Hashtable();
			result["ID"] = ID;
			return result;
        }


        protected override IDataCell Deserialize(string json)
        {
			Hashtable dict = MiniJSON_ForGC.JsonDecode(json) as Hashtable;
			if (dict.ContainsKey("ID")) { ID = Utility.StringToInt32(dict["ID"].ToString(), 0); }
			// Both keys must be present, and both values must be at least two characters long,
			// since Substring(1, length - 2) throws on shorter text. Example: RewardID "[1,9]"
			// with RewardCount "[50,2]" gives Diamond 50 and Apple 2.
			if (dict.ContainsKey("RewardID") && dict.ContainsKey("RewardCount")) {
				if (Utility.StringToString(dict["RewardID"].ToString(),string.Empty) != string.Empty)
				{
					int idLength = Utility.StringToString(dict["RewardID"].ToString(), string.Empty).Length;
					int countLength = Utility.StringToString(dict["RewardCount"].ToString(), string.Empty).Length;
					if (Utility.StringToString(dict["RewardID"].ToString(), string.Empty).Contains(",") == true)
					{
						// Substring(1, idLength - 2) drops the first and last characters, assuming the
						// list is wrapped in one bracket pair, e.g. "[0,1]" gives "0,1".
						string[] idItems = Utility.StringToString(dict["RewardID"].ToString(), string.Empty).Substring(1, idLength - 2).Split(new char[1]{','});
						string[] countItems = Utility.StringToString(dict["RewardCount"].ToString(), string.Empty).Substring(1, countLength - 2).Split(new char[1]{','});
						for (int i = 0; i < idItems.Length; i++)
						{
							eRewardType k = Utility.StringToEnum<eRewardType>(idItems[i], eRewardType.Coin);
							int v = int.Parse(countItems[i]);
							this.RewardList.Add(k, v);
						}
					}
					else
					{
						// No comma means one item: "[3]" gives Relay, while "[]" leaves empty
						// text, so the defaults apply and Coin with 0 is added.
						eRewardType k = Utility.StringToEnum<eRewardType>(Utility.StringToString(dict["RewardID"].ToString(), string.Empty).Substring(1, idLength - 2), eRewardType.Coin);
						int v = Utility.StringToInt32(Utility.StringToString(dict["RewardCount"].ToString(), string.Empty).Substring(1, countLength - 2), 0);
						this.RewardList.Add(k, v);
					}
				}
			}
			return this;
        }
    }
}
