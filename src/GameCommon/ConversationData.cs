/*
 * Holds one conversation line tied to a level, with the speaker model, UI position, text and face
 * sprite, and converts it to a Hashtable and back from JSON using the same key names both ways, so
 * a serialized entry reads back into the same field values.
 */
using System.Collections;

namespace GameCommon
{
	public class ConversationData : IDataCell
	{
		public int ID;
		public int LevelID;
		public UnstallType UnloadType = UnstallType.Last;
		public string PlayerModel = string.Empty;
		public float UIPosition = 0;
		public string ConversationContent = string.Empty;
		public string FaceSprite = string.Empty;
		/// <summary>
		/// Values start at 1, and SerializeTable puts the enum value itself into the table.
		/// </summary>
		public enum UnstallType
		{
			Last = 0x1,
			All = 0x2,
			None = 0x3,
		}
		
		public override Hashtable SerializeTable()
		{
			Hashtable hash = new Hashtable();
			
			hash["ID"] = ID;
			hash["LevelID"] = LevelID;
			hash["UnloadType"] = UnloadType;
			hash["PlayerModel"] = PlayerModel;
			hash["UIPosition"] = UIPosition;
			hash["ConversationContent"] = ConversationContent;
			hash["FaceSprite"] = FaceSprite;
			return hash;
		}

		protected override IDataCell Deserialize(string json)
		{
			// The JSON must decode to an object; otherwise hash is null and the first ContainsKey
			// call throws. Missing keys leave fields at their initial values.
			Hashtable hash = MiniJSON_ForGC.JsonDecode(json) as Hashtable;
			if(hash.ContainsKey("ID"))
			{
				ID = Utility.StringToInt32(hash["ID"].ToString(),0);
			}
			if(hash.ContainsKey("LevelID"))
			{
				LevelID = Utility.StringToInt32(hash["LevelID"].ToString(),0);
			}
			if(hash.ContainsKey("UnloadType"))
			{
				// An empty value falls back to Last, the value the field starts with.
				UnloadType = Utility.StringToEnum(hash["UnloadType"].ToString(),UnstallType.Last);
			}
			if(hash.ContainsKey("PlayerModel"))
			{
				PlayerModel = Utility.StringToString(hash["PlayerModel"].ToString(), string.Empty);
			}
			if(hash.ContainsKey("UIPosition"))
			{
                UIPosition = Utility.StringToGeneral<float>(hash["UIPosition"].ToString(), 0f);
			}
			if(hash.ContainsKey("ConversationContent"))
			{
				ConversationContent = Utility.StringToString(hash["ConversationContent"].ToString(), string.Empty);
			}
			if(hash.ContainsKey("FaceSprite"))
			{
				FaceSprite = Utility.StringToString(hash["FaceSprite"].ToString(),string.Empty);
			}
			return this;
		}
	}
}
