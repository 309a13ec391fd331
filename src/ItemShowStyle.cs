namespace SydaTia.Game
{
    /// <summary>
    /// How a list item is shown and which pooled prefab it uses. Stored as a byte in the saved
    /// item lists and compared with TDItemScratch.showStyle, so the table uses these numbers.
    /// </summary>
    public enum ItemShowStyle
    {
        ItemBannerSmall = 1,
        ItemBannerBig,
        ItemTicketOne,
        ItemTicketTwo,
        ItemFreeToken,
        ItemLotteryTicket,
        ItemEveryDay,
        ItemSpread,
        ItemLuckySpin,
        ItemAdBig,
        ItemAdShowCD,
        ItemGrandTotal,
        ItemCommon,
        ItemFlopCard,
    }
}
