/*
 * Shows the daily sign-in rewards for the rest of the week, starting at today's entry. OnOpen
 * reads the signable index and sizes the grid to the remaining days, and OnCellRenderer fills each
 * cell with its TDSign row. Continue, or a click on today's cell, plays that cell's check
 * animation. When the animation ends it runs OnClickClose, which signs, grants the coins and hides
 * the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Ixberex;

namespace SydaTia.Game
{
    public class SignPanel : AbstractAnimPanel
    {
        [SerializeField]
        private Button m_BtnClose;
        [SerializeField]
        private Button m_BtnContinue;
        [SerializeField]
        private UGridListView m_Listview;

        private ResLoader m_Loader;

        private int m_CurrentDay;

        protected override void OnUIInit()
        {
            base.OnUIInit();

            m_BtnClose.onClick.AddListener(OnClickClose);
            m_BtnContinue.onClick.AddListener(OnClickContinue);

            m_Listview.SetCellRenderer(OnCellRenderer);
            // One loader is allocated here and handed to every cell for its sprite lookups.
            m_Loader = Ixberex.ResLoader.Allocate();
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            m_BtnContinue.gameObject.SetActive(true);
            m_CurrentDay = SignSystem.S.weekSignState.signAbleIndex;
            // Index 0 gives 7 rows and index 6 gives 1. Cell i shows day i + 1 + m_CurrentDay, so
            // row 0 is always today's entry.
            int listcount = 7 - m_CurrentDay;
            m_Listview.SetDataCount(listcount);
            m_Listview.GetComponent<ScrollRect>().vertical = false;
        }

        protected override void OnClose()
        {
            base.OnClose();
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }

        void OnClickClose()
        {
            // Closing signs today and grants its coins while today is unsigned, so skipping the
            // animation still gives the reward, and only once.
            GetCurrentReward();
            HideSelfWithAnim();
        }
        void OnClickContinue()
        {
            m_BtnContinue.gameObject.SetActive(false);
            PlayRewardAnim();
        }

        void GetCurrentReward()
        {
            if (!SignSystem.S.weekSignState.isSignAble)
            {
                return;
            }
            // Sign() runs before the reward is paid. The day logged and paid is m_CurrentDay + 1,
            // as read when the panel opened.
            SignSystem.S.weekSignState.Sign();
            DataAnalysisMgr.S.CustomEvent("SignDay", (1 + m_CurrentDay).ToString());
            GetReward(TDSignTable.GetData(1 + m_CurrentDay));
        }

        void PlayRewardAnim()
        {
            // Cell 0 is today's entry; its animation ends by calling OnClickClose.
            var prefeb = m_Listview.GetCellRootByIndex(0).gameObject.GetComponent<SignPrefeb>();
            if (prefeb != null)
            {
                prefeb.ShowGetAnim(OnClickClose);
            }
        }

        private void OnCellRenderer(Transform root, int index)
        {
            root.GetComponent<SignPrefeb>().SetData(m_Loader, this, TDSignTable.GetData(index + 1 + m_CurrentDay));
        }

        public void GetRewardByItem(SignPrefeb prefeb)
        {
            var currentprefeb = m_Listview.GetCellRootByIndex(0).gameObject.GetComponent<SignPrefeb>();
            // Only a click on today's cell starts the reward; clicks on later days do nothing.
            if (currentprefeb == prefeb)
            {
                OnClickContinue();
            }
        }

        public void GetReward(TDSign data)
        {
            PlayerInfoMgr.AddTokens(data.num);
        }
    }
}
