using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Rows of the "Wheel" table, keyed by id, in file order (the slice order).
    /// </summary>
    public static class TDWheelTable
    {
        static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "Wheel");
        static Dictionary<int, TDWheel> m_DataCache = new Dictionary<int, TDWheel>();
        static List<TDWheel> m_DataList = new List<TDWheel>();

        public static TDTableMetaData metaData
        {
            get { return m_MetaData; }
        }

        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();
            m_DataList.Clear();

            DataStreamReader dataR = new DataStreamReader(fileData);
            int maxRow = dataR.GetRowCount();
            int[] filedIndex = dataR.GetFieldIndex(TDWheel.GetFieldHeadIndex());

            for (int eachRow = 0; eachRow < maxRow; eachRow++)
            {
                var memberInstance = new TDWheel();
                memberInstance.ReadRow(dataR, filedIndex);
                if (m_DataCache.ContainsKey(memberInstance.id))
                {
                    Log.e(string.Format("Invaild,  TDWheelTable Id already exists {0}", memberInstance.id));
                    continue;
                }
                m_DataCache.Add(memberInstance.id, memberInstance);
                m_DataList.Add(memberInstance);
            }
            Log.i(string.Format("Parse Success TDWheel"));
        }

        /// <summary>
        /// Returns null for an unknown key after logging a warning.
        /// </summary>
        public static TDWheel GetData(int key)
        {
            if (m_DataCache.ContainsKey(key))
            {
                return m_DataCache[key];
            }
            Log.w(string.Format("Can't find key {0} in TDWheel", key));
            return null;
        }

        /// <summary>
        /// The sum of all rates: the bound of the roll handed to CalcReward.
        /// </summary>
        public static int SumRate()
        {
            int sum = 0;
            for (int i = 0; i < m_DataList.Count; i++)
            {
                sum += m_DataList[i].rate;
            }
            return sum;
        }

        /// <summary>
        /// Maps a roll in [0, SumRate()) to the zero-based slice index whose weight band holds it;
        /// a roll past the end gives the last slice.
        /// </summary>
        public static int CalcReward(int roll)
        {
            int sum = 0;
            for (int i = 0; i < m_DataList.Count; i++)
            {
                sum += m_DataList[i].rate;
                if (roll < sum)
                {
                    return i;
                }
            }
            return m_DataList.Count - 1;
        }
    }
}
