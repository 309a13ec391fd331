/*
 * Shows a raffle ticket win in two stages kept in m_TicketPanelState. Opening from a ListItemBase
 * shows the Congratulation stage with the basic win count. Continue then opens SpinTicketPanel on
 * top, passing this panel, and the spin calls the public HandlePanelPro(int) with its multiplier.
 * That call switches to TicketEntered, adds the won tickets to the saved sum for the item's style
 * and shows the new total. The next Continue sets the item's ticket state, hides this panel and
 * ends the item's event.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class GetTicketPanel : AbstractAnimPanel
    {
        [SerializeField] private Button m_BtnContinue; 
        [SerializeField] private Text m_TxtTicketNum;   //抽奖券数量显示
        [SerializeField] private Text m_TxtTicketEnter;  //进入抽奖弹框的抽奖券数量显示
        [SerializeField] private Text m_TxtTitle;
        [SerializeField] private Image m_ImgTicketIcon; 

        private ItemShowStyle m_CurItemShowStyle;
        private TicketPanelState m_TicketPanelState;
        private ListItemBase m_ListItemBase;
        
        private int m_TicketNum;
        /// <summary>
        /// Base number of tickets a win gives. It is reset to 1 on every open and multiplied by the
        /// spin bonus, so a bonus of 5 enters 5 tickets.
        /// </summary>
        public int m_WinBasicTicketSum = 1;
        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_BtnContinue.onClick.AddListener(OnClickContinue);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            m_ListItemBase = (ListItemBase) args[0];
            m_WinBasicTicketSum = 1;
            HandlePanelPro(m_ListItemBase.ItemShowStyle,TicketPanelState.Congratulation);
        }

        //单次转盘结算以后的展示玩法
        public void HandlePanelPro(int bouns)
        {
            // Needs OnPanelOpen to have run first, since it reads the style from the stored list
            // item.
            HandlePanelPro(m_ListItemBase.ItemShowStyle,TicketPanelState.TicketEntered,bouns*m_WinBasicTicketSum);
        }
        
        private void HandlePanelPro(ItemShowStyle itemShowStyle,TicketPanelState ticketPanelState,int enterTicket = 0)
        {
            m_CurItemShowStyle = itemShowStyle;
            m_TicketPanelState = ticketPanelState;
            string iconName = m_CurItemShowStyle == ItemShowStyle.ItemTicketOne ? "ui_ticket_1" : "ui_ticket_2";
            m_ImgTicketIcon.sprite = GameplayMgr.Instance.ResLoader.FindSprite("LottyTicketSpritesData", iconName);
            switch (m_TicketPanelState)
            {
                case TicketPanelState.Congratulation:
                    SetTitle(TDLanguageTable.Get("Raffle_Show_Title_1"));
                    SetTxtTicketEnter(false);
                    SetTicketNum(string.Format(TDLanguageTable.Get("Raffle_Show_Des_1"),m_WinBasicTicketSum));
                    break;
                case TicketPanelState.TicketEntered:
                    SetTitle(TDLanguageTable.Get("Raffle_Show_Title_2"));
                    SetTxtTicketEnter(true);
                    //得更新抽奖券数量
                    int temNum = 0;
                    if (m_CurItemShowStyle == ItemShowStyle.ItemTicketOne)
                    {
                        int saveValue = GameData.data.m_GameCommonDate.m_PlayerTicket50Sum;
                        // A negative saved sum counts as zero before the new tickets are added.
                        // For example, a saved -2 plus 4 entered stores 4, not 2.
                        saveValue = saveValue < 0 ? 0 : saveValue;
                        temNum = saveValue + enterTicket;
                        GameData.data.m_GameCommonDate.SetPlayerTicket50Sum(temNum);
                    }
                    else
                    {
                        int saveValue = GameData.data.m_GameCommonDate.m_PlayerTicket100Sum;
                        saveValue = saveValue < 0 ? 0 : saveValue;
                        temNum = saveValue + enterTicket;
                        GameData.data.m_GameCommonDate.SetPlayerTicket100Sum(temNum);
                    }
                    // The first text shows the tickets just entered; the second shows the stored
                    // total after adding them.
                    SetTicketNum(string.Format(TDLanguageTable.Get("Raffle_Show_Des_2"),enterTicket));
                    SetTicketEnter(string.Format(TDLanguageTable.Get("Raffle_Show_Des_3"), temNum));
                    break;
            }
            
        }


        private void SetTxtTicketEnter(bool isActive)
        {
            // SetActive is called only when the active state actually changes.
            if (m_TxtTicketEnter.gameObject.activeSelf != isActive)
            {
                m_TxtTicketEnter.gameObject.SetActive(isActive);
            }
        }
        protected override void OnOpen()
        {
            base.OnOpen();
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

        void OnClickContinue()
        {
            AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
            if (m_TicketPanelState == TicketPanelState.Congratulation)
            {
                // This panel is passed as an argument so the spin panel can report its result back
                // through HandlePanelPro.
                UIMgr.S.OpenTopPanel(UIID.SpinTicketPanel, null, this);
            }
            else
            {
                // After tickets are entered, the 50 style moves to GetMoreTickets and the 100
                // style to CountDown. Any other style only logs a warning, but the panel still
                // hides and the event still ends.
                switch (m_ListItemBase.ItemShowStyle)
                {
                    case ItemShowStyle.ItemTicketOne:
                        GameData.data.m_ItemContentDate.Change50TicketState(ItemTicketState.GetMoreTickets);
                        break;
                    case ItemShowStyle.ItemTicketTwo:
                        GameData.data.m_ItemContentDate.Change100TicketState(ItemTicketState.CountDown);
                        break;
                    default:
                        Log.w("m_ListItemBase.ItemShowStyle  = " + m_ListItemBase.ItemShowStyle);
                        break;
                }

                HideSelfWithAnim();
                m_ListItemBase.HandleEventEnd();  
            }
        }


        private void SetTicketNum(string str)
        {
            m_TxtTicketNum.text = str;
        }

        private void SetTitle(string str)
        {
            m_TxtTitle.text = str;
        }

        private void SetTicketEnter(string str)
        {
            m_TxtTicketEnter.text = str;
        }

        protected override void BeforDestroy()
        {
            m_BtnContinue.onClick.RemoveAllListeners();
        }
    }
}
