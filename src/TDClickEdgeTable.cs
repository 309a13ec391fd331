using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Rows of the "ClickEdge" table, keyed by id. MainGamePanel reads row 1.
    /// </summary>
    public static class TDClickEdgeTable
    {
        static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "ClickEdge");
        static Dictionary<int, TDClickEdge> m_DataCache = new Dictionary<int, TDClickEdge>();

        public static TDTableMetaData metaData
        {
            get { return m_MetaData; }
        }

        /// <summary>
        /// Clears the cache first, so a second parse replaces the table. Reset runs after ReadRow
        /// because it splits the strings that ReadRow fills.
        /// </summary>
        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();

            DataStreamReader dataR = new DataStreamReader(fileData);
            int maxRow = dataR.GetRowCount();
            int[] filedIndex = dataR.GetFieldIndex(TDClickEdge.GetFieldHeadIndex());

            for (int eachRow = 0; eachRow < maxRow; eachRow++)
            {
                var memberInstance = new TDClickEdge();
                memberInstance.ReadRow(dataR, filedIndex);
                memberInstance.Reset();
                if (m_DataCache.ContainsKey(memberInstance.id))
                {
                    Log.e(string.Format("Invaild,  TDClickEdgeTable Id already exists {0}", memberInstance.id));
                    continue;
                }
                m_DataCache.Add(memberInstance.id, memberInstance);
            }
            Log.i(string.Format("Parse Success TDClickEdge"));
        }

        /// <summary>
        /// Returns null for an unknown key after logging a warning.
        /// </summary>
        public static TDClickEdge GetData(int key)
        {
            if (m_DataCache.ContainsKey(key))
            {
                return m_DataCache[key];
            }
            Log.w(string.Format("Can't find key {0} in TDClickEdge", key));
            return null;
        }
    }
}
