namespace SydaTia.Game
{
    /// <summary>
    /// Reward kind of a wheel slice, compared with TDWheel.type.
    /// </summary>
    public enum RoundRewardtype
    {
        token = 0,
        cash = 1,
    }
}
