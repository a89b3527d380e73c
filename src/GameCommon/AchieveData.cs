/*
 * Describes one achievement read from a JSON object: its ID, name, details, reward ID and a set of
 * conditions, each pairing an eAchieveConditionType with an integer parameter. Deserialize fills
 * fields only from keys that are present, leaving the rest at their initial values, and returns
 * the same instance. Conditions arrive as two bracketed, comma-separated strings whose items are
 * paired by position.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace GameCommon
{
	[Serializable]
	public class AchieveData : IDataCell
	{
	    public int ID;
		public string Name = string.Empty;
		public string Details = string.Empty;
		/// <summary>
		/// Filled only by Deserialize; each condition type can appear once, since Dictionary.Add
		/// throws on a repeated key.
		/// </summary>
		public Dictionary<eAchieveConditionType, int> Condition = new Dictionary<AchieveData.eAchieveConditionType,int>();
	
	    public int RewardID;                             //奖励ID
	    
	    /// <summary>
	    /// Members after UnLockRole take consecutive values from 1 in declaration order, so
	    /// inserting one mid-list changes the number of every later member.
	    /// </summary>
	    public enum eAchieveConditionType
	    {
	        UnLockRole = 0,
	        UnLockPet,
	        FinishMainCount,
	        FinishDailyCount,
	        FinishTimeCount,
	        FinishAdvanceCount,
	        RunOverMeter,
	        Death,
	        Revive,
	        BuyRandomProp,
	        BuyProtectionProp,
	        BuyStartSpeedProp,
	        BuyMagentProp,
	        BuyRolerelayProp,
	        BuyGhostProp,
	        GetUnbeatableProp,
	        GetChangeCoinProp,
	        GetMagneticProp,
	        GetFlyProp,
	        GetDiamond,
	        GetGoldCoin,
	        GetSilverCoin,
	        GetCopperCoin,
	        RoleLevelcapCount,
	        PetLevelcapCount,
	        JumpTimes,
			DoubleJumpTimes,
			IntoSuperMode,
			IntoTravelMode,
			WipeBricks,
			GetPetchip,
			WipeMonsterCount,
			LoginDays,
			FirstTimeRecharge,
			OpenNewArea,
			ExpendBlood,
			CompleteArea,
			GetSuitCount,
			UnLockRide,
			ExtractPet,
			GlideTimes,
			GetCoin,
			GetScore,
			GetFinalShapePet,
			GetFinalIntimatePet,
			GetIntimatePetByParam,
	    }
	
		protected override IDataCell Deserialize(string json)
		{
			Hashtable hash = MiniJSON_ForGC.JsonDecode(json) as Hashtable;
			if(hash.ContainsKey("ID"))
	        {
	            ID = Utility.StringToInt32(hash["ID"].ToString(),0);
	        }
			if(hash.ContainsKey("Name"))
			{
				Name = Utility.StringToString(hash["Name"].ToString(),string.Empty);
			}
			if(hash.ContainsKey("Details"))
			{
				Details = Utility.StringToString(hash["Details"].ToString(),string.Empty);
			}
			// Both keys must be present; the first and last characters of each string are
			// stripped, so "[3,5]" and "[10,20]" split into the items "3","5" and "10","20",
			// paired by index.
			if (hash.ContainsKey("ConditionID") && hash.ContainsKey("ConditionParam"))
			{
				int conditionIDLength = Utility.StringToString(hash["ConditionID"].ToString(), string.Empty).Length;
				int conditionParamLength = Utility.StringToString(hash["ConditionParam"].ToString(), string.Empty).Length;
				if (Utility.StringToString(hash["ConditionID"].ToString(), string.Empty).Contains(","))
				{
					string[] condition = Utility.StringToString(hash["ConditionID"].ToString(), string.Empty).Substring(1, conditionIDLength - 2).Split(',');
					string[] parameter = Utility.StringToString(hash["ConditionParam"].ToString(), string.Empty).Substring(1, conditionParamLength - 2).Split(',');
					// parameter needs at least as many items as condition, or parameter[i] throws;
					// int.Parse also throws on a non-numeric item, unlike the single-item branch
					// below.
					for (int i = 0; i < condition.Length; i++)
					{
						eAchieveConditionType type = Utility.StringToEnum(condition[i], eAchieveConditionType.UnLockRole);
						int param = int.Parse(parameter[i]);
						Condition.Add(type, param);
					}
				}
				else
				{
					// Without a comma the whole bracketed content is one condition, e.g. "[7]"
					// becomes "7"; a string shorter than two characters makes Substring throw.
					eAchieveConditionType type = Utility.StringToEnum(Utility.StringToString(hash["ConditionID"].ToString(), string.Empty).Substring(1, conditionIDLength - 2), eAchieveConditionType.UnLockRole);
					int param = Utility.StringToInt32(Utility.StringToString(hash["ConditionParam"].ToString(), string.Empty).Substring(1, conditionParamLength - 2), 0);
					Condition.Add(type, param);
				}
			}
			if(hash.ContainsKey("RewardID"))
			{
				RewardID = Utility.StringToInt32(hash["RewardID"].ToString(),0);
			}
			return this;
		}
	}
}
