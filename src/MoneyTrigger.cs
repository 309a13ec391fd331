/*
 * Trigger that becomes ready once the player's tokens reach a target amount, rechecked on each
 * token-add event between Start and Stop.
 */
using System;
using Ixberex;

namespace SydaTia.Game
{
    public class MoneyTrigger : ITrigger
    {

        public bool isReady
        {
            get { return DataClassHandler<GameData>.data.GetTokens()>= m_TarMoney; }
        }

        private BigInteger m_TarMoney;
        public void SetParam(object[] param)
        {
            if (param != null && param.Length>0)
            {
                // The target is built from param[0]'s string form; with no parameters it keeps its
                // default.
                m_TarMoney = new BigInteger(param[0].ToString());
            }
        }

        protected Action<bool, ITrigger> m_Listener;

        public void Start(Action<bool, ITrigger> l)
        {
            m_Listener = l;
            TSingleton<EventSystem>.S.Register<EventID>(EventID.OnTokensAdd, OnEventListerner);
        }

        public void Stop()
        {
            m_Listener = null;
            TSingleton<EventSystem>.S.UnRegister<EventID>(EventID.OnTokensAdd, OnEventListerner);
        }

        void OnEventListerner(int key, params object[] args)
        {
            if (m_Listener == null)
            {
                return;
            }

            // For example, with a target of 100: tokens at 80 report false and keep listening; at
            // 120 they report true and drop the listener.
            if (isReady)
            {
                m_Listener(true, this);
                m_Listener = null;
            }
            else
            {
                m_Listener(false, this);
            }
            
        }
    }
}
