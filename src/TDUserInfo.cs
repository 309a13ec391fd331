using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// One fake player: id (also the number of the head sprite "name (id)") and the short name
    /// shown on the rank and raffle screens.
    /// </summary>
    public class TDUserInfo
    {
        private EInt m_Id = 0;
        private string m_Shortname;

        #region 读表
        public TDUserInfo()
        {
        }

        public int id
        {
            get { return m_Id; }
        }

        public string shortname
        {
            get { return m_Shortname; }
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
                    case 1: // Shortname
                        m_Shortname = dataR.ReadString();
                        break;
                }
            }
        }
        #endregion

        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> indexs = new Dictionary<string, int>(2);
            indexs.Add("Id", 0);
            indexs.Add("Shortname", 1);
            return indexs;
        }
    }
}
