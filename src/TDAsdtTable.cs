/*
 * Static store of TDAsdt rows keyed by day, rebuilt from raw bytes by Parse; the metadata object
 * is built around Parse under the name "Asdt". Parse clears both the dictionary and the ordered
 * list, then for each row it reads the fields, offers the row to the cache and calls Reset. That
 * order means every stored row already has its lookup dictionaries when GetData hands it out.
 * Reload simply runs Parse again.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game {
    public static class TDAsdtTable {
        static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "Asdt");
        static Dictionary<int, TDAsdt> m_DataCache = new Dictionary<int, TDAsdt>();
        static List<TDAsdt> m_DataList = new List<TDAsdt>();

        static DTableOnParse m_ParseHandler;

        static void CompleteRowAdd(TDAsdt tdData) {
        }
        
        public static bool IsDayControl(int day)
        {
            // True when a row exists for this day; a missing day also writes a warning through
            // GetData.
            return GetData(day) == null == false;
        }

        public static TDTableMetaData metaData
        {
            get { return m_MetaData; }
        }

        public static void Parse(byte[] fileData) {
            m_DataCache.Clear();
            m_DataList.Clear();

            DataStreamReader dataR = new DataStreamReader(fileData);
            int maxRow = dataR.GetRowCount();
            int[] filedIndex = dataR.GetFieldIndex(TDAsdt.GetFieldHeadIndex());

            for (int eachRow = 0; eachRow < maxRow; eachRow++) {
                var memberInstance = new TDAsdt();
                memberInstance.ReadRow(dataR, filedIndex);
                OnAddRow(memberInstance);
                
                // Reset runs after OnAddRow, so a row rejected as a duplicate is still parsed but
                // never stored.
                memberInstance.Reset();
                CompleteRowAdd(memberInstance);
            }
            Log.i(string.Format("Parse Success TDAsdt"));
        }
        
        private static void OnAddRow(TDAsdt memberInstance) {
            var key = memberInstance.day;
            // The first row for a day wins; later rows with the same day are logged and left out
            // of both the cache and dataList.
            if (m_DataCache.ContainsKey(key)) {
                Log.e(string.Format("Invaild,  TDAsdtTable Id already exists {0}", key));
                return;
            }
            m_DataCache.Add(key,memberInstance);
            m_DataList.Add(memberInstance);
        }
        
        public static void Reload (byte[] fileData) {
            Parse(fileData);
        }
        
        public static int count {
            get { return m_DataCache.Count; }
        }
        
        public static List<TDAsdt> dataList {
            get { return m_DataList; }
        }
			
		public static TDAsdt GetData(int key) {
			if (m_DataCache.ContainsKey(key)) {
				return m_DataCache[key];
			}
			Log.w(string.Format("Can't find key {0} in TDAsdt", key));
			return null;
		}
    }
}
