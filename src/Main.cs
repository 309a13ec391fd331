/*
 * Nests a plain data class carrying a server reply's code, type and success flag.
 */
namespace SydaTia.Game
{
    public class Main
    {
        /// 交换房间结果
        public class SERVER_MSG_GAME_EXCHANGE
        {
            public int code { get; set; }
            public int type { get; set; }
            public bool success { get; set; }
        }
    }
}
