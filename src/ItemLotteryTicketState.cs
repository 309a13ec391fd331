namespace SydaTia.Game
{
    /// <summary>
    /// Lottery ticket state, saved as an int: LottoNumberPanel opens the pick panel in state 1
    /// (Normal) and LottoPickPanel treats 3 as RevealNow.
    /// </summary>
    public enum ItemLotteryTicketState
    {
        Normal = 1,
        LottoResultIn = 2,
        RevealNow = 3,
    }
}
