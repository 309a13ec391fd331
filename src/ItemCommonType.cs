namespace SydaTia.Game
{
    /// <summary>
    /// What a common list item opens.
    /// </summary>
    public enum ItemCommonType : byte
    {
        GoldPop = 0,
    }
}
