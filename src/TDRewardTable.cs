/*
 * Loads the Reward table into an id-keyed dictionary and a list kept in file order, and every
 * Parse call clears and refills both. Each row is read by TDReward.ReadRow. A repeated id is
 * logged and skipped, so the first row with that id stays. GetData logs a warning and returns null
 * for an unknown id.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Rows of the "Reward" table, keyed by id, in file order.
    /// </summary>
    public static class TDRewardTable
    {
        static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "Reward");
        static Dictionary<int, TDReward> m_DataCache = new Dictionary<int, TDReward>();
        static List<TDReward> m_DataList = new List<TDReward>();

        public static TDTableMetaData metaData
        {
            get { return m_MetaData; }
        }

        public static void Parse(byte[] fileData)
        {
            // Clearing in place keeps the list returned by dataList the same object, so it
            // reflects the latest parse.
            m_DataCache.Clear();
            m_DataList.Clear();

            DataStreamReader dataR = new DataStreamReader(fileData);
            int maxRow = dataR.GetRowCount();
            int[] filedIndex = dataR.GetFieldIndex(TDReward.GetFieldHeadIndex());

            for (int eachRow = 0; eachRow < maxRow; eachRow++)
            {
                var memberInstance = new TDReward();
                memberInstance.ReadRow(dataR, filedIndex);
                // The skip comes before either Add, so the dictionary and the list keep holding
                // the same rows.
                if (m_DataCache.ContainsKey(memberInstance.id))
                {
                    Log.e(string.Format("Invaild,  TDRewardTable Id already exists {0}", memberInstance.id));
                    continue;
                }
                m_DataCache.Add(memberInstance.id, memberInstance);
                m_DataList.Add(memberInstance);
            }
            Log.i(string.Format("Parse Success TDReward"));
        }

        public static List<TDReward> dataList
        {
            get { return m_DataList; }
        }

        public static TDReward GetData(int key)
        {
            if (m_DataCache.ContainsKey(key))
            {
                return m_DataCache[key];
            }
            Log.w(string.Format("Can't find key {0} in TDReward", key));
            return null;
        }
    }
}
