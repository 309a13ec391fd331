namespace SydaTia.Game
{
    /// <summary>
    /// Imported with "using static" by LoadingPanel, which calls nothing from it yet.
    /// </summary>
    public static class GameHelper
    {
    }
}
