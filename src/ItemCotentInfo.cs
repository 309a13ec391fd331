namespace SydaTia.Game
{
    /// <summary>
    /// One saved list item: its TDItemScratch id and its ItemShowStyle as a byte.
    /// </summary>
    public class ItemCotentInfo
    {
        public int ItemId;
        public byte m_byteShowStyle;
    }
}
