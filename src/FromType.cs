namespace SydaTia.Game
{
    /// <summary>
    /// Source of a statement; its name is shown in the records list.
    /// </summary>
    public enum FromType
    {
        Scratch,
        Roulette,
        Surprise,
    }
}
