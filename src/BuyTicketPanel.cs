/*
 * Lets the player buy raffle tickets of one style with tokens. OnPanelOpen takes a ListItemBase,
 * and HandlePanelShow sets the token price per ticket and the icon from its style. OnInitTicketNum
 * then resets the chosen count to 1 or 0, depending on whether the tokens cover one ticket. Every
 * change of the count goes through SetTicketNumShow, which redraws the plus and minus buttons, the
 * cost text and the count text together. Buying deducts tokens, adds the tickets to the saved sum
 * and then resets the count.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class BuyTicketPanel : AbstractAnimPanel
    {
        [SerializeField] private Button m_BtnAddTicket;
        [SerializeField] private Button m_BtnDeceaseTicket;
        [SerializeField] private Button m_BtnBuyTicket;
        [SerializeField] private Button m_BtnClose;
        [SerializeField] private Image m_ImgticketLogo;
        [SerializeField] private Image m_ImgAddTicket;
        [SerializeField] private Image m_ImgDeceaseTicket;

        [SerializeField] private Text m_TxtTicketNum;
        [SerializeField] private Text m_TxtTokenCost;
        [SerializeField] private Text m_TxtDesc;

        private ItemShowStyle m_CurItemShowStyle;
        private ListItemBase m_CurListItemBase;
        
        private int m_BuyTicketNum; //选中抽奖券的数量
        /// <summary>
        /// Tokens per ticket. HandlePanelShow sets it to 1000 for ItemTicketOne and 5000 for the
        /// other style, so this initial value only holds until the panel is first shown.
        /// </summary>
        private int m_BuyTicketRatio = 1000;  //选中抽奖券金币兑换金额
        
        private Color m_ColorGray = new Color(0.6f,0.6f,0.6f,1f);
        private Color m_ColorNature = new Color(1,1,1,1f);
        
        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_BtnAddTicket.onClick.AddListener(() =>
            {
                AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
                
                // The count itself is not capped here. SetTicketNumShow disables this button once
                // one more ticket would cost more than the tokens held.
                m_BuyTicketNum += 1;
                SetTicketNumShow(m_BuyTicketNum);
            });
            
            m_BtnDeceaseTicket.onClick.AddListener(() =>
            {
                AudioMgr.S.PlaySound(SoundButton.defaultClickSound);

                m_BuyTicketNum -= 1;
                SetTicketNumShow(m_BuyTicketNum);
            });
            
            m_BtnBuyTicket.onClick.AddListener(() =>
            {
                AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
                //Coints 扣除
                if (PlayerInfoMgr.AddTokens(-m_BuyTicketRatio * m_BuyTicketNum))
                {
                    // The bought tickets join the saved count of their style, as GetTicketPanel's do.
                    GameCommonDate commonDate = GameData.data.m_GameCommonDate;
                    // This only runs when AddTokens, given the negative cost, returned true; for
                    // example, 3 tickets at 5000 pass -15000. The tickets go to the saved sum of
                    // the style the panel was opened with.
                    if (m_CurItemShowStyle == ItemShowStyle.ItemTicketOne)
                    {
                        commonDate.SetPlayerTicket50Sum(commonDate.m_PlayerTicket50Sum + m_BuyTicketNum);
                    }
                    else
                    {
                        commonDate.SetPlayerTicket100Sum(commonDate.m_PlayerTicket100Sum + m_BuyTicketNum);
                    }
                }
                // Runs whether or not the purchase went through. It resets the count to 1 or 0
                // against the new token balance and redraws the buttons.
                OnInitTicketNum();
            });
            m_BtnClose.onClick.AddListener(() =>
            {
                AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
                ImediateHideSelfWithAnim();
            });
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            OpenDependPanel(UIID.BottomInfoPanel);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            m_CurListItemBase = (ListItemBase)args[0];
            HandlePanelShow(m_CurListItemBase.ItemShowStyle);
        }

        private void HandlePanelShow(ItemShowStyle itemShowStyle)
        {
            m_CurItemShowStyle = itemShowStyle;
            m_BuyTicketNum = 0; //抽奖券默认值
            
            int priceNum = 0;
            if (m_CurItemShowStyle == ItemShowStyle.ItemTicketOne)
            {
                m_BuyTicketRatio = 1000;
                m_ImgticketLogo.sprite = GameplayMgr.Instance.ResLoader.FindSprite("RedeemSpritesData", "ui_ticket_6");
                priceNum = 50;
            }
            else
            {
                m_BuyTicketRatio = 5000;
                m_ImgticketLogo.sprite = GameplayMgr.Instance.ResLoader.FindSprite("RedeemSpritesData", "ui_ticket_7");
                // priceNum is only the amount written into the description, not the token cost:
                // for the second style the text shows 1000 while each ticket costs 5000 tokens.
                priceNum = 1000;
            }
            // Resizes the Image to the sprite just loaded, since both ticket icons share this one
            // Image.
            m_ImgticketLogo.SetNativeSize();

            string judgeNum = string.Format("{0}{1}",GameplayMgr.Instance.m_StrDollerSymbol, priceNum.ToString().Convert2CurrencyFormat(3));
            // The same formatted amount fills both placeholders of the Raffle_Tips_Des_3 text.
            m_TxtDesc.text = string.Format(TDLanguageTable.Get("Raffle_Tips_Des_3"), judgeNum, judgeNum);
            OnInitTicketNum();
        }
        
        void OnInitTicketNum()
        {
            // Starts at one ticket when the tokens cover one, otherwise zero. For example, 4999
            // tokens at a ratio of 5000 give 0, which disables the buy button; the chosen count is
            // also logged.
            m_BuyTicketNum = GameData.data.GetTokens() >= m_BuyTicketRatio ? 1 : 0;
            DataAnalysisMgr.S.CustomEvent("Num_Raf_Buy", m_BuyTicketNum.ToString());
            SetTicketNumShow(m_BuyTicketNum);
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
        
        private void ImediateHideSelfWithAnim()
        {
            HideSelfWithAnim();
        }

        private void SetAddDecreaseBtnEnable(int curTicketSum)  //设置增加与减少按钮切换状态
        {
            //减到1不能再减
            bool result = curTicketSum <= 1 ? true : false;
            // Minus is greyed at a count of 1 or below, so it cannot take the count under 1. A
            // count of 0 set by OnInitTicketNum also shows it disabled.
            m_ImgDeceaseTicket.sprite = GameplayMgr.Instance.ResLoader.FindSprite("RedeemSpritesData",result ? "ui-redeem-bg" : "ui-redeem-bottun");
            m_ImgDeceaseTicket.color = result ? m_ColorGray : m_ColorNature;
            // Only the Button's enabled flag is cleared; the swapped sprite and grey colour are
            // what show the disabled state.
            m_BtnDeceaseTicket.enabled = !result;
            //加到买不起不能再加
            result = (curTicketSum + 1) * m_BuyTicketRatio > GameData.data.GetTokens();
            // Plus is greyed when one more ticket would cost more than the tokens held. For
            // example, a count of 2 at 1000 with 2500 tokens gives 3000 > 2500.
            m_ImgAddTicket.sprite = GameplayMgr.Instance.ResLoader.FindSprite("RedeemSpritesData",result ? "ui-redeem-bg" : "ui-redeem-bottun");
            m_ImgAddTicket.color = result ? m_ColorGray : m_ColorNature;
            m_BtnAddTicket.enabled = !result;
            
            // Buying needs at least one ticket selected.
            m_BtnBuyTicket.interactable = curTicketSum == 0 ? false : true;
        }
        
        private void SetTokenCostShow(int sum)  //设置金币消耗显示
        {
            m_TxtTokenCost.text = sum.ToString().Convert2CurrencyFormat(3);
        }
        
        private void SetTicketNumShow(int sum)          //设置抽奖券显示
        {
            SetAddDecreaseBtnEnable(sum);
            // The cost shown is the per-ticket ratio times the count; for example, 3 at 5000 shows
            // 15000 passed through Convert2CurrencyFormat(3).
            SetTokenCostShow(m_BuyTicketRatio * sum);
            m_TxtTicketNum.text = string.Format("{0}{1}",sum," TICEKT");
        }
    }
}
