/*
 * Base for JSON-backed data records: subclasses override SerializeTable to produce a Hashtable and
 * Deserialize to fill themselves from JSON, while the static helpers turn many records into list
 * text and list text into new instances.
 */
using System.Collections;
using System.Collections.Generic;

namespace GameCommon
{
    public class IDataCell
    {
		public IDataCell()
		{
		}

        public string Serialize()
        {
            return MiniJSON_ForGC.JsonEncode(SerializeTable());
        }

		public virtual Hashtable SerializeTable()
		{
			return new Hashtable();
		}

        protected virtual IDataCell Deserialize(string json)
        {
            return null;
        }

        public static string SerializeList<T>(List<T> objs) where T : IDataCell
        {
            ArrayList list = new ArrayList();
            foreach (var item in objs)
            {
                list.Add(item.SerializeTable());
            }
            return MiniJSON_ForGC.JsonEncode(list);
        }

        public static T Deserialize<T>(string json) where T : IDataCell, new()
        {
            // A subclass without a Deserialize override reaches the base method, which returns
            // null, so the result is null.
            return new T().Deserialize(json) as T;
        }

        public static List<T> DeserializeList<T>(string json) where T : IDataCell, new()
        {
            List<T> ret = new List<T>();
            // Text that does not decode to an array yields an empty list; each element is
            // re-encoded to JSON so the subclass can decode it as its own object.
            ArrayList list = MiniJSON_ForGC.JsonDecode(json) as ArrayList;
            if (list != null)
            {
                foreach (var item in list)
                {
                    ret.Add(Deserialize<T>(MiniJSON_ForGC.JsonEncode(item)));
                }
            }
            return ret;
        }

        public virtual bool IsDefault
        {
            get
            {
                return false;
            }
        }
    }
}
