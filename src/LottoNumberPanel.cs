/*
 * Lotto result panel driven by the stored lottery ticket state. On open it keeps the list item
 * passed as the first argument and draws either the finished result or the reveal view.
 * CountDownEnd moves the stored state to RevealNow and redraws. Closing stops the middle
 * controller's countdown, closes the panel and tells the list item its event has ended. Before
 * that, the main button may open the pick panel for the same list item. A positive reward opens a
 * popup and grants the tokens at once.
 */
using Ixberex;

namespace SydaTia.Game
{
    using DG.Tweening;
    using UnityEngine;
    using UnityEngine.UI;
    using System.Collections.Generic;
    using TableTool;

    public class LottoNumberPanel : AbstractPanel
    {
        [SerializeField]
        private Button m_BtnMain;
        public Button MainBtn { get { return m_BtnMain; } }
        [SerializeField]
        private Text m_TxtMiantext;

        [SerializeField] private Button m_BtnLeftUp;
        [SerializeField] private Button m_BtnRightUp;

        [SerializeField]
        private MiddleContentCtrl m_MiddleContentCtrl;

        private ListItemBase m_ListItemBase;

        protected override void OnUIInit()
        {
            m_BtnLeftUp.onClick.AddListener(() =>
            {
                TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);
                CloseSelfLottoNumberPanel();
            });

            m_BtnRightUp.onClick.AddListener(() =>
            {
                TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);
                TMonoSingleton<UIMgr>.S.OpenPanel(UIID.RulePanel, RuleType.Lotto);
            });

            // Clearing the main button's runtime listeners first leaves exactly one click handler
            // after init.
            m_BtnMain.onClick.RemoveAllListeners();
            m_BtnMain.onClick.AddListener(() =>
            {
                TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);
                // When the stored ticket state is 1, the main button opens the pick panel before
                // this one closes; in any other state it only closes.
                if (DataClassHandler<GameData>.data.m_ItemContentDate.m_ItemLotteryTicketState == 1)
                {
                    TMonoSingleton<UIMgr>.S.OpenPanel(UIID.LottoPickPanel, m_ListItemBase);
                }
                // The pick panel is already open when the list item's HandleEventEnd runs inside
                // the close step.
                CloseSelfLottoNumberPanel();
            });
        }

        protected override void OnPanelOpen(params object[] args)
        {
            // The first argument must be a ListItemBase; an empty argument list or a different
            // type throws here.
            m_ListItemBase = (ListItemBase)args[0];
            HandleInitShow();
        }

        private void HandleInitShow()
        {
            // Only LottoResultIn and RevealNow draw anything; any other state leaves the panel as
            // it was last drawn.
            switch ((ItemLotteryTicketState) DataClassHandler<GameData>.data.m_ItemContentDate
                .m_ItemLotteryTicketState)
            {
                case ItemLotteryTicketState.LottoResultIn:
                    // Result-in shows DONE, hides the left close button and puts the middle
                    // content in logo mode; RevealNow shows the play-again text, keeps the close
                    // button and also runs the win-sum display.
                    SetIsDone(true);
                    HandleResultInCountDown();
                    m_MiddleContentCtrl.SetLogoMode(true);
                    break;
                case ItemLotteryTicketState.RevealNow:
                    SetIsDone(false);
                    HandleResultInCountDown();
                    m_MiddleContentCtrl.SetLogoMode(false);
                    HandleRevealNow();
                    break;
                default:
                    break;
            }
        }

        private void CloseSelfLottoNumberPanel()
        {
            // The middle controller's countdown is cleared before the panel closes, so no
            // countdown keeps running for a closed panel.
            m_MiddleContentCtrl.ClearTimerCountDown();
            CloseSelfPanel();

            // The list item is notified last, after the panel has been closed.
            m_ListItemBase.HandleEventEnd();
        }

        public override BackKeyCodeResult OnBackKeyDown()
        {
            // Back closes only when MiddleContentCtrl allows it, the same way as the close button.
            // Back is always blocked.
            if (m_MiddleContentCtrl.IsCanCloseSelfPanel)
            {
                CloseSelfLottoNumberPanel();
            }

            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }

        public void CountDownEnd()
        {
            DataClassHandler<GameData>.data.m_ItemContentDate.ChangeItemLotteryTicketState(ItemLotteryTicketState
                .RevealNow);
            // With the state now RevealNow, HandleInitShow takes the reveal branch and redraws the
            // numbers from the stored ticket values.
            HandleInitShow();
        }
        
        protected override void BeforDestroy()
        {
            base.BeforDestroy();
            // All three buttons drop their runtime listeners before destruction, so no lambda
            // holding this panel stays attached to them.
            m_BtnMain.onClick.RemoveAllListeners();
            m_BtnLeftUp.onClick.RemoveAllListeners();
            m_BtnRightUp.onClick.RemoveAllListeners();
        }

        private void SetIsDone(bool IsDone)
        {
            m_TxtMiantext.text = IsDone ? "DONE" : "PLAYER AGAIN";
            m_BtnLeftUp.gameObject.SetActive(!IsDone);
        }

        public void SetBtnEnable(bool isEnable)
        {
            m_BtnMain.interactable = isEnable;
            m_BtnLeftUp.interactable = isEnable;
            m_BtnRightUp.interactable = isEnable;
        }

        private void HandleRevealNow()
        {
            m_MiddleContentCtrl.HandleWinSumShow();
        }

        /// <summary>
        /// 倒计时结束结果已经出来了
        /// </summary>
        private void HandleResultInCountDown()
        {
            // The stored ticket numbers are copied in order into a List for SetTextSumShow; an
            // array of n numbers gives a list of the same n numbers in the same order.
            int[] resultArray = DataClassHandler<GameData>.data.m_GameCommonDate.m_YourLotteryTicketValue;
            List<int> resultList = new List<int>();
            for (int i = 0; i < resultArray.Length; i++)
            {
                resultList.Add(resultArray[i]);
            }

            m_MiddleContentCtrl.SetTextSumShow(resultList);
        }

        public void RewardTocket(int rewardSum)
        {
            if (rewardSum > 0)
            {
                // A positive reward opens the reward popup with this panel and the amount, and
                // adds the tokens at once; zero or a negative amount does nothing. For rewardSum
                // 50, the popup receives 50 and the token balance rises by 50.
                TMonoSingleton<UIMgr>.S.OpenPanel(UIID.CommonPopPanel
                    , new object[] {this, PopType.Reward, rewardSum, 0, null, false});
                PlayerInfoMgr.AddTokens(rewardSum);
            }
        }
    }
}
