/*
 * Holds one scratch item row, read-only. The parser takes the column map from GetFieldHeadIndex
 * and calls ReadRow once per row; after that the getters only return what was read. Values pass
 * through unchanged, so earn_Type, for example, is whatever integer the file holds.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// One list item: its ItemShowStyle number (showStyle), the scratch card kind it opens
    /// (id_Scratch), what three matches pay (earn, in cash when earn_Type is 0, else in tokens)
    /// and its banner sprites (img_Banner, names joined by "|").
    /// </summary>
    public class TDItemScratch
    {
        private EInt m_Id = 0;
        private int m_Id_Scratch;
        private int m_ShowStyle;
        private int m_Earn_Type;
        /// <summary>
        /// A whole number; its unit, cash or tokens, comes from earn_Type and not from this field.
        /// </summary>
        private int m_Earn;
        /// <summary>
        /// Stored and returned as the single joined string; no splitting happens here.
        /// </summary>
        private string m_Img_Banner;

        #region 读表
        public TDItemScratch()
        {
        }

        public int id
        {
            get { return m_Id; }
        }

        public int id_Scratch
        {
            get { return m_Id_Scratch; }
        }

        public int showStyle
        {
            get { return m_ShowStyle; }
        }

        public int earn_Type
        {
            get { return m_Earn_Type; }
        }

        public int earn
        {
            get { return m_Earn; }
        }

        public string img_Banner
        {
            get { return m_Img_Banner; }
        }

        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int eachField = 0;

            // Reads until MoreFieldOnRow returns -1. filedIndex turns each file column into a
            // slot, so the file may order its columns freely, and an absent column leaves its
            // field at 0 or null.
            while ((eachField = dataR.MoreFieldOnRow()) != -1)
            {
                switch (filedIndex[eachField])
                {
                    case 0: // Id
                        m_Id = dataR.ReadInt();
                        break;
                    case 1: // Id_Scratch
                        m_Id_Scratch = dataR.ReadInt();
                        break;
                    case 2: // ShowStyle
                        m_ShowStyle = dataR.ReadInt();
                        break;
                    case 3: // Earn_Type
                        m_Earn_Type = dataR.ReadInt();
                        break;
                    case 4: // Earn
                        m_Earn = dataR.ReadInt();
                        break;
                    case 5: // Img_Banner
                        m_Img_Banner = dataR.ReadString();
                        break;
                }
            }
        }
        #endregion

        /// <summary>
        /// The header names must be spelled as in the file, and their slot numbers must match the
        /// cases in ReadRow.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> indexs = new Dictionary<string, int>(6);
            indexs.Add("Id", 0);
            indexs.Add("Id_Scratch", 1);
            indexs.Add("ShowStyle", 2);
            indexs.Add("Earn_Type", 3);
            indexs.Add("Earn", 4);
            indexs.Add("Img_Banner", 5);
            return indexs;
        }
    }
}
