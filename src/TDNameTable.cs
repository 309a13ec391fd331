/*
 * Loads the Name table into a rank-keyed dictionary and a file-order list, and each Parse call
 * refills both. A repeated rank is logged and skipped, so the first row with it stays.
 * GetRandomName picks one of a row's four name columns, parses it as a user id and returns that
 * user's short name from TDUserInfoTable. The UserInfo table therefore has to be loaded before
 * GetRandomName is called.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Rows of the "Name" table, keyed by rank, in file order.
    /// </summary>
    public static class TDNameTable
    {
        static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "Name");
        static Dictionary<int, TDName> m_DataCache = new Dictionary<int, TDName>();
        static List<TDName> m_DataList = new List<TDName>();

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
            int[] filedIndex = dataR.GetFieldIndex(TDName.GetFieldHeadIndex());

            for (int eachRow = 0; eachRow < maxRow; eachRow++)
            {
                var memberInstance = new TDName();
                memberInstance.ReadRow(dataR, filedIndex);
                if (m_DataCache.ContainsKey(memberInstance.id))
                {
                    Log.e(string.Format("Invaild,  TDNameTable Id already exists {0}", memberInstance.id));
                    continue;
                }
                m_DataCache.Add(memberInstance.id, memberInstance);
                m_DataList.Add(memberInstance);
            }
            Log.i(string.Format("Parse Success TDName"));
        }

        public static int count
        {
            // Counts the distinct ranks, which equals dataList.Count because a duplicate is kept
            // out of both collections.
            get { return m_DataCache.Count; }
        }

        public static List<TDName> dataList
        {
            get { return m_DataList; }
        }

        public static TDName GetData(int key)
        {
            if (m_DataCache.ContainsKey(key))
            {
                return m_DataCache[key];
            }
            Log.w(string.Format("Can't find key {0} in TDName", key));
            return null;
        }

        /// <summary>
        /// The short name (TDUserInfo) of one of the row's names, picked at random.
        /// </summary>
        public static string GetRandomName(TDName data)
        {
            // The four candidates are held in column order. An empty or non-numeric entry makes
            // int.Parse throw. An id with no UserInfo row makes GetData return null, and then
            // reading shortname throws.
            string[] names = { data.name_1, data.name_2, data.name_3, data.name_5 };
            return TDUserInfoTable.GetData(int.Parse(names[RandomHelper.Range(0, names.Length)])).shortname;
        }
    }
}
