using System.Collections.Generic;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    /// <summary>
    /// The middle of LottoNumberPanel: the player's numbers, and either the lotto logo with the
    /// countdown to the result (logo mode) or the drawn numbers revealed one by one with the win
    /// sum, which LottoNumberPanel.RewardTocket pays.
    /// </summary>
    public class MiddleContentCtrl : MonoBehaviour
    {
        [SerializeField]
        private GameObject m_ObjLogo;
        [SerializeField]
        private Text m_TxtCountDown;
        [SerializeField]
        private GameObject m_ObjWinNumbers;
        [SerializeField]
        private Text[] m_TxtYourNumbers;
        [SerializeField]
        private Text[] m_TxtWinNumbers;
        [SerializeField]
        private Text m_TxtWinSum;

        // Tokens won by the count of matching numbers (index = matches).
        private readonly int[] m_WinSums = { 0, 100, 500, 2000, 10000, 50000 };
        private const float REVEAL_SINGLE_TIME = 0.5f;

        private LottoNumberPanel m_Panel;
        private int m_TimerCountDown = -1;
        private int m_CountDown;
        private int m_MatchSum;
        private bool m_IsCanCloseSelfPanel = true;

        /// <summary>
        /// False while the draw is being revealed, so the back key cannot leave before the pay.
        /// </summary>
        public bool IsCanCloseSelfPanel => m_IsCanCloseSelfPanel;

        private LottoNumberPanel Panel
        {
            get
            {
                if (m_Panel == null)
                {
                    m_Panel = GetComponentInParent<LottoNumberPanel>();
                }
                return m_Panel;
            }
        }

        /// <summary>
        /// Logo mode waits for the result: the countdown starts last, because a result already
        /// due ends it at once and LottoNumberPanel then switches to the reveal.
        /// </summary>
        public void SetLogoMode(bool isLogo)
        {
            ClearTimerCountDown();
            m_ObjLogo.SetActive(isLogo);
            m_ObjWinNumbers.SetActive(!isLogo);
            if (isLogo)
            {
                m_IsCanCloseSelfPanel = true;
                HandleCountDownShow((int)DataClassHandler<GameData>.data.m_GameCommonDate.m_LotteryResultTimeStamp.GetLeftFromTimestamp());
            }
            else
            {
                for (int i = 0; i < m_TxtWinNumbers.Length; i++)
                {
                    m_TxtWinNumbers[i].text = "?";
                }
                m_TxtWinSum.text = string.Empty;
            }
        }

        public void SetTextSumShow(List<int> lstNumber)
        {
            for (int i = 0; i < m_TxtYourNumbers.Length; i++)
            {
                m_TxtYourNumbers[i].text = i < lstNumber.Count ? lstNumber[i].ToString() : string.Empty;
            }
        }

        /// <summary>
        /// Reveals the drawn numbers every REVEAL_SINGLE_TIME seconds with the panel's buttons
        /// off, then shows and pays the win sum.
        /// </summary>
        public void HandleWinSumShow()
        {
            ClearTimerCountDown();
            m_IsCanCloseSelfPanel = false;
            Panel.SetBtnEnable(false);
            m_MatchSum = 0;
            int revealSum = DataClassHandler<GameData>.data.m_GameCommonDate.m_LotteryTicketValue.Length;
            m_TimerCountDown = Timer.S.Post2Scale((t) =>
            {
                RevealSingle(t - 1);
                if (t >= revealSum)
                {
                    m_TimerCountDown = -1;
                    RevealEnd();
                }
            }, REVEAL_SINGLE_TIME, revealSum);
        }

        private void RevealSingle(int index)
        {
            GameCommonDate data = DataClassHandler<GameData>.data.m_GameCommonDate;
            int number = data.m_LotteryTicketValue[index];
            bool isMatch = System.Array.IndexOf(data.m_YourLotteryTicketValue, number) >= 0;
            if (isMatch)
            {
                m_MatchSum++;
            }
            // A matching number is marked with a star.
            m_TxtWinNumbers[index].text = isMatch ? string.Format("*{0}", number) : number.ToString();
        }

        /// <summary>
        /// The lotto goes back to Normal before the pay, so the reveal pays once and PLAYER AGAIN
        /// opens a new pick.
        /// </summary>
        private void RevealEnd()
        {
            int winSum = m_WinSums[m_MatchSum];
            m_TxtWinSum.text = string.Format("{0} MATCH  * {1}", m_MatchSum, winSum);
            DataClassHandler<GameData>.data.m_ItemContentDate.ChangeItemLotteryTicketState(ItemLotteryTicketState.Normal);
            m_IsCanCloseSelfPanel = true;
            Panel.SetBtnEnable(true);
            Panel.RewardTocket(winSum);
        }

        private void HandleCountDownShow(int countDown)
        {
            m_CountDown = countDown;
            if (m_CountDown <= 0)
            {
                SetCountDownTime(0);
                return;
            }
            SetCountDownTime(m_CountDown);
            m_TimerCountDown = Timer.S.Post2Scale((t) =>
            {
                SetCountDownTime(m_CountDown - t);
            }, 1, m_CountDown);
        }

        private void SetCountDownTime(int time)
        {
            if (time <= 0)
            {
                m_TxtCountDown.text = DateFormatHelper.FormatMaxUnitDayOutTwo(0);
                ClearTimerCountDown();
                Panel.CountDownEnd();
                return;
            }
            m_TxtCountDown.text = DateFormatHelper.FormatMaxUnitDayOutTwo(time);
        }

        /// <summary>
        /// A panel closed by the back key leaves no timer behind; a reveal cut short stays
        /// RevealNow and runs again at the next open.
        /// </summary>
        private void OnDisable()
        {
            ClearTimerCountDown();
        }

        /// <summary>
        /// Stops the result countdown or the reveal, whichever runs.
        /// </summary>
        public void ClearTimerCountDown()
        {
            if (m_TimerCountDown != -1)
            {
                Timer.S.Cancel(m_TimerCountDown);
                m_TimerCountDown = -1;
            }
        }
    }
}
