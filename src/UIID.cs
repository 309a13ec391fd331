namespace SydaTia.Game
{
    /// <summary>
    /// Panel ids. The ids from LogoPanel to LogoutPanel are registered in UIDataModule, in its
    /// order; the ids after them are named by the code but registered by nothing, so opening one
    /// only logs that. Values start at 10000, clear of the framework's EngineUI and SDKUI ids.
    /// </summary>
    public enum UIID
    {
        LogoPanel = 10000,
        UIClipPanel,
        GuideSpineHandPanel,
        GuideWordsPanel,
        TempGuidePanel,
        WorldUIPanel,
        LoadingPanel,
        GamingPanel,
        ScratchPanel,
        LeftPanel,
        FreeTokensPanel,
        RedeemCashPanel,
        RedeemRewardPanel,
        SpinTicketPanel,
        GetTicketPanel,
        WaittingPanel,
        CommonPopPanel,
        RankPanel,
        RulePanel,
        BottomInfoPanel,
        RedeemRewardDetialPanel,
        SignPanel,
        LottoPickPanel,
        LottoNumberPanel,
        WheelPanel,
        BuyTicketPanel,
        RatePanel,
        AccountPanel,
        RecordPanel,
        SigninPanel,
        GameSettingPanel,
        InvitePanel,
        CatchGoldPanel,
        CatchGoldPopPanel,
        FlopGamePanel,
        FlopVideoPopPanel,
        FlopStartPopPanel,
        MainGamePanel,
        EarnMorePanel,
        LogoutPanel,
        ADHelpPanel,
        EmailPanel,
        FBPhotoScreen,
        GoldAni,
        ItemLuckySpinPanel,
        RafflePanel_G2,
        SlotItemTicketPanel,
        UIActivityIcon,
    }
}
