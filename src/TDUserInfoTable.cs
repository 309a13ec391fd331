/*
 * Loads the UserInfo table into an id-keyed dictionary that each Parse call clears and refills,
 * with no ordered list. TDNameTable.GetRandomName reads from it by parsing a name column into an
 * id, so this table must be parsed before names are drawn. A repeated id is logged and skipped,
 * keeping the first row.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Rows of the "UserInfo" table, keyed by user id (the TDName name columns).
    /// </summary>
    public static class TDUserInfoTable
    {
        static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "UserInfo");
        static Dictionary<int, TDUserInfo> m_DataCache = new Dictionary<int, TDUserInfo>();

        public static TDTableMetaData metaData
        {
            get { return m_MetaData; }
        }

        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();

            DataStreamReader dataR = new DataStreamReader(fileData);
            int maxRow = dataR.GetRowCount();
            int[] filedIndex = dataR.GetFieldIndex(TDUserInfo.GetFieldHeadIndex());

            for (int eachRow = 0; eachRow < maxRow; eachRow++)
            {
                var memberInstance = new TDUserInfo();
                memberInstance.ReadRow(dataR, filedIndex);
                if (m_DataCache.ContainsKey(memberInstance.id))
                {
                    Log.e(string.Format("Invaild,  TDUserInfoTable Id already exists {0}", memberInstance.id));
                    continue;
                }
                m_DataCache.Add(memberInstance.id, memberInstance);
            }
            Log.i(string.Format("Parse Success TDUserInfo"));
        }

        public static TDUserInfo GetData(int key)
        {
            // An unknown id logs a warning and returns null. GetRandomName reads shortname
            // straight off the result, so every id in the Name table's name columns must have a
            // row here.
            if (m_DataCache.ContainsKey(key))
            {
                return m_DataCache[key];
            }
            Log.w(string.Format("Can't find key {0} in TDUserInfo", key));
            return null;
        }
    }
}
