using System;

namespace SydaTia.Game
{
    /// <summary>
    /// The seven-day sign-in round, read from GameData each time: one sign a day, each sign moves
    /// to the next day of the round, and after day seven a new round starts at day one.
    /// </summary>
    public class WeekSignState
    {
        private const int WEEK_DAY_SUM = 7;

        /// <summary>
        /// True until today has been signed.
        /// </summary>
        public bool isSignAble
        {
            get { return GameData.data.m_LastSignDayNum != GetTodayNum(); }
        }

        /// <summary>
        /// Zero-based day of the round that signs next (or signed today).
        /// </summary>
        public int signAbleIndex
        {
            get
            {
                int count = GameData.data.m_SignDayCount;
                if (isSignAble)
                {
                    return count >= WEEK_DAY_SUM ? 0 : count;
                }
                return Math.Max(0, count - 1);
            }
        }

        /// <summary>
        /// Signs today; a second call on the same day writes the same values again.
        /// </summary>
        public void Sign()
        {
            GameData data = GameData.data;
            data.m_SignDayCount = signAbleIndex + 1;
            data.m_LastSignDayNum = GetTodayNum();
            data.SetDataDirty();
        }

        private int GetTodayNum()
        {
            return int.Parse(DateTime.Now.ToString("yyyyMMdd"));
        }
    }
}
