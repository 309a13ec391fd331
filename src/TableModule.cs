/*
 * Parses each listed table in a single synchronous OnComAwake, in list order, so isTableLoadFinish
 * turns true only after the last table has parsed. A table left out of the list is never parsed
 * and its rows stay empty, so TDWinningTableTable.GetRandomStrWin would return null.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Loads every table from Resources/Config/{table name}.txt when the module wakes; LoadTableNode
    /// waits for isTableLoadFinish.
    /// </summary>
    public class TableModule : AbstractModule
    {
        private bool m_IsTableLoadFinish;

        public bool isTableLoadFinish
        {
            get { return m_IsTableLoadFinish; }
        }

        #region 生命周期
        protected override void OnComAwake()
        {
            TDTableMetaData[] tables =
            {
                TDLanguageTable.metaData,
                TDAsdtTable.metaData,
                TDClickEdgeTable.metaData,
                TDClickRewardTable.metaData,
                TDRewardTable.metaData,
                TDScratchTable.metaData,
                TDItemScratchTable.metaData,
                TDSignTable.metaData,
                TDWheelTable.metaData,
                TDFlopTable.metaData,
                TDNameTable.metaData,
                TDUserInfoTable.metaData,
                TDWinningTableTable.metaData,
            };
            for (int i = 0; i < tables.Length; i++)
            {
                LoadTable(tables[i]);
            }
            // This is set only after the loop, so if any table load throws, the flag stays false.
            m_IsTableLoadFinish = true;
        }
        #endregion

        private void LoadTable(TDTableMetaData metaData)
        {
            // Resources.Load returns null for an asset it cannot find, so a missing or misnamed
            // table throws here on .bytes.
            metaData.onParse(Resources.Load<TextAsset>("Config/" + metaData.tableName).bytes);
        }
    }
}
