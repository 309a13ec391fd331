namespace SydaTia.Game
{
    /// <summary>
    /// RedeemRewardPanel's tabs, in the order of its bottom buttons (m_GamingBottomBtn).
    /// </summary>
    public enum BtnType
    {
        eTockens = 0,
        eClicks = 1,
    }
}
