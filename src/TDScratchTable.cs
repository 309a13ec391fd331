/*
 * Loads the Scratch table into an id-keyed dictionary only, with no list, so rows can be fetched
 * by id but not walked in order. Each row is read and then Reset, which splits its img_Other
 * string into the list that GetRandomOtherShow picks from. A repeated id is logged and dropped, so
 * the first row with that id wins.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Rows of the "Scratch" table, keyed by id (TDItemScratch.id_Scratch).
    /// </summary>
    public static class TDScratchTable
    {
        static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "Scratch");
        static Dictionary<int, TDScratch> m_DataCache = new Dictionary<int, TDScratch>();

        public static TDTableMetaData metaData
        {
            get { return m_MetaData; }
        }

        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();

            DataStreamReader dataR = new DataStreamReader(fileData);
            int maxRow = dataR.GetRowCount();
            int[] filedIndex = dataR.GetFieldIndex(TDScratch.GetFieldHeadIndex());

            for (int eachRow = 0; eachRow < maxRow; eachRow++)
            {
                var memberInstance = new TDScratch();
                memberInstance.ReadRow(dataR, filedIndex);
                // Reset must follow ReadRow so that img_Other is already set. It runs before the
                // duplicate check, so even a row that is then dropped gets split.
                memberInstance.Reset();
                if (m_DataCache.ContainsKey(memberInstance.id))
                {
                    Log.e(string.Format("Invaild,  TDScratchTable Id already exists {0}", memberInstance.id));
                    continue;
                }
                m_DataCache.Add(memberInstance.id, memberInstance);
            }
            Log.i(string.Format("Parse Success TDScratch"));
        }

        public static TDScratch GetData(int key)
        {
            if (m_DataCache.ContainsKey(key))
            {
                return m_DataCache[key];
            }
            Log.w(string.Format("Can't find key {0} in TDScratch", key));
            return null;
        }
    }
}
