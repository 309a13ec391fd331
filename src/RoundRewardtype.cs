namespace SydaTia.Game
{
    /// <summary>
    /// Reward kind of a wheel slice, compared with TDWheel.type; any other type pays tokens.
    /// </summary>
    public enum RoundRewardtype
    {
        cash = 1,
    }
}
