namespace SydaTia.Game
{
    /// <summary>
    /// Game events sent through the framework's EventSystem. Values start at 10000 so they never
    /// meet the framework's EngineEventID and SDKEventID keys.
    /// </summary>
    public enum EventID
    {
        OnLoginGuest = 10000,
        OnClickAdd,
        OnCashsAdd,
        OnTokensAdd,
        MoneyNotEnough,
        OnNoTokens,
        OnClickRewardChange,
        OnGetScratch,
        OnCanScratch,
        OnCenterItemChange,
        OnFreeChriGameCountChange,
        OnHandleItemLotteryTicket,
        OnIsOpenRulePanel,
        OnRefreshLogout,
        OnTaskAdd,
        OnBossCatch,
        OnBossMiss,
    }
}
