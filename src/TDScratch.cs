using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// One scratch card kind: the target symbol img_Taget (sprite scratch_item_{img_Taget}_L), the
    /// other symbols that fill the non-matching spots (img_Other, ids joined by ","), and the
    /// bonus tokens bounsEarn paid by the bottom area.
    /// </summary>
    public class TDScratch
    {
        private EInt m_Id = 0;
        private int m_Img_Taget;
        private string m_Img_Other;
        private int m_BounsEarn;

        List<int> m_Others;

        #region 读表
        public TDScratch()
        {
        }

        /// <summary>
        /// Must run after ReadRow: splits img_Other on ",".
        /// </summary>
        public void Reset()
        {
            m_Others = Helper.String2ListInt(m_Img_Other, ",");
        }

        /// <summary>
        /// A random symbol id from img_Other.
        /// </summary>
        public int GetRandomOtherShow()
        {
            return m_Others[RandomHelper.Range(0, m_Others.Count)];
        }

        public int id
        {
            get { return m_Id; }
        }

        public int img_Taget
        {
            get { return m_Img_Taget; }
        }

        public int bounsEarn
        {
            get { return m_BounsEarn; }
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
                    case 1: // Img_Taget
                        m_Img_Taget = dataR.ReadInt();
                        break;
                    case 2: // Img_Other
                        m_Img_Other = dataR.ReadString();
                        break;
                    case 3: // BounsEarn
                        m_BounsEarn = dataR.ReadInt();
                        break;
                }
            }
        }
        #endregion

        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> indexs = new Dictionary<string, int>(4);
            indexs.Add("Id", 0);
            indexs.Add("Img_Taget", 1);
            indexs.Add("Img_Other", 2);
            indexs.Add("BounsEarn", 3);
            return indexs;
        }
    }
}
