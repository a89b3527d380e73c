/*
 * Reads an endless-run entry from JSON, choosing id at random from the groupID array with equal
 * weights, plus a file suffix and a loop flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace GameCommon
{
	[Serializable]
	public class EndlessLogic:IDataCell {

		public int id;
		public bool loopFlag = false;
		public string fileSuffix=string.Empty;
		protected override IDataCell Deserialize(string json)
		{
			
			var hash = MiniJSON_ForGC.JsonDecode(json) as Hashtable;
			
			if(hash.ContainsKey("groupID"))
			{
				var groupIDArray = hash["groupID"] as ArrayList;
				
				Dictionary<int,float> groupWeights=new Dictionary<int, float>();
				
				int count=groupIDArray.Count;
				
				for(int i=0;i<count;i++)
				{
					
					// Each ID gets weight 1/count, e.g. [4,7] gives 0.5 and 0.5; a repeated ID
					// makes Add throw.
					groupWeights.Add(Utility.StringToInt32(groupIDArray[i].ToString(),0),1.0f/count);
				}
				
				// Drawn on every Deserialize call, so two loads of the same data can give
				// different ids.
				id=Helper.GetRandomByWeight(groupWeights);
			}
			
			if(hash.ContainsKey("fileSuffix")&&hash["fileSuffix"]!=null)
			{

				fileSuffix =Utility.StringToString(hash["fileSuffix"].ToString(),string.Empty);
			}
			if(hash.ContainsKey("loopFlag"))
			{
				loopFlag  = Utility.StringToBoolean(hash["loopFlag"].ToString(), false);
			}
			return this;
		}
	}
}
