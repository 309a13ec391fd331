/*
 * Holds one row of the Name table and reads it from a DataStreamReader. GetFieldHeadIndex maps
 * each column header to a fixed number, and the table class turns those numbers into a per-file
 * index array. ReadRow switches on that number, so the columns may come in any order in the file.
 * A column missing from the file leaves its field at its default: zero for the ints and null for
 * the names.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// One rank row (id = rank): the TDUserInfo ids of the names it can show (name_1, name_2,
    /// name_3, name_5, as text) and the token totals it can show (asset_1 to asset_5). The player's
    /// saved rank indexes choose which name and which total.
    /// </summary>
    public class TDName
    {
        /// <summary>
        /// Holds the rank id, which stays 0 until ReadRow reads an Id column.
        /// </summary>
        private EInt m_Id = 0;
        /// <summary>
        /// The names are stored as text even though they hold user ids, and
        /// TDNameTable.GetRandomName turns them into numbers with int.Parse.
        /// </summary>
        private string m_Name_1;
        private string m_Name_2;
        private string m_Name_3;
        private string m_Name_5;
        private int m_Asset_1;
        private int m_Asset_2;
        private int m_Asset_3;
        private int m_Asset_4;
        private int m_Asset_5;

        #region 读表
        public TDName()
        {
        }

        public int id
        {
            get { return m_Id; }
        }

        public string name_1
        {
            get { return m_Name_1; }
        }

        public string name_2
        {
            get { return m_Name_2; }
        }

        public string name_3
        {
            get { return m_Name_3; }
        }

        public string name_5
        {
            get { return m_Name_5; }
        }

        public int asset_1
        {
            get { return m_Asset_1; }
        }

        public int asset_2
        {
            get { return m_Asset_2; }
        }

        public int asset_3
        {
            get { return m_Asset_3; }
        }

        public int asset_4
        {
            get { return m_Asset_4; }
        }

        public int asset_5
        {
            get { return m_Asset_5; }
        }

        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int eachField = 0;

            // MoreFieldOnRow gives the position of the next field on the row, or -1 when the row
            // ends. filedIndex turns that position into a case number from GetFieldHeadIndex. For
            // example, if filedIndex holds 5 there, the value is read as an int into m_Asset_1.
            while ((eachField = dataR.MoreFieldOnRow()) != -1)
            {
                // Each case calls the reader method that fits its field, either ReadInt or
                // ReadString, so a case number must match the type of the column it names.
                switch (filedIndex[eachField])
                {
                    case 0: // Id
                        m_Id = dataR.ReadInt();
                        break;
                    case 1: // Name_1
                        m_Name_1 = dataR.ReadString();
                        break;
                    case 2: // Name_2
                        m_Name_2 = dataR.ReadString();
                        break;
                    case 3: // Name_3
                        m_Name_3 = dataR.ReadString();
                        break;
                    case 4: // Name_5
                        m_Name_5 = dataR.ReadString();
                        break;
                    case 5: // Asset_1
                        m_Asset_1 = dataR.ReadInt();
                        break;
                    case 6: // Asset_2
                        m_Asset_2 = dataR.ReadInt();
                        break;
                    case 7: // Asset_3
                        m_Asset_3 = dataR.ReadInt();
                        break;
                    case 8: // Asset_4
                        m_Asset_4 = dataR.ReadInt();
                        break;
                    case 9: // Asset_5
                        m_Asset_5 = dataR.ReadInt();
                        break;
                }
            }
        }
        #endregion

        /// <summary>
        /// These numbers are ReadRow's case labels, so adding or renaming a column means changing
        /// both. The fourth name header is "Name_5", not "Name_4", and it maps to 4.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> indexs = new Dictionary<string, int>(10);
            indexs.Add("Id", 0);
            indexs.Add("Name_1", 1);
            indexs.Add("Name_2", 2);
            indexs.Add("Name_3", 3);
            indexs.Add("Name_5", 4);
            indexs.Add("Asset_1", 5);
            indexs.Add("Asset_2", 6);
            indexs.Add("Asset_3", 7);
            indexs.Add("Asset_4", 8);
            indexs.Add("Asset_5", 9);
            return indexs;
        }
    }
}
