namespace SydaTia.Game
{
    /// <summary>
    /// Animations of the catch game's player.
    /// </summary>
    public enum CatchPlayerAnim
    {
        idle,
        run,
    }
}
