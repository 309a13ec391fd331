namespace SydaTia.Game
{
    /// <summary>
    /// The page CommonPopPanel shows, passed as its args[1].
    /// </summary>
    public enum PopType
    {
        Reward,
        PlayTips,
        DailyLogin,
        CommonPlayTips,
        CommonTip,
    }
}
