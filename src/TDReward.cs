/*
 * Holds one row of the Reward table, read column by column through ReadRow using the header
 * numbers from GetFieldHeadIndex, so the columns may come in any order. Price and NeedTokens are
 * read as ints and Img_bg as a string. A column missing from the file leaves its field at 0 or
 * null.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// One reward on RedeemRewardPanel's tokens tab: worth price dollars, redeemed for needTokens
    /// tokens, drawn with the sprite img_bg.
    /// </summary>
    public class TDReward
    {
        /// <summary>
        /// Starts at 0 until the Id column is read, so a row without an Id column gets id 0.
        /// </summary>
        private EInt m_Id = 0;
        private int m_Price;
        private int m_NeedTokens;
        private string m_Img_bg;

        #region 读表
        public TDReward()
        {
        }

        public int id
        {
            get { return m_Id; }
        }

        public int price
        {
            get { return m_Price; }
        }

        public int needTokens
        {
            get { return m_NeedTokens; }
        }

        public string img_bg
        {
            get { return m_Img_bg; }
        }

        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int eachField = 0;

            // Reads fields until MoreFieldOnRow returns -1, and for each field's position uses the
            // local number that filedIndex gives to pick the case.
            while ((eachField = dataR.MoreFieldOnRow()) != -1)
            {
                switch (filedIndex[eachField])
                {
                    case 0: // Id
                        m_Id = dataR.ReadInt();
                        break;
                    case 1: // Price
                        m_Price = dataR.ReadInt();
                        break;
                    case 2: // NeedTokens
                        m_NeedTokens = dataR.ReadInt();
                        break;
                    case 3: // Img_bg
                        m_Img_bg = dataR.ReadString();
                        break;
                }
            }
        }
        #endregion

        /// <summary>
        /// The keys are the file's header names, and each value must equal the matching case label
        /// in ReadRow.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> indexs = new Dictionary<string, int>(4);
            indexs.Add("Id", 0);
            indexs.Add("Price", 1);
            indexs.Add("NeedTokens", 2);
            indexs.Add("Img_bg", 3);
            return indexs;
        }
    }
}
