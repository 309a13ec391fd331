namespace SydaTia.Game
{
    /// <summary>
    /// Raffle ticket item states, saved as an int in m_50TicketState and m_100TicketState.
    /// </summary>
    public enum ItemTicketState
    {
        Normal = 0,
        LeftDayRevealNow,
        GetMoreTickets,
        CountDown,
    }
}
