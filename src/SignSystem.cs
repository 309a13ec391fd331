using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Daily sign-in; its state is kept in GameData, so it survives a restart.
    /// </summary>
    public class SignSystem : TSingleton<SignSystem>
    {
        private WeekSignState m_WeekSignState;

        public WeekSignState weekSignState
        {
            get { return m_WeekSignState; }
        }

        public void InitSignSystem()
        {
            m_WeekSignState = new WeekSignState();
        }
    }
}
