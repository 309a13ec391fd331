/*
 * Drives the entry whose state is kept in m_100TicketState, using a week-long window. Normal,
 * GetMoreTickets and CountDown show the seconds from UtilTools.GetCurWeekSurplusSecond. CountDown
 * also runs a second countdown until the next ticket time. When the week runs out, the state
 * becomes LeftDayRevealNow and the week-end stamp is refreshed. When the ticket countdown ends,
 * the state goes back to Normal with a new next-ticket stamp. Each end hook saves the new state
 * first and then calls HandleEventEnd, which redraws only on a change.
 */
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class ItemTicketTwo : ItemTicket
    {
        protected override void Awake()
        {
            base.Awake();
        }

        protected override void Start()
        {
        }

        public override void SetPro(TDItemScratch tDItemScratch)
        {
            // Must be set before base.SetPro, because HandleTicketShow draws this state.
            m_CurItemTicketState = (ItemTicketState)DataClassHandler<GameData>.data.m_ItemContentDate.m_100TicketState;
            base.SetPro(tDItemScratch);
        }

        public override void HandleEventEnd()
        {
            // Returns early when the saved state equals the drawn one, so calling this more than
            // once does not restart timers.
            if ((int)m_CurItemTicketState == DataClassHandler<GameData>.data.m_ItemContentDate.m_100TicketState)
            {
                return;
            }
            m_CurItemTicketState = (ItemTicketState)DataClassHandler<GameData>.data.m_ItemContentDate.m_100TicketState;
            switch (m_CurItemTicketState)
            {
                case ItemTicketState.Normal:
                case ItemTicketState.LeftDayRevealNow:
                    break;
                case ItemTicketState.GetMoreTickets:
                case ItemTicketState.CountDown:
                    break;
                default:
                    break;
            }
            HandleTicketShow();
        }

        protected override void SetNormal()
        {
            HandleLeftDayTimeShow();
        }

        protected override void SetRevealNow()
        {
        }

        protected override void SetGetMoreTickets()
        {
            HandleLeftDayTimeShow();
        }

        protected override void SetCountDown()
        {
            HandleLeftDayTimeShow();
            HandleCountShowShow();
        }

        protected override void LeftDayCountDownEnd()
        {
            DataClassHandler<GameData>.data.m_ItemContentDate.Change100TicketState(ItemTicketState.LeftDayRevealNow);
            // The week-end stamp is refreshed along with the state change before the redraw.
            DataClassHandler<GameData>.data.m_RecoderTimeDate.RefreshWeekEndTimeStamp();
            HandleEventEnd();
        }

        protected override void CountDownEnd()
        {
            DataClassHandler<GameData>.data.m_ItemContentDate.Change100TicketState(ItemTicketState.Normal);
            // The next-ticket stamp is refreshed so a later CountDown state measures from the new
            // time.
            DataClassHandler<GameData>.data.m_RecoderTimeDate.RefreshTicketTwoNextTimeStamp();
            HandleEventEnd();
        }

        private void HandleLeftDayTimeShow()
        {
            var timeSecond = UtilTools.GetCurWeekSurplusSecond();
            HandleDayLeftCountDownShow((int)timeSecond);
        }

        private void HandleCountShowShow()
        {
            var timeSecond = (int)UtilTools.GetCurWeekSurplusSecond();
            var curSecond = (int)UtilTools.GetTicketTwoNextTimeSecond();
            // If the next ticket would not arrive before the week ends, the state switches to
            // GetMoreTickets instead of counting down. Example: 3000 s left in the week and the
            // next ticket in 3600 s gives GetMoreTickets; the next ticket in 1200 s gives a
            // countdown from 1200.
            if (curSecond >= timeSecond)
            {
                DataClassHandler<GameData>.data.m_ItemContentDate.Change100TicketState(ItemTicketState.GetMoreTickets);
                // The redraw cancels the week timer that SetCountDown had just started.
                HandleEventEnd();
            }
            else
            {
                HandleCountDownShow(curSecond);
            }
        }
    }
}
