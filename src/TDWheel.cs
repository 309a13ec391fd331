using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// One wheel slice: row id i is slice i - 1. type is a RoundRewardtype number (cash pays num
    /// dollars, any other type num tokens) and rate is its weight in the random pick.
    /// </summary>
    public class TDWheel
    {
        private EInt m_Id = 0;
        private int m_Type;
        private float m_Num;
        private int m_Rate;

        #region 读表
        public TDWheel()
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

        public int rate
        {
            get { return m_Rate; }
        }

        /// <summary>
        /// Columns are matched by header name through GetFieldHeadIndex, so the column order in the
        /// sheet does not matter.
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
                    case 2: // Num
                        m_Num = dataR.ReadFloat();
                        break;
                    case 3: // Rate
                        m_Rate = dataR.ReadInt();
                        break;
                }
            }
        }
        #endregion

        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> indexs = new Dictionary<string, int>(4);
            indexs.Add("Id", 0);
            indexs.Add("Type", 1);
            indexs.Add("Num", 2);
            indexs.Add("Rate", 3);
            return indexs;
        }
    }
}
