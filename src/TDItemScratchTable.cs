/*
 * Loads the ItemScratch table from raw bytes into two collections that every Parse call clears and
 * refills. One is an id-keyed dictionary for lookup. The other is a list that keeps the rows in
 * file order. Parse maps the file's header names to TDItemScratch's column numbers and then reads
 * one row object per line. A repeated id is logged and dropped, so the first row with that id
 * wins.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Rows of the "ItemScratch" table, keyed by id (the ItemId of the saved list items), in file
    /// order.
    /// </summary>
    public static class TDItemScratchTable
    {
        static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "ItemScratch");
        static Dictionary<int, TDItemScratch> m_DataCache = new Dictionary<int, TDItemScratch>();
        static List<TDItemScratch> m_DataList = new List<TDItemScratch>();

        public static TDTableMetaData metaData
        {
            get { return m_MetaData; }
        }

        public static void Parse(byte[] fileData)
        {
            // Both collections are cleared in place, so a second Parse replaces the rows instead
            // of appending, and a caller holding the dataList reference sees the new rows.
            m_DataCache.Clear();
            m_DataList.Clear();

            DataStreamReader dataR = new DataStreamReader(fileData);
            int maxRow = dataR.GetRowCount();
            int[] filedIndex = dataR.GetFieldIndex(TDItemScratch.GetFieldHeadIndex());

            for (int eachRow = 0; eachRow < maxRow; eachRow++)
            {
                var memberInstance = new TDItemScratch();
                memberInstance.ReadRow(dataR, filedIndex);
                // The skip happens before either Add, so the dictionary and the list always hold
                // the same rows.
                if (m_DataCache.ContainsKey(memberInstance.id))
                {
                    Log.e(string.Format("Invaild,  TDItemScratchTable Id already exists {0}", memberInstance.id));
                    continue;
                }
                m_DataCache.Add(memberInstance.id, memberInstance);
                m_DataList.Add(memberInstance);
            }
            Log.i(string.Format("Parse Success TDItemScratch"));
        }

        /// <summary>
        /// The rows in file order: a new player's list holds them in this order.
        /// </summary>
        public static List<TDItemScratch> dataList
        {
            get { return m_DataList; }
        }

        public static TDItemScratch GetData(int key)
        {
            // A missing key logs a warning and returns null, so callers must check the result.
            if (m_DataCache.ContainsKey(key))
            {
                return m_DataCache[key];
            }
            Log.w(string.Format("Can't find key {0} in TDItemScratch", key));
            return null;
        }
    }
}
