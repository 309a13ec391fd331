namespace SydaTia.Game
{
    /// <summary>
    /// States of MyClient's socket thread.
    /// </summary>
    public enum netState
    {
        None,
        ToConnect,
        Connecting,
        Connected,
        ToDisconnect,
        DisConnected,
    }
}
