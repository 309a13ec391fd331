namespace SydaTia.Game
{
    /// <summary>
    /// Handler of one server message, called through reflection with exactly one argument.
    /// </summary>
    public delegate void GameMsgFunc<T>(T msg);
}
