using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    /// <summary>
    /// The lotto card. Its look follows the saved lottery state (pick, result countdown, reveal);
    /// it stays in the list when its panels close, and it answers LeftPanel's Lotto button
    /// (EventID.OnHandleItemLotteryTicket) as if tapped.
    /// </summary>
    public class ItemLotteryTicket : ListItemBase
    {
        [SerializeField]
        private Text m_TxtState;

        private int m_TimerCountDown = -1;
        private int m_CountDown;

        /// <summary>
        /// Only a card in use listens; a pooled card is inactive and keeps out.
        /// </summary>
        private void OnEnable()
        {
            TSingleton<EventSystem>.S.Register(EventID.OnHandleItemLotteryTicket, OnHandleItemLotteryTicket);
        }

        private void OnDisable()
        {
            TSingleton<EventSystem>.S.UnRegister(EventID.OnHandleItemLotteryTicket, OnHandleItemLotteryTicket);
            CancleTimeCallBack();
        }

        private void OnHandleItemLotteryTicket(int key, params object[] param)
        {
            TriggerCurItemBtnEvent();
        }

        public override void SetPro(TDItemScratch tDItemScratch)
        {
            base.SetPro(tDItemScratch);
            HandleStateShow();
        }

        /// <summary>
        /// The pick and number panels call this when they close: the card is not removed, it
        /// only shows the state they left.
        /// </summary>
        public override void HandleEventEnd()
        {
            if (RectTrsSelf == null)
            {
                return;
            }
            HandleStateShow();
        }

        private void HandleStateShow()
        {
            CancleTimeCallBack();
            switch ((ItemLotteryTicketState)DataClassHandler<GameData>.data.m_ItemContentDate.m_ItemLotteryTicketState)
            {
                case ItemLotteryTicketState.LottoResultIn:
                    HandleCountDownShow((int)DataClassHandler<GameData>.data.m_GameCommonDate.m_LotteryResultTimeStamp.GetLeftFromTimestamp());
                    break;
                case ItemLotteryTicketState.RevealNow:
                    m_TxtState.text = "REVEAL NOW";
                    break;
                default:
                    m_TxtState.text = "PICK NUMBERS";
                    break;
            }
        }

        /// <summary>
        /// Counts down on 1 second ticks; at zero the card only reads REVEAL NOW, the saved state
        /// is left to LottoNumberPanel, which reveals when opened.
        /// </summary>
        private void HandleCountDownShow(int countDown)
        {
            m_CountDown = countDown;
            SetCountDownTime(m_CountDown);
            if (m_CountDown > 0)
            {
                m_TimerCountDown = Timer.S.Post2Scale((t) =>
                {
                    SetCountDownTime(m_CountDown - t);
                }, 1, m_CountDown);
            }
        }

        private void SetCountDownTime(int time)
        {
            if (time <= 0)
            {
                // The last tick ends the timer, so its id is dropped.
                m_TimerCountDown = -1;
                m_TxtState.text = "REVEAL NOW";
                return;
            }
            m_TxtState.text = DateFormatHelper.FormatMaxUnitDayOutTwo(time);
        }

        private void CancleTimeCallBack()
        {
            if (m_TimerCountDown != -1)
            {
                Timer.S.Cancel(m_TimerCountDown);
                m_TimerCountDown = -1;
            }
        }
    }
}
