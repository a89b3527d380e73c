/*
 * Holds one task's definition: identity and text, task type, reward ID, fail time, direction
 * flags, a level mode ID and two condition maps. Deserialize decodes the JSON into a Hashtable
 * with MiniJSON_ForGC and reads each key when present. The two condition maps come from paired
 * keys, an ID list and a parameter list in brackets, matched by position. SerializeTable writes
 * the same keys back, turning each map into such a pair of lists. Condition entries are added onto
 * any already in the maps rather than replacing them.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace GameCommon
{
    [Serializable]
	public class TaskData : IDataCell
    {
        #region Params
		// ID
		public int ID	= 0;
		public enum eTaskType
		{
			Main = 0,
			Daily = 1,
			Time = 2,
			Advance = 3,
			All = 255,
		}
		/// <summary>
		/// Starts as 0, which is Main; Deserialize also yields Main for an empty value.
		/// </summary>
		public eTaskType TaskType	= 0;
		// Name
		public string Name	= string.Empty;
		// Details
		public string Details	= string.Empty;
		// RunToEnd
		public int RunToEnd	= 0;
		// Condition
		public enum eTaskConditionType {
			GameOneShot = 0,
			RunOverMeter = 1,
			GetCoin = 2,
			IntoTravelMode = 3,
			IntoSuperMode = 4,
			GetPoints = 5,
			JumpTimes = 6,
			DoubleJumpTimes = 7,
			SlumpTimes = 8,
			CollectMagneticProps = 9,
			CollectUnbeatableProps = 10,
			CollectChangeCoinProps = 11,
			CollectFlyProps = 12,
			Revive = 13,
			WipeFlybomb = 14,
			WipeCrab = 15,
			WipeSmallMonster = 16,
			WipeBricks = 17,
			StampMonster = 18,
			UseStartSprint = 19,
			UseRelay = 20,
			UseGhost = 21,
			CollectGem = 22,
			CollectItem = 23,
			RunOverMeterByBoy = 24,
		}
		/// <summary>
		/// Each condition type maps to one integer parameter. A type may appear only once, so a
		/// repeated ID makes Dictionary.Add throw ArgumentException.
		/// </summary>
		public Dictionary<eTaskConditionType, int> Condition = new Dictionary<eTaskConditionType, int>();
		// Condition_Other
		public enum eTaskConditionType_Other {
			RoleSelected = 0,
			PetSelected = 1,
			LevelUp = 2,
			ContinuousLogin = 3,
			UnLockPet = 4,
			FinishDailyTask = 5,
			GetDiamond = 6,
			CollectPetChip = 7,
			BuyRandomItem = 8,
			SurpassSelf = 9,
			SettlementPoint = 10,
			PlayGameTimes = 11,
			LevelMode = 12,
			PetFeed = 13,
			LuckyDraw = 14,
			RunOverHighscore = 15,
			RunOverHighmeter = 16,
			PlayInLevelMode = 17,
		}
		/// <summary>
		/// Filled from Condition_OtherID and Condition_OtherParam the same way Condition is filled,
		/// with RoleSelected as the fallback for an empty item.
		/// </summary>
		public Dictionary<eTaskConditionType_Other, int> Condition_Other = new Dictionary<eTaskConditionType_Other, int>();
		// Reward
		public int RewardID	= 0;
		// FailTime
		public string FailTime	= string.Empty;
		// Direction
		[Flags]
		public enum eDirection
		{
			Normal = 1,
			Level = 2,
			Role = 3,
			Pet = 4,
			None = 5,
			All = 255,
		}
		/// <summary>
		/// Starts as None, but Deserialize gives 0, which names no member, for an empty value.
		/// </summary>
		public eDirection Direction	= eDirection.None;
		// Description
		public string Description	= string.Empty;
		// Level_Mode
		public int LevelModeID	= 0;
		#endregion
		public TaskData(){}

        public override Hashtable SerializeTable()
        {
			// Condition and Condition_Other are written in the bracketed list form Deserialize reads,
			// e.g. "[GameOneShot,GetCoin]" with "[1,5]"; an empty one is written as empty text.
			Hashtable result = new Hashtable();
			result["ID"] = ID;
			// TaskType and Direction go in as enum values, while the condition lists below use
			// names; for example, Condition_Other holding LevelUp with 10 gives "[LevelUp]" and
			// "[10]".
			result["TaskType"] = TaskType;
			result["Name"] = Name;
			result["Details"] = Details;
			result["RewardID"] = RewardID;
			result["FailTime"] = FailTime;
			result["Description"] = Description;
			result["Direction"] = Direction;
			result["LevelModeID"] = LevelModeID;
			result["RunToEnd"] = RunToEnd;
			result["ConditionID"] = Condition.Count == 0 ? string.Empty : "[" + string.Join(",", Condition.Keys) + "]";
			result["ConditionParam"] = Condition.Count == 0 ? string.Empty : "[" + string.Join(",", Condition.Values) + "]";
			result["Condition_OtherID"] = Condition_Other.Count == 0 ? string.Empty : "[" + string.Join(",", Condition_Other.Keys) + "]";
			result["Condition_OtherParam"] = Condition_Other.Count == 0 ? string.Empty : "[" + string.Join(",", Condition_Other.Values) + "]";
			return result;
        }


        protected override IDataCell Deserialize(string json)
        {
			Hashtable dict = MiniJSON_ForGC.JsonDecode(json) as Hashtable;
			if (dict.ContainsKey("ID")) { ID = Utility.StringToInt32(dict["ID"].ToString(), 0); }
			if (dict.ContainsKey("TaskType")) { TaskType = Utility.StringToEnum<eTaskType>(dict["TaskType"].ToString(), 0); }
			// Name, Details, Description and Direction are checked for null, so a JSON null keeps
			// their current value.
			if (dict.ContainsKey("Name") && dict["Name"] != null){ Name = Utility.StringToString(dict["Name"].ToString(), string.Empty); }
			if (dict.ContainsKey("Details") && dict["Details"] != null){ Details = Utility.StringToString(dict["Details"].ToString(), string.Empty); }
			// Both keys must exist, and the ID value must be non-null and non-empty. Both strings
			// must be at least two characters long, since Substring(1, length - 2) throws on
			// shorter text.
			if (dict.ContainsKey("ConditionID") && dict.ContainsKey("ConditionParam") && dict["ConditionID"] != null ) {
				if (Utility.StringToString(dict["ConditionID"].ToString(),string.Empty) != string.Empty)
				{
					int idLength = Utility.StringToString(dict["ConditionID"].ToString(), string.Empty).Length;
					int paramLength = Utility.StringToString(dict["ConditionParam"].ToString(), string.Empty).Length;
					// A comma picks the list branch: "[GetCoin,JumpTimes]" with "[500,20]" gives
					// GetCoin 500 and JumpTimes 20. IDs may be names, in any case, or numbers.
					if (Utility.StringToString(dict["ConditionID"].ToString(), string.Empty).Contains(",") == true)
					{
						string[] idItems = Utility.StringToString(dict["ConditionID"].ToString(), string.Empty).Substring(1, idLength - 2).Split(new char[1]{','});
						string[] paramItems = Utility.StringToString(dict["ConditionParam"].ToString(), string.Empty).Substring(1, paramLength - 2).Split(new char[1]{','});
						for (int i = 0; i < idItems.Length; i++)
						{
							eTaskConditionType k = Utility.StringToEnum<eTaskConditionType>(idItems[i], eTaskConditionType.GameOneShot);
							// int.Parse throws on empty or non-numeric items, and the parameter
							// list needs at least as many items as the ID list, or the indexing
							// throws.
							int v = int.Parse(paramItems[i]);
							this.Condition.Add(k, v);
						}
					}
					else
					{
						// One item: "[2]" gives GetCoin, while "[]" leaves empty text, so
						// GameOneShot with 0 is added. Here an empty parameter falls back to 0
						// instead of throwing.
						eTaskConditionType k = Utility.StringToEnum<eTaskConditionType>(Utility.StringToString(dict["ConditionID"].ToString(), string.Empty).Substring(1, idLength - 2), eTaskConditionType.GameOneShot);
						int v = Utility.StringToInt32(Utility.StringToString(dict["ConditionParam"].ToString(), string.Empty).Substring(1, paramLength - 2), 0);
						this.Condition.Add(k, v);
					}
				}
			}
			if (dict.ContainsKey("RewardID")) { RewardID = Utility.StringToInt32(dict["RewardID"].ToString(), 0); }
			if (dict.ContainsKey("FailTime")) { FailTime = Utility.StringToString(dict["FailTime"].ToString(), string.Empty); }
			if (dict.ContainsKey("RunToEnd")) { RunToEnd = Utility.StringToInt32(dict["RunToEnd"].ToString(), 0); }
			if (dict.ContainsKey("Description") && dict["Description"] != null){ Description = Utility.StringToString(dict["Description"].ToString(), string.Empty); }
			if (dict.ContainsKey("Direction") && dict["Direction"] != null){ Direction = Utility.StringToEnum<eDirection>(dict["Direction"].ToString(), 0); }
			if (dict.ContainsKey("LevelModeID")) { LevelModeID = Utility.StringToInt32(dict["LevelModeID"].ToString(), 0); }
			// Same rules as Condition above, applied to the Condition_Other pair.
			if (dict.ContainsKey("Condition_OtherID") && dict.ContainsKey("Condition_OtherParam") && dict["Condition_OtherID"] != null ) {
				if (Utility.StringToString(dict["Condition_OtherID"].ToString(),string.Empty) != string.Empty)
				{
					int idLength = Utility.StringToString(dict["Condition_OtherID"].ToString(), string.Empty).Length;
					int paramLength = Utility.StringToString(dict["Condition_OtherParam"].ToString(), string.Empty).Length;
					if (Utility.StringToString(dict["Condition_OtherID"].ToString(), string.Empty).Contains(",") == true)
					{
						string[] idItems = Utility.StringToString(dict["Condition_OtherID"].ToString(), string.Empty).Substring(1, idLength - 2).Split(new char[1]{','});
						string[] paramItems = Utility.StringToString(dict["Condition_OtherParam"].ToString(), string.Empty).Substring(1, paramLength - 2).Split(new char[1]{','});
						for (int i = 0; i < idItems.Length; i++)
						{
							eTaskConditionType_Other k = Utility.StringToEnum<eTaskConditionType_Other>(idItems[i], eTaskConditionType_Other.RoleSelected);
							int v = int.Parse(paramItems[i]);
							this.Condition_Other.Add(k, v);
						}
					}
					else
					{
						eTaskConditionType_Other k = Utility.StringToEnum<eTaskConditionType_Other>(Utility.StringToString(dict["Condition_OtherID"].ToString(), string.Empty).Substring(1, idLength - 2), eTaskConditionType_Other.RoleSelected);
						int v = Utility.StringToInt32(Utility.StringToString(dict["Condition_OtherParam"].ToString(), string.Empty).Substring(1, paramLength - 2), 0);
						this.Condition_Other.Add(k, v);
					}
				}
			}
			return this;
        }
    }
}
