using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Rows of the "Flop" table, keyed by id, in file order, with the shown-only rewards
    /// (dictHack) apart from the normal ones (dictNormal).
    /// </summary>
    public static class TDFlopTable
    {
        static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "Flop");
        static Dictionary<int, TDFlop> m_DataCache = new Dictionary<int, TDFlop>();
        static List<TDFlop> m_DataList = new List<TDFlop>();
        static List<TDFlop> m_DictHack = new List<TDFlop>();
        static List<TDFlop> m_DictNormal = new List<TDFlop>();

        public static TDTableMetaData metaData
        {
            get { return m_MetaData; }
        }

        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();
            m_DataList.Clear();
            m_DictHack.Clear();
            m_DictNormal.Clear();

            DataStreamReader dataR = new DataStreamReader(fileData);
            int maxRow = dataR.GetRowCount();
            int[] filedIndex = dataR.GetFieldIndex(TDFlop.GetFieldHeadIndex());

            for (int eachRow = 0; eachRow < maxRow; eachRow++)
            {
                var memberInstance = new TDFlop();
                memberInstance.ReadRow(dataR, filedIndex);
                if (m_DataCache.ContainsKey(memberInstance.id))
                {
                    Log.e(string.Format("Invaild,  TDFlopTable Id already exists {0}", memberInstance.id));
                    continue;
                }
                m_DataCache.Add(memberInstance.id, memberInstance);
                m_DataList.Add(memberInstance);
                if (memberInstance.isHack)
                {
                    m_DictHack.Add(memberInstance);
                }
                else
                {
                    m_DictNormal.Add(memberInstance);
                }
            }
            Log.i(string.Format("Parse Success TDFlop"));
        }

        /// <summary>
        /// The rows marked IsHack, indexed from 0.
        /// </summary>
        public static List<TDFlop> dictHack
        {
            get { return m_DictHack; }
        }

        /// <summary>
        /// The rows not marked IsHack, indexed from 0.
        /// </summary>
        public static List<TDFlop> dictNormal
        {
            get { return m_DictNormal; }
        }

        /// <summary>
        /// Returns null for an unknown key after logging a warning.
        /// </summary>
        public static TDFlop GetData(int key)
        {
            if (m_DataCache.ContainsKey(key))
            {
                return m_DataCache[key];
            }
            Log.w(string.Format("Can't find key {0} in TDFlop", key));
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
        /// Maps a roll in [0, SumRate()) to the id of the row whose weight band holds it, so a row
        /// of rate 0 is never picked; a roll past the end gives the last row.
        /// </summary>
        public static int CalcReward(int roll)
        {
            int sum = 0;
            for (int i = 0; i < m_DataList.Count; i++)
            {
                sum += m_DataList[i].rate;
                if (roll < sum)
                {
                    return m_DataList[i].id;
                }
            }
            return m_DataList[m_DataList.Count - 1].id;
        }
    }
}
