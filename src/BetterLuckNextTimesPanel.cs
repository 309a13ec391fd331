/*
 * Shows the losing result of a ticket raffle. It is opened with a ListItemBase in args[0] and
 * fills two texts from that item's ticket style. Continue hands the same item on to
 * SlotItemTicketPanel. Close resets that style's ticket state to Normal and ends the item's event.
 * Either button starts the hide animation, and OnPanelHideComplete then closes the panel.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class BetterLuckNextTimesPanel : AbstractAnimPanel
    {
        [SerializeField] private Button m_BtnContinue;
        [SerializeField] private Button m_BtnClose;
        [SerializeField] private Text m_TxtDesc;
        [SerializeField] private Text m_TxtCongraDesc;
        
        private ItemShowStyle m_ItemShowStyle;
        private ListItemBase listItemBase;

        private int m_TicketNum; //当前抽奖券的数量

        protected override void OnUIInit()
        {
            base.OnUIInit();
            
            m_BtnContinue.onClick.AddListener(() =>
            {
                AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
                HideSelfWithAnim();
                // The stored list item is passed on, so the ticket panel opens for the same entry
                // that opened this one.
                UIMgr.S.OpenPanel(UIID.SlotItemTicketPanel, listItemBase);
            });
            
            m_BtnClose.onClick.AddListener(() =>
            {
                AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
                HandleCloseSelfPanel();
            });
        }

        protected override void OnOpen()
        {
            base.OnOpen();
        }

        protected override void OnPanelOpen(params object[] args)
        {
            // args[0] must be a ListItemBase; nothing here checks the array's length or for null.
            listItemBase = (ListItemBase)args[0];
            HandlePanelShow(listItemBase.ItemShowStyle);
            DataAnalysisMgr.S.CustomEvent("Num_Raf_Free_End", null);
        }

        private void HandlePanelShow(ItemShowStyle itemShowStyle)
        {
            m_ItemShowStyle = itemShowStyle;
            // ItemTicketOne shows a prize of 50 and every other style shows 100. For example,
            // ItemTicketTwo writes the currency symbol followed by 100, formatted through
            // Convert2CurrencyFormat(3).
            int priceNum = m_ItemShowStyle == ItemShowStyle.ItemTicketOne ? 50 : 100;
            m_TxtDesc.text = string.Format(TDLanguageTable.Get("Raffle_Result_Des_1"), string.Format("{0}{1}",GameplayMgr.Instance.m_StrDollerSymbol,priceNum.ToString().Convert2CurrencyFormat(3)));
            // A random TDName row supplies the name shown in the second text, next to the same
            // prize number and yesterday's date string.
            TDName tdNamePlayer = TDNameTable.dataList[UnityEngine.Random.Range(0, TDNameTable.count)];
            string strName = TDNameTable.GetRandomName(tdNamePlayer);
            m_TxtCongraDesc.text = string.Format(TDLanguageTable.Get("Raffle_Result_Des_2"), strName,priceNum,UtilTools.GetYesterdayMonthStrDay());
        }


        void HandleCloseSelfPanel()
        {
            // The style stored by HandlePanelShow decides which ticket slot goes back to Normal,
            // before the item's event is ended and the panel hides.
            if (m_ItemShowStyle == ItemShowStyle.ItemTicketOne)
            {
                GameData.data.m_ItemContentDate.Change50TicketState(ItemTicketState.Normal);
            }
            else
            {
                GameData.data.m_ItemContentDate.Change100TicketState(ItemTicketState.Normal);
            }
            listItemBase.HandleEventEnd();
            HideSelfWithAnim();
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

        protected override void BeforDestroy()
        {
            m_BtnContinue.onClick.RemoveAllListeners();
            m_BtnClose.onClick.RemoveAllListeners();
        }
        
    }
}
