/*
 * Loads the ClickReward table into a dictionary for lookup by id and into a list that keeps file
 * order; the list backs the per-type queries. Until Parse runs, both are empty, so GetmaxType
 * gives 0 and the type queries give empty results.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Rows of the "ClickReward" table, keyed by id, in file order.
    /// </summary>
    public static class TDClickRewardTable
    {
        static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "ClickReward");
        static Dictionary<int, TDClickReward> m_DataCache = new Dictionary<int, TDClickReward>();
        static List<TDClickReward> m_DataList = new List<TDClickReward>();

        public static TDTableMetaData metaData
        {
            get { return m_MetaData; }
        }

        public static void Parse(byte[] fileData)
        {
            // Both collections are cleared together, so a second parse replaces the rows rather
            // than adding to them.
            m_DataCache.Clear();
            m_DataList.Clear();

            DataStreamReader dataR = new DataStreamReader(fileData);
            int maxRow = dataR.GetRowCount();
            int[] filedIndex = dataR.GetFieldIndex(TDClickReward.GetFieldHeadIndex());

            for (int eachRow = 0; eachRow < maxRow; eachRow++)
            {
                var memberInstance = new TDClickReward();
                memberInstance.ReadRow(dataR, filedIndex);
                // For a repeated id the first row is kept, and the later one is left out of both
                // the dictionary and the list, so the two stay in step.
                if (m_DataCache.ContainsKey(memberInstance.id))
                {
                    Log.e(string.Format("Invaild,  TDClickRewardTable Id already exists {0}", memberInstance.id));
                    continue;
                }
                m_DataCache.Add(memberInstance.id, memberInstance);
                m_DataList.Add(memberInstance);
            }
            Log.i(string.Format("Parse Success TDClickReward"));
        }

        public static TDClickReward GetData(int key)
        {
            if (m_DataCache.ContainsKey(key))
            {
                return m_DataCache[key];
            }
            // An unknown id gives null, so callers must check for it.
            Log.w(string.Format("Can't find key {0} in TDClickReward", key));
            return null;
        }

        /// <summary>
        /// The highest type; RedeemRewardPanel shows one card group for each type from 1 to it.
        /// </summary>
        public static int GetmaxType()
        {
            // Because the count starts at 0, an empty table, or one whose types are all 0 or less,
            // gives 0 and so no card groups.
            int maxType = 0;
            for (int i = 0; i < m_DataList.Count; i++)
            {
                if (m_DataList[i].type > maxType)
                {
                    maxType = m_DataList[i].type;
                }
            }
            return maxType;
        }

        /// <summary>
        /// A new list of the rows of one type, in file order.
        /// </summary>
        public static List<TDClickReward> GetTDClickReward(int type)
        {
            // FindAll builds a new list on each call, so callers may change it without touching
            // the cache.
            return m_DataList.FindAll(data => data.type == type);
        }

        public static int GetSumByType(int type)
        {
            // Builds the whole filtered list only to count it; with rows of types 1, 1 and 2, type
            // 1 gives 2.
            return GetTDClickReward(type).Count;
        }
    }
}
