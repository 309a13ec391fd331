namespace SydaTia.Game
{
    /// <summary>
    /// A plain list card: on tap it opens its screen through ListItemBase's default click. Every
    /// show style without a card class of its own uses it.
    /// </summary>
    public class ItemBanner : ListItemBase
    {
    }
}
