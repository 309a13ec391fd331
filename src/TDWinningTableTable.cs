/*
 * Parses the WinningTable config bytes into a static list of rows and returns one of them at
 * random. metaData pairs Parse with the name "WinningTable", and TableModule loads the text asset
 * of that name and passes its bytes to the metadata's onParse. GetRandomStrWin reads only what the
 * last Parse stored.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Rows of the "WinningTable" table, in file order.
    /// </summary>
    public static class TDWinningTableTable
    {
        static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "WinningTable");
        static List<TDWinningTable> m_DataList = new List<TDWinningTable>();

        public static TDTableMetaData metaData
        {
            get { return m_MetaData; }
        }

        public static void Parse(byte[] fileData)
        {
            // Clearing first means a repeated Parse replaces the rows instead of adding a second
            // copy of each.
            m_DataList.Clear();

            DataStreamReader dataR = new DataStreamReader(fileData);
            int maxRow = dataR.GetRowCount();
            // filedIndex is built once per file from the row type's field heads, and every ReadRow
            // call in the loop below shares it.
            int[] filedIndex = dataR.GetFieldIndex(TDWinningTable.GetFieldHeadIndex());

            for (int eachRow = 0; eachRow < maxRow; eachRow++)
            {
                var memberInstance = new TDWinningTable();
                memberInstance.ReadRow(dataR, filedIndex);
                m_DataList.Add(memberInstance);
            }
            Log.i(string.Format("Parse Success TDWinningTable"));
        }

        /// <summary>
        /// A random row, or null when the table is empty.
        /// </summary>
        public static TDWinningTable GetRandomStrWin()
        {
            if (m_DataList.Count <= 0)
            {
                return null;
            }
            // The Count check above keeps this from indexing an empty list.
            return m_DataList[RandomHelper.Range(0, m_DataList.Count)];
        }
    }
}
