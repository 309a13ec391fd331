namespace SydaTia.Game
{
    /// <summary>
    /// States of MyClient's socket thread.
    /// </summary>
    public enum netState
    {
        None,
        ToConnect,
        Connected,
        ToDisconnect,
        DisConnected,
    }
}
