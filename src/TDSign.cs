/*
 * Holds one row of the Sign table, a day id and its token count. ReadRow reads it with the column
 * numbers from GetFieldHeadIndex, so the two columns may appear in either order. A missing Num
 * column leaves num at 0.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// One day of the seven-day sign-in: day id (1 to 7) and the tokens num it pays.
    /// </summary>
    public class TDSign
    {
        private EInt m_Id = 0;
        private int m_Num;

        #region 读表
        public TDSign()
        {
        }

        public int id
        {
            get { return m_Id; }
        }

        public int num
        {
            get { return m_Num; }
        }

        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int eachField = 0;

            // Loops until MoreFieldOnRow gives -1, and maps each field's position through
            // filedIndex to case 0 or case 1.
            while ((eachField = dataR.MoreFieldOnRow()) != -1)
            {
                switch (filedIndex[eachField])
                {
                    case 0: // Id
                        m_Id = dataR.ReadInt();
                        break;
                    case 1: // Num
                        m_Num = dataR.ReadInt();
                        break;
                }
            }
        }
        #endregion

        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> indexs = new Dictionary<string, int>(2);
            indexs.Add("Id", 0);
            indexs.Add("Num", 1);
            return indexs;
        }
    }
}
