namespace SydaTia.Game
{
    /// <summary>
    /// What the next tap on the main screen drops.
    /// </summary>
    public enum MoneyType
    {
        Normal,
        Scratch,
    }
}
