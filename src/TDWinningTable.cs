using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// One line of the winners ticker: the text win and the number of the head sprite
    /// "name (name)" shown beside it.
    /// </summary>
    public class TDWinningTable
    {
        private string m_Win;
        private int m_Name;

        #region 读表
        public TDWinningTable()
        {
        }

        public string win
        {
            get { return m_Win; }
        }

        public int name
        {
            get { return m_Name; }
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
                    case 0: // Win
                        m_Win = dataR.ReadString();
                        break;
                    case 1: // Name
                        m_Name = dataR.ReadInt();
                        break;
                }
            }
        }
        #endregion

        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> indexs = new Dictionary<string, int>(2);
            indexs.Add("Win", 0);
            indexs.Add("Name", 1);
            return indexs;
        }
    }
}
