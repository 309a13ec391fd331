namespace SydaTia.Game
{
    /// <summary>
    /// Client message numbers; MyServer reads the first four characters of a message as one.
    /// </summary>
    public enum ClientMsgType
    {
        CS_Token = 1001,
    }
}
