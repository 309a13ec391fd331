/*
 * Holds one ClickReward row, read-only. The table parser gets the header-to-slot map from
 * GetFieldHeadIndex once, then calls ReadRow on a fresh instance for each row, and the getters
 * hand out the stored values. There are no setters, so a row changes only when the table is parsed
 * again.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// One click target: reaching click taps on the main screen earns the reward worth price
    /// dollars. Rows of one type form one card group on RedeemRewardPanel's clicks tab, titled by
    /// the language key titleName.
    /// </summary>
    public class TDClickReward
    {
        /// <summary>
        /// Starts at 0 and keeps that value if the file has no Id column, so all such rows would
        /// share key 0 and the table would drop all but the first as duplicates.
        /// </summary>
        private EInt m_Id = 0;
        private int m_Type;
        private int m_Click;
        private int m_Price;
        private string m_IconName;
        private string m_BgName;
        private string m_TitleName;

        #region 读表
        public TDClickReward()
        {
        }

        public int id
        {
            get { return m_Id; }
        }

        public int type
        {
            get { return m_Type; }
        }

        public int click
        {
            get { return m_Click; }
        }

        public int price
        {
            get { return m_Price; }
        }

        public string iconName
        {
            get { return m_IconName; }
        }

        public string bgName
        {
            get { return m_BgName; }
        }

        public string titleName
        {
            get { return m_TitleName; }
        }

        /// <summary>
        /// Reads fields until MoreFieldOnRow returns -1. filedIndex turns each column's position in
        /// the file into the slot number the switch uses, so the file may order its columns freely.
        /// A field with no matching column keeps its default, 0 or null.
        /// </summary>
        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int eachField = 0;

            while ((eachField = dataR.MoreFieldOnRow()) != -1)
            {
                switch (filedIndex[eachField])
                {
                    case 0: // Id
                        m_Id = dataR.ReadInt();
                        break;
                    case 1: // Type
                        m_Type = dataR.ReadInt();
                        break;
                    case 2: // Click
                        m_Click = dataR.ReadInt();
                        break;
                    case 3: // Price
                        m_Price = dataR.ReadInt();
                        break;
                    case 4: // IconName
                        m_IconName = dataR.ReadString();
                        break;
                    case 5: // BgName
                        m_BgName = dataR.ReadString();
                        break;
                    case 6: // TitleName
                        m_TitleName = dataR.ReadString();
                        break;
                }
            }
        }
        #endregion

        /// <summary>
        /// The slot numbers here must match the cases in ReadRow, so adding a column means adding
        /// it in both places.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> indexs = new Dictionary<string, int>(7);
            indexs.Add("Id", 0);
            indexs.Add("Type", 1);
            indexs.Add("Click", 2);
            indexs.Add("Price", 3);
            indexs.Add("IconName", 4);
            indexs.Add("BgName", 5);
            indexs.Add("TitleName", 6);
            return indexs;
        }
    }
}
