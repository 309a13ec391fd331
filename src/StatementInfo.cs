namespace SydaTia.Game
{
    /// <summary>
    /// One line of the records: when, from where, and the cash and tokens it brought or cost.
    /// </summary>
    public class StatementInfo
    {
        public string time;
        public FromType type;
        public double cash;
        public int token;
    }
}
