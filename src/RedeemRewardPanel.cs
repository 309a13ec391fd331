/*
 * Lists redeemable rewards in two list views, one of token rewards and one of click-reward cards,
 * with bottom buttons that switch between them. The bottom buttons are wired by reflection: a
 * button named X calls the public method OnClickXBtn if this class has one. When the show
 * animation completes, the token list is filled from TDRewardTable and the card list gets one cell
 * per type from TDClickRewardTable, and then the clicks tab is selected. HandleBtnEvent moves the
 * list not in use far off-screen and marks the matching bottom button selected.
 */
using Ixberex;
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class RedeemRewardPanel : AbstractAnimPanel
    {
        [SerializeField]
        private Button m_BtnBack;
        [SerializeField]
        private IUListView m_ListView;
        [SerializeField]
        private IUListView m_ListViewCards;
        private List<TDReward> m_RewardData;
        [SerializeField]
        private GamingBottomBtn[] m_GamingBottomBtn;


        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_BtnBack.onClick.AddListener(OnClickBack);
            m_ListView.SetCellRenderer(OnCellRenderer);
            m_ListViewCards.SetCellRenderer(OnCardCellRenderer);

            for (int i = 0; i < m_GamingBottomBtn.Length; i++)
            {
                // GetMethod with only a name finds public methods, so OnClickClicksBtn and
                // OnClickTokensBtn must stay public to serve buttons named "Clicks" and "Tokens";
                // a name with no matching method leaves that button without a listener.
                MethodInfo method = GetType().GetMethod(string.Format("OnClick{0}Btn", m_GamingBottomBtn[i].name));
                if (method != null)
                {
                    m_GamingBottomBtn[i].Btn.onClick.AddListener(() =>
                    {
                        // method is declared inside the loop body, so each lambda captures its own
                        // MethodInfo and not the last one found.
                        method.Invoke(this, null);
                    });
                }
            }
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            OpenDependPanel(UIID.BottomInfoPanel);
        }

        protected override void OnPanelShowComplete()
        {
            base.OnPanelShowComplete();
            m_ListView.SetDataCount(0);
            GetReward();
        }

        private void GetReward()
        {
            // The table's list is kept as is, and cell rendering reads from it by the index the
            // list view passes.
            m_RewardData = TDRewardTable.dataList;
            m_ListView.SetDataCount(m_RewardData.Count);
            GetRewardInitCard();
        }

        private void GetRewardInitCard()
        {
           
            int maxType = TDClickRewardTable.GetmaxType();
            // OnCardCellRenderer numbers card cells from 1, so maxType cells cover types 1 through
            // maxType.
            m_ListViewCards.SetDataCount(maxType);
            // Each time the lists are filled the clicks tab ends up selected.
            OnClickClicksBtn();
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

        private void OnClickBack()
        {
            HideSelfWithAnim();
        }
        private void OnCellRenderer(Transform root, int index)
        {
            root.GetComponent<RedeemRewardPrefeb>().SetData(m_RewardData[index], this);
        }

        private void OnCardCellRenderer(Transform root, int index)
        {
            root.GetComponent<CardsRewardPrefeb>().SetData(index + 1, this);
        }

        public override BackKeyCodeResult OnBackKeyDown()
        {
            this.HideSelfWithAnim();
            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }


        public void HandleBtnEvent(BtnType btnType)
        {
            // A value of -10000 puts a list off-screen while it stays active; for eClicks the card
            // list sits at x=0 and the token list at x=-10000.
            m_ListView.transform.SetLocalX(btnType == BtnType.eTockens ? 0 : -10000);
            m_ListViewCards.transform.SetLocalX(btnType == BtnType.eClicks ? 0 : -10000);
            for (int i = 0; i < m_GamingBottomBtn.Length; i++)
            {
                // The order of m_GamingBottomBtn must match BtnType's integer values, since the
                // button at index (int)btnType is the one marked selected.
                m_GamingBottomBtn[i].SetSelect(i == (int)btnType);
            }
        }

        public void OnClickClicksBtn()
        {
            this.HandleBtnEvent(BtnType.eClicks);
        }
        public void OnClickTokensBtn()
        {
            this.HandleBtnEvent(BtnType.eTockens);
        }
    }

   
}
