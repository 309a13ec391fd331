namespace SydaTia.Game
{
    /// <summary>
    /// Which rules RulePanel shows.
    /// </summary>
    public enum RuleType
    {
        Scratch,
        Lotto,
        Wheel,
    }
}
