namespace SydaTia.Game
{
    /// <summary>
    /// Raffle tickets entered and the lotto: the player's numbers, the drawn numbers and the
    /// result time stamp ("0" for none).
    /// </summary>
    public class GameCommonDate
    {
        public int m_PlayerTicket50Sum;
        public int m_PlayerTicket100Sum;
        public int[] m_YourLotteryTicketValue = new int[0];
        public int[] m_LotteryTicketValue = new int[0];
        public string m_LotteryResultTimeStamp = "0";

        public void SetPlayerTicket50Sum(int sum)
        {
            m_PlayerTicket50Sum = sum;
            GameData.data.SetDataDirty();
        }

        public void SetPlayerTicket100Sum(int sum)
        {
            m_PlayerTicket100Sum = sum;
            GameData.data.SetDataDirty();
        }
    }
}
