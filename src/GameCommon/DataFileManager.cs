/*
 * Lazily created singleton that loads and caches lists of data cells by file name, reaching
 * storage only through the LoadFileFunc and SaveFileFunc delegates assigned from outside; while
 * LoadFileFunc is null, loads return null and IsDataExist returns false.
 */
using System;
using System.Collections.Generic;

namespace GameCommon
{
	public class DataFileManager
    {
        private static DataFileManager _instance;
        public Func<string, string> LoadFileFunc;
		public Action<string, string> SaveFileFunc;
        private Dictionary<string, List<IDataCell>> dataCache = new Dictionary<string, List<IDataCell>>();
		private Dictionary<string, List<InteractItem>> iiDataCache = new Dictionary<string, List<InteractItem>>();

        private DataFileManager(){}

        public static DataFileManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new DataFileManager();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Empties only dataCache; lists held in iiDataCache stay.
        /// </summary>
        public void ClearCache()
        {
            dataCache.Clear();
        }

        public List<T> GetData<T>(string name) where T : IDataCell, new()
        {
            string key = name;
            // A hit copies the cached items into a new List<T>; items cached under the same name
            // by another type that are not T come back as null.
            if (dataCache.ContainsKey(key))
            {
                List<T> ret = new List<T>();
                dataCache[key].ForEach(o => ret.Add(o as T));
                return ret;
            }
            else if (LoadFileFunc != null)
            {
                List<IDataCell> saveList = new List<IDataCell>();
                // The cached list and the returned list hold the same instances, so changing an
                // item changes what later calls get.
                List<T> list = IDataCell.DeserializeList<T>(LoadFileFunc(name));
                list.ForEach(o => saveList.Add(o));
                dataCache[key] = saveList;
                return list;
            }
            return null;
        }
		
		public List<InteractItem> GetIIData(string name, string data)
		{
			string key = name;
			// The data text is parsed only on the first call for a name; later calls return the
			// same cached list and ignore data.
			if (iiDataCache.ContainsKey(key))
			{
				return iiDataCache[key];
			}
			else if (LoadFileFunc != null)
			{
				iiDataCache[key] = IDataCell.DeserializeList<InteractItem>(data);
				return iiDataCache[key];
			}
			return null;
		}

		/// <summary>
		/// Writes through SaveFileFunc only; the cache is not updated, so GetData for the same name
		/// keeps returning the earlier list until ClearCache.
		/// </summary>
		public void SetData<T>(string name, List<T> list) where T : IDataCell
		{
			if (SaveFileFunc != null)
			{
				SaveFileFunc(name, IDataCell.SerializeList(list));
			}
		}

        public bool IsDataExist(string name)
        {
            if (LoadFileFunc != null)
            {
                return LoadFileFunc(name) != null;
            }
            return false;
        }
    }
}
