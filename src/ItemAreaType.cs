namespace SydaTia.Game
{
    /// <summary>
    /// List areas, one-based: area N is row N-1 of GameData's saved item lists.
    /// </summary>
    public enum ItemAreaType
    {
        ScratchArea = 1,
        SmallGameArea,
        LuckySpinArea,
        LottoArea,
    }
}
