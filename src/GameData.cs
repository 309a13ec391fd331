using System;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// The saved player data: one JSON file written by DataClassHandler&lt;GameData&gt;. What is kept
    /// between starts is a public field here or in one of the parts; methods only change them.
    /// </summary>
    public class GameData : DataDirtyRecorder
    {
        /// <summary>
        /// Seconds one used free wheel, catch or flop chance takes to come back.
        /// </summary>
        private const int FREE_RECOVER_SECOND = 3600;
        /// <summary>
        /// The most free wheel, catch and flop chances held; a new player starts with them all,
        /// since a refill timer only starts when a chance is used.
        /// </summary>
        private const int FREE_MAX_COUNT = 3;

        #region 余额
        public int m_TokenCount;
        public double m_CashCount;
        // Tapping writes this field directly and the click balance reads it, so both are one value.
        public int m_ClickCount;
        // The target reward: a TDClickReward id, the first one until the player chooses another.
        public int m_ClickRewardID = 1;
        // End of the tap cooldown as a millisecond stamp, "0" for none.
        public string nextMoneyTime = "0";
        #endregion

        #region 免费次数
        public int m_FreeVideoCount = FREE_MAX_COUNT;
        public string lastFreeVideoTime = "0";
        public int m_FreeChriGameCount = FREE_MAX_COUNT;
        public string lastChrimasGameTime = "0";
        public int m_FreeFlopCardCount = FREE_MAX_COUNT;
        public string lastFlopCardTime = "0";
        #endregion

        #region 天数与时长
        // Last day seen as yyyyMMdd, and the number of days played (1 on the first day).
        public int m_RecordDayNum;
        public int m_PlayDayCount;
        // Last hour seen as yyyyMMddHH; moving the clock back below it flags the player.
        public int m_RecordIsFackNum;
        public bool m_IsFakeUser;
        public string lastPlayTimeString = "0";
        #endregion

        #region 签到
        // Days signed in the current seven-day round, and the last day signed as yyyyMMdd.
        public int m_SignDayCount;
        public int m_LastSignDayNum;
        #endregion

        #region 子数据
        public ItemContentDate m_ItemContentDate = new ItemContentDate();
        public RecordDate m_RecordDate = new RecordDate();
        public RecoderTimeDate m_RecoderTimeDate = new RecoderTimeDate();
        public AccountData m_AccountData = new AccountData();
        public GameCommonDate m_GameCommonDate = new GameCommonDate();
        #endregion

        /// <summary>
        /// The same object as DataClassHandler&lt;GameData&gt;.data. Internal, not public, so the JSON
        /// writer, which walks public properties, does not follow it.
        /// </summary>
        internal static GameData data
        {
            get { return DataClassHandler<GameData>.data; }
        }

        #region 余额
        public int GetTokens()
        {
            return m_TokenCount;
        }

        public float GetCashs()
        {
            return (float)m_CashCount;
        }

        public int GetClicks()
        {
            return m_ClickCount;
        }

        public void AddTokenCount(int count)
        {
            m_TokenCount += count;
            SetDataDirty();
        }

        /// <summary>
        /// The float goes through decimal so 0.1 is kept as 0.1 and sums do not drift.
        /// </summary>
        public void AddCashCount(float count)
        {
            m_CashCount = (double)((decimal)m_CashCount + (decimal)count);
            SetDataDirty();
        }

        public void AddClick(int count)
        {
            m_ClickCount += count;
            SetDataDirty();
        }
        #endregion

        #region 免费次数
        /// <summary>
        /// Each Record*Time starts the refill timer of its chance when none runs; a running timer
        /// is kept, so chances come back one at a time, FREE_RECOVER_SECOND apart.
        /// </summary>
        public void RecordFreeVideoTime()
        {
            lastFreeVideoTime = GetRecoverTime(lastFreeVideoTime);
            SetDataDirty();
        }

        public void RecordFreeChriGameTime()
        {
            lastChrimasGameTime = GetRecoverTime(lastChrimasGameTime);
            SetDataDirty();
        }

        public void RecordFreeFlopCardTime()
        {
            lastFlopCardTime = GetRecoverTime(lastFlopCardTime);
            SetDataDirty();
        }

        public void AddFreeChriGameCount(int count)
        {
            m_FreeChriGameCount += count;
            SetDataDirty();
            TSingleton<EventSystem>.S.Send(EventID.OnFreeChriGameCountChange, m_FreeChriGameCount);
        }

        private string GetRecoverTime(string timeStamp)
        {
            if (timeStamp != "0")
            {
                return timeStamp;
            }
            return GameExtensions.GetTimeStampAfterSec(GameExtensions.GetTimeStamp(), FREE_RECOVER_SECOND);
        }
        #endregion

        #region 天数与时长
        /// <summary>
        /// Runs once on the first start of each day.
        /// </summary>
        public void ResetDailyData()
        {
            m_RecordDate.ResetDailyData();
        }

        public void SetLastPlayTime(string timeStamp)
        {
            lastPlayTimeString = timeStamp;
            SetDataDirty();
        }
        #endregion
    }
}
