/*
 * Entry pop for the catch game. Players start a round either by paying 1500 tokens or by watching
 * a rewarded ad that uses one of up to 3 free plays. While the panel is open, the free-count event
 * refreshes the ad button, and a timer updates the countdown text from the last free-play
 * timestamp whenever fewer than 3 free plays remain. Both paths go through StartCatchGame, which
 * bumps today's catch count before opening the game panel. OnClose unregisters the event and
 * cancels the timer.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class CatchGoldPopPanel : AbstractAnimPanel
    {
        [SerializeField] private Button m_BtnAD;
        [SerializeField] private Button m_BtnToken;
        [SerializeField] private Button m_BtnClose;
        [SerializeField] private Text m_TxtCount;
        [SerializeField] private Text m_TxtCountDownTime;
        
        private int m_Timer;
        /// <summary>
        /// Token price of one round. The token button is enabled only when the balance is at least
        /// this amount.
        /// </summary>
        private int m_SpendTockenSum = 1500;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_BtnAD.onClick.AddListener(OnClickAD);
            m_BtnToken.onClick.AddListener(OnClickToken);
            m_BtnClose.onClick.AddListener(OnClickClose);
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            RefreshBtnTokenEnable();
            RefreshAdTokenEnable();
            // Registered on each open and unregistered in OnClose, so the ad button refreshes only
            // while the panel is open.
            TSingleton<EventSystem>.S.Register(EventID.OnFreeChriGameCountChange, HandleEventInfo);
        }

        private void HandleEventInfo(int key, params object[] parm)
        {
            if (key == (int)EventID.OnFreeChriGameCountChange)
            {
                RefreshAdTokenEnable();
            }
        }

        private void RefreshBtnTokenEnable()
        {
            int sum = DataClassHandler<GameData>.data.GetTokens();
            m_BtnToken.interactable = sum >= m_SpendTockenSum ? true : false;
        }

        private void RefreshAdTokenEnable()
        {
            int sum = DataClassHandler<GameData>.data.m_FreeChriGameCount;
            m_BtnAD.interactable = sum > 0 ? true : false;
            // Shows the free count against a fixed 3, for example "(1/3)" after two plays have
            // been used.
            m_TxtCount.text = TDLanguageTable.Get("CatchGoldPopPanel_Free") + " ( " + sum + "/" + 3 + " )";
            
            // The countdown row is shown only while free plays are below 3. The old timer is
            // cancelled before posting a new one, so repeated refreshes keep only one countdown
            // running.
            bool isHasCd = sum < 3;
            m_TxtCountDownTime.transform.parent.gameObject.SetActive(isHasCd);
            if (isHasCd)
            {
                CancleTimer();
                m_Timer = TMonoSingleton<Timer>.S.Post2Really(CountDown, 1, -1);
            }
        }

        private void CountDown(int sum)
        {
            // Remaining time until the next free play is measured from lastChrimasGameTime and
            // floored at 0, so an elapsed wait shows a zero time instead of a negative one.
            long leftTime = GameExtensions.GetLeftFromTimestamp(DataClassHandler<GameData>.data.lastChrimasGameTime);
            leftTime = leftTime < 0 ? 0 : leftTime;
            string str = DateFormatHelper.FormatMaxUnitDayOutTwo(leftTime);
            m_TxtCountDownTime.text = str;
        }

        private void CancleTimer()
        {
            if (m_Timer != -1)
            {
                TMonoSingleton<Timer>.S.Cancel(m_Timer);
            }
        }

        protected override void OnClose()
        {
            base.OnClose();
            TSingleton<EventSystem>.S.UnRegister(EventID.OnFreeChriGameCountChange, HandleEventInfo);
            CancleTimer();
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }

        private void OnClickClose()
        {
            HideSelfWithAnim();
        }

        private void OnClickAD()
        {
            PlayAd();
        }

        private void OnClickToken()
        {
            // The spend uses AddTokens' bool result. The statement is recorded and the game opened
            // only when AddTokens returns true.
            if (PlayerInfoMgr.AddTokens(-m_SpendTockenSum))
            {
                PlayerInfoMgr.AddStatement(FromType.Surprise, 0, -m_SpendTockenSum);
                StartCatchGame();
                RefreshBtnTokenEnable();
            }
        }

        private void StartCatchGame()
        {
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("Game", "CatchGold");
            // The increment happens before CatchGoldPanel opens, so CatchGamePanel.EndGame reads
            // the updated count when it looks up the multiplier.
            DataClassHandler<GameData>.data.m_RecordDate.m_CatchToday += 1;
            DataClassHandler<GameData>.data.m_RecordDate.SetDataDirty();
            UIMgr.S.OpenPanel(UIID.CatchGoldPanel);
        }

        private void PlayAd()
        {
            // Only the "Reward0" interface is checked for readiness. When it is not ready, a "no
            // ad" message is shown instead.
            if (AdsMgr.S.GetAdInterface("Reward0").isAdReady)
            {
                AdDisplayer.Builder()
                    .SetOnAdShowResultCallback(OnAdFinishedEvent)
                    .SetForceShow(true)
                    .SetPlacementID("Reward")
                    .Show("CatchGoldPopAds");
            }
            else
            {
                FloatMessage.S.ShowMsg(TDLanguageTable.Get("Common_No_Ad"));
            }
        }

        private void OnAdFinishedEvent(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            // The round is granted only when the ad was both shown and rewarded. Recording the
            // free-play time and refreshing afterwards restarts the countdown with the new
            // timestamp.
            if (isShowSuccess && isRewardSuccess)
            {
                StartCatchGame();
                DataClassHandler<GameData>.data.AddFreeChriGameCount(-1);
                DataClassHandler<GameData>.data.RecordFreeChriGameTime();
                RefreshAdTokenEnable();
            }
        }
    }
}
