/*
 * Routes a tapped list item to the panel or ad that matches its show style. HandleScratchEvent
 * switches on ItemShowStyle: the banner styles first try an interstitial through ShowAD, and the
 * free-token style plays a reward ad whose result comes back to OnAdFinishedEvent. Lottery, ticket
 * and common items choose their panel from further saved or per-item state. Styles without a case,
 * and ItemAdShowCD, do nothing.
 */
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class ScratchPanelOpenMgr : TSingleton<ScratchPanelOpenMgr>
    {
        /// <summary>
        /// The ad is shown only when all three conditions hold: more than 5 scratches in total,
        /// today's count a multiple of 3 (0 included), and the Reward0 interface ready. Totals of 6
        /// and 3 pass, while 6 and 4 do not. The request forces the show under placement Inter.
        /// </summary>
        void ShowAD()
        {
            if (DataClassHandler<GameData>.data.m_RecordDate.m_ScratchTotal > 5
                && DataClassHandler<GameData>.data.m_RecordDate.m_ScratchToday % 3 == 0
                && TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady)
            {
                AdDisplayer.Builder()
                    .SetForceShow(true)
                    .SetPlacementID("Inter")
                    .Show("Scratch");
            }
        }

        public void HandleScratchEvent(ListItemBase listItemBase)
        {
            switch (listItemBase.ItemShowStyle)
            {
                case ItemShowStyle.ItemBannerBig:
                    // ShowAD runs before the panel opens, and the panel opens whether or not an ad
                    // was shown.
                    ShowAD();
                    TMonoSingleton<UIMgr>.S.OpenPanel(UIID.ScratchPanel, listItemBase);
                    break;
                case ItemShowStyle.ItemBannerSmall:
                    ShowAD();
                    TMonoSingleton<UIMgr>.S.OpenPanel(UIID.ScratchPanel, listItemBase);
                    break;
                case ItemShowStyle.ItemFreeToken:
                    // When no ad is ready, the player gets the localized Common_No_Ad message and
                    // no tokens; the reward itself is only granted later, in OnAdFinishedEvent.
                    if (TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady)
                    {
                        AdDisplayer.Builder()
                            .SetOnAdShowResultCallback(OnAdFinishedEvent)
                            .SetForceShow(true)
                            .SetPlacementID("Reward")
                            .Show("FreeTokenInGaming");
                    }
                    else
                    {
                        TSingleton<FloatMessage>.S.ShowMsg(TDLanguageTable.Get("Common_No_Ad"));
                    }
                    break;
                case ItemShowStyle.ItemEveryDay:
                    TMonoSingleton<UIMgr>.S.OpenPanel(UIID.ScratchPanel, listItemBase);
                    break;
                case ItemShowStyle.ItemGrandTotal:
                    TMonoSingleton<UIMgr>.S.OpenPanel(UIID.ScratchPanel, listItemBase);
                    break;
                case ItemShowStyle.ItemSpread:
                    TMonoSingleton<UIMgr>.S.OpenPanel(UIID.ScratchPanel, listItemBase);
                    break;
                case ItemShowStyle.ItemLotteryTicket:
                    // The saved lottery state is stored as a raw value and cast here. Normal opens
                    // the pick panel, and every other value opens the number panel.
                    var itemLotteryTicketState = (ItemLotteryTicketState)DataClassHandler<GameData>.data.m_ItemContentDate.m_ItemLotteryTicketState;
                    switch (itemLotteryTicketState)
                    {
                        case ItemLotteryTicketState.Normal:
                            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.LottoPickPanel, listItemBase);
                            break;
                        default:
                            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.LottoNumberPanel, listItemBase);
                            break;
                    }
                    break;
                case ItemShowStyle.ItemTicketOne:
                    // The cast expects this style to come with an ItemTicket instance.
                    switch (((ItemTicket)listItemBase).GetItemTicketState)
                    {
                        case ItemTicketState.Normal:
                            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.GetTicketPanel, listItemBase);
                            break;
                        // No panel opens in this state.
                        case ItemTicketState.LeftDayRevealNow:
                            break;
                        case ItemTicketState.GetMoreTickets:
                            // BuyTicketPanel gets null first and the item second, unlike the other
                            // panels opened here.
                            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.BuyTicketPanel, null, listItemBase);
                            break;
                        // For ticket one, CountDown also lands here and is only logged.
                        default:
                            Log.e("ItemShowStyle.ItemTicketOne  ItemShowStyle.ItemTicketOne  ItemShowStyle.ItemTicketOne");
                            break;
                    }
                    break;
                case ItemShowStyle.ItemTicketTwo:
                    switch (((ItemTicket)listItemBase).GetItemTicketState)
                    {
                        case ItemTicketState.Normal:
                            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.GetTicketPanel, listItemBase);
                            break;
                        case ItemTicketState.LeftDayRevealNow:
                            break;
                        case ItemTicketState.CountDown:
                        // For ticket two, CountDown is handled the same way as GetMoreTickets.
                        case ItemTicketState.GetMoreTickets:
                            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.BuyTicketPanel, null, listItemBase);
                            break;
                        default:
                            Log.e("————————————");
                            break;
                    }
                    break;
                case ItemShowStyle.ItemLuckySpin:
                    TMonoSingleton<UIMgr>.S.OpenPanel(UIID.ItemLuckySpinPanel, listItemBase);
                    break;
                case ItemShowStyle.ItemCommon:
                    ItemCommonBase i = listItemBase as ItemCommonBase;
                    // The type is narrowed to byte before it becomes an ItemCommonType. Only
                    // GoldPop opens a panel, and every other value is logged.
                    var itemCommonType = (ItemCommonType)(byte)i.CurItemCommonType;
                    switch (itemCommonType)
                    {
                        case ItemCommonType.GoldPop:
                            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.CatchGoldPopPanel);
                            break;
                        default:
                            Log.e(" ~~~~~~~ ");
                            break;
                    }
                    break;
                case ItemShowStyle.ItemAdBig:
                    TMonoSingleton<UIMgr>.S.OpenPanel(UIID.ScratchPanel, listItemBase);
                    break;
                case ItemShowStyle.ItemAdShowCD:
                    break;
                case ItemShowStyle.ItemFlopCard:
                    TMonoSingleton<UIMgr>.S.OpenPanel(UIID.FlopStartPopPanel);
                    break;
                default:
                    break;
            }
        }

        void OnAdFinishedEvent(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            // Tokens are granted only when the ad both showed and reported a reward. AddTokens
            // with a positive 1000 cannot be refused.
            if (isShowSuccess && isRewardSuccess)
            {
                PlayerInfoMgr.AddTokens(1000);

                AbstractPanel panel = TMonoSingleton<UIMgr>.S.FindPanel(UIID.GamingPanel);
                // The reward popup opens only while GamingPanel exists, and it gets that panel,
                // PopType.Reward, 1000 and 0 as arguments; the tokens are added either way.
                if (panel != null)
                {
                    TMonoSingleton<UIMgr>.S.OpenPanel(UIID.CommonPopPanel, panel, PopType.Reward, 1000, 0, null, false);
                }
            }
        }
    }
}
