/*
 * Drives the entry whose state is kept in m_50TicketState of the saved item data. SetPro reads
 * that state before the base draws the view. HandleEventEnd re-reads the state and redraws only
 * when it has changed, and it never removes the item. In Normal and GetMoreTickets, a countdown
 * runs over the seconds from UtilTools.GetCurDaySurplusSecond. When it ends, the saved state moves
 * to LeftDayRevealNow and the view is redrawn.
 */
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class ItemTicketOne : ItemTicket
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
            // Must be set before base.SetPro, because HandleTicketShow draws whatever state is
            // stored here.
            m_CurItemTicketState = (ItemTicketState)DataClassHandler<GameData>.data.m_ItemContentDate.m_50TicketState;
            base.SetPro(tDItemScratch);
        }

        public override void HandleEventEnd()
        {
            // If the saved state still matches the drawn state, nothing is redrawn, and any
            // running countdown keeps going.
            if ((int)m_CurItemTicketState == DataClassHandler<GameData>.data.m_ItemContentDate.m_50TicketState)
            {
                return;
            }
            m_CurItemTicketState = (ItemTicketState)DataClassHandler<GameData>.data.m_ItemContentDate.m_50TicketState;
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
            Log.e("ItemTicketTwo===》》》  SetCountDown  SetCountDown SetCountDown");
        }

        protected override void LeftDayCountDownEnd()
        {
            // The saved state is changed before HandleEventEnd is called; otherwise its equality
            // check would return early and skip the redraw.
            DataClassHandler<GameData>.data.m_ItemContentDate.Change50TicketState(ItemTicketState.LeftDayRevealNow);
            HandleEventEnd();
        }

        private void HandleLeftDayTimeShow()
        {
            var timeSecond = UtilTools.GetCurDaySurplusSecond();
            HandleDayLeftCountDownShow((int)timeSecond);
        }
    }
}
