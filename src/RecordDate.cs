using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Play counts of today and in total, and today's columns of the rank table.
    /// </summary>
    public class RecordDate : DataDirtyRecorder
    {
        // Rank table columns (0 to 4) RankPrefeb reads names and tokens from; drawn again each day.
        private const int RANK_COLUMN_SUM = 5;

        public int m_ScratchToday;
        public int m_ScratchTotal;
        public int m_WheelToday;
        public int m_CatchToday;
        public int m_FlopCardToday;
        public int m_RankName;
        public int m_RankScore;

        public void AddScratchNum()
        {
            m_ScratchToday++;
            m_ScratchTotal++;
            SetDataDirty();
        }

        public void ResetDailyData()
        {
            m_ScratchToday = 0;
            m_WheelToday = 0;
            m_CatchToday = 0;
            m_FlopCardToday = 0;
            m_RankName = RandomHelper.Range(0, RANK_COLUMN_SUM);
            m_RankScore = RandomHelper.Range(0, RANK_COLUMN_SUM);
            SetDataDirty();
        }
    }
}
