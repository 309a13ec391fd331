/*
 * Loads the Sign table into a day-keyed dictionary that each Parse call clears and refills. Rows
 * are read by TDSign.ReadRow. A repeated day is logged and skipped, so the first row for it stays.
 * GetData logs a warning and returns null for a day with no row.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Rows of the "Sign" table, keyed by day (1 to 7).
    /// </summary>
    public static class TDSignTable
    {
        static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "Sign");
        static Dictionary<int, TDSign> m_DataCache = new Dictionary<int, TDSign>();

        public static TDTableMetaData metaData
        {
            get { return m_MetaData; }
        }

        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();

            DataStreamReader dataR = new DataStreamReader(fileData);
            int maxRow = dataR.GetRowCount();
            int[] filedIndex = dataR.GetFieldIndex(TDSign.GetFieldHeadIndex());

            for (int eachRow = 0; eachRow < maxRow; eachRow++)
            {
                var memberInstance = new TDSign();
                memberInstance.ReadRow(dataR, filedIndex);
                // Later rows for a day already seen are not stored at all, so only the first row's
                // num is ever paid for that day.
                if (m_DataCache.ContainsKey(memberInstance.id))
                {
                    Log.e(string.Format("Invaild,  TDSignTable Id already exists {0}", memberInstance.id));
                    continue;
                }
                m_DataCache.Add(memberInstance.id, memberInstance);
            }
            Log.i(string.Format("Parse Success TDSign"));
        }

        public static TDSign GetData(int key)
        {
            // A day with no row, such as 0 or 8, gives null rather than an exception, so callers
            // must check the result.
            if (m_DataCache.ContainsKey(key))
            {
                return m_DataCache[key];
            }
            Log.w(string.Format("Can't find key {0} in TDSign", key));
            return null;
        }
    }
}
