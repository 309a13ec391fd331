using System;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Time stamps of the raffle tickets and the item refresh, as millisecond strings, "0" for
    /// none yet.
    /// </summary>
    public class RecoderTimeDate
    {
        // Seconds from one free ItemTicketTwo entry to the next.
        private const int TICKET_TWO_NEXT_SECOND = 24 * 60 * 60;
        // UtilTools.GetItemRefreshSurplusSecond counts an 8 hour cycle from this stamp.
        private const int ITEM_REFRESH_SECOND = 8 * 60 * 60;

        // End of today (next midnight), end of this week (next Monday midnight), local time.
        public string m_CurDayEndTimeStamp = "0";
        public string m_CurWeekEndTimeStamp = "0";
        public string m_TicketTwoNextTimeStamp = "0";
        public string m_LastRefreshItemTime = "0";

        public void RefreshCurDayEndTimeStamp()
        {
            m_CurDayEndTimeStamp = GetStampAt(DateTime.Today.AddDays(1));
            GameData.data.SetDataDirty();
        }

        public void RefreshWeekEndTimeStamp()
        {
            int dayToMonday = ((int)DayOfWeek.Monday - (int)DateTime.Today.DayOfWeek + 7) % 7;
            m_CurWeekEndTimeStamp = GetStampAt(DateTime.Today.AddDays(dayToMonday == 0 ? 7 : dayToMonday));
            GameData.data.SetDataDirty();
        }

        public void RefreshTicketTwoNextTimeStamp()
        {
            m_TicketTwoNextTimeStamp = GameExtensions.GetTimeStampAfterSec(GameExtensions.GetTimeStamp(), TICKET_TWO_NEXT_SECOND);
            GameData.data.SetDataDirty();
        }

        /// <summary>
        /// Runs once a start. A day or week that ended while the game was away puts its ticket in
        /// LeftDayRevealNow, as the ticket's own countdown does at the end, and the stamps move
        /// on; a first start only sets them.
        /// </summary>
        public void HandleDateRefrash()
        {
            if (m_CurDayEndTimeStamp == "0" || m_CurDayEndTimeStamp.GetLeftFromTimestamp() <= 0)
            {
                if (m_CurDayEndTimeStamp != "0")
                {
                    GameData.data.m_ItemContentDate.Change50TicketState(ItemTicketState.LeftDayRevealNow);
                }
                RefreshCurDayEndTimeStamp();
            }

            if (m_CurWeekEndTimeStamp == "0" || m_CurWeekEndTimeStamp.GetLeftFromTimestamp() <= 0)
            {
                if (m_CurWeekEndTimeStamp != "0")
                {
                    GameData.data.m_ItemContentDate.Change100TicketState(ItemTicketState.LeftDayRevealNow);
                }
                RefreshWeekEndTimeStamp();
            }

            if (m_LastRefreshItemTime == "0" || m_LastRefreshItemTime.GetSecFromTimestamps() >= ITEM_REFRESH_SECOND)
            {
                m_LastRefreshItemTime = GameExtensions.GetTimeStamp();
                GameData.data.SetDataDirty();
            }
        }

        private string GetStampAt(DateTime time)
        {
            return GameExtensions.GetTimeStampAfterSec(GameExtensions.GetTimeStamp(), (int)Math.Ceiling((time - DateTime.Now).TotalSeconds));
        }
    }
}
