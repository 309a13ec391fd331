namespace SydaTia.Game
{
    /// <summary>
    /// Server message kinds; MyServer writes the name in front of the data.
    /// </summary>
    public enum ServerMsgType
    {
        SC_Data = 2001,
    }
}
