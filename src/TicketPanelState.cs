namespace SydaTia.Game
{
    /// <summary>
    /// Pages of GetTicketPanel.
    /// </summary>
    public enum TicketPanelState
    {
        Congratulation,
        TicketEntered,
    }
}
