/*
 * Holds one Flop row, read-only, filled by ReadRow through the header-to-slot map from
 * GetFieldHeadIndex. TDFlopTable uses rate for its weighted pick and isHack to put each row in its
 * shown-only list or its normal list.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// One flip-card reward: type 0 pays num dollars, type 1 num tokens; icon is its sprite, rate
    /// its weight in the random pick. isHack marks the big rewards that are only shown on the
    /// cards left unflipped.
    /// </summary>
    public class TDFlop
    {
        private EInt m_Id = 0;
        private int m_Type;
        /// <summary>
        /// Kept as a float, so an amount may have a fraction, such as 0.5 dollars.
        /// </summary>
        private float m_Num;
        private string m_Icon;
        private int m_Rate;
        /// <summary>
        /// Kept as the raw int; isHack is true for any value other than 0, so 2 or -1 also count as
        /// marked.
        /// </summary>
        private int m_IsHack;

        #region 读表
        public TDFlop()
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

        public float num
        {
            get { return m_Num; }
        }

        public string icon
        {
            get { return m_Icon; }
        }

        public int rate
        {
            get { return m_Rate; }
        }

        public bool isHack
        {
            get { return m_IsHack != 0; }
        }

        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int eachField = 0;

            while ((eachField = dataR.MoreFieldOnRow()) != -1)
            {
                // filedIndex maps each column's position in the file to a slot below, so the
                // column order in the file does not matter. A column missing from the file leaves
                // its field at 0 or null.
                switch (filedIndex[eachField])
                {
                    case 0: // Id
                        m_Id = dataR.ReadInt();
                        break;
                    case 1: // Type
                        m_Type = dataR.ReadInt();
                        break;
                    case 2: // Num
                        m_Num = dataR.ReadFloat();
                        break;
                    case 3: // Icon
                        m_Icon = dataR.ReadString();
                        break;
                    case 4: // Rate
                        m_Rate = dataR.ReadInt();
                        break;
                    case 5: // IsHack
                        m_IsHack = dataR.ReadInt();
                        break;
                }
            }
        }
        #endregion

        /// <summary>
        /// These slot numbers must match the cases in ReadRow.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> indexs = new Dictionary<string, int>(6);
            indexs.Add("Id", 0);
            indexs.Add("Type", 1);
            indexs.Add("Num", 2);
            indexs.Add("Icon", 3);
            indexs.Add("Rate", 4);
            indexs.Add("IsHack", 5);
            return indexs;
        }
    }
}
