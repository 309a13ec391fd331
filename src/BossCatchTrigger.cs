/*
 * Two one-shot triggers that report when a boss catch or boss miss event arrives. Start resets the
 * ready flag, stores the listener and registers for the event. The first event sets the flag,
 * calls the listener with true and drops it, so later events are ignored until Start runs again.
 * Stop drops the listener and unregisters the handler.
 */
using System;
using Ixberex;

namespace SydaTia.Game
{
    public class BossCatchTrigger : ITrigger
    {

        private bool m_BossJustCatch = false;

        /// <summary>
        /// Stays true after firing until the next Start resets it.
        /// </summary>
        public bool isReady
        {
            get { return m_BossJustCatch; }
        }

        public void SetParam(object[] param)
        {
        }

        protected Action<bool, ITrigger> m_Listener;

        public void Start(Action<bool, ITrigger> l)
        {
            m_BossJustCatch = false;
            m_Listener = l;
            TSingleton<EventSystem>.S.Register<EventID>(EventID.OnBossCatch, OnEventListerner);
        }

        public void Stop()
        {
            m_Listener = null;
            TSingleton<EventSystem>.S.UnRegister<EventID>(EventID.OnBossCatch, OnEventListerner);
        }

        void OnEventListerner(int key, params object[] args)
        {
            if (m_Listener == null)
            {
                return;
            }
            m_BossJustCatch=true;

            // The listener is cleared after this call, though the handler stays registered until
            // Stop.
            m_Listener(true, this);
            m_Listener = null;
        }
    }
    
     public class BossMissTrigger : ITrigger
    {

        private bool m_BossJustMiss = false;

        public bool isReady
        {
            get { return m_BossJustMiss; }
        }

        public void SetParam(object[] param)
        {
        }

        protected Action<bool, ITrigger> m_Listener;

        public void Start(Action<bool, ITrigger> l)
        {
            m_BossJustMiss = false;
            m_Listener = l;
            TSingleton<EventSystem>.S.Register<EventID>(EventID.OnBossMiss, OnEventListerner);
        }

        public void Stop()
        {
            m_Listener = null;
            TSingleton<EventSystem>.S.UnRegister<EventID>(EventID.OnBossMiss, OnEventListerner);
        }

        void OnEventListerner(int key, params object[] args)
        {
            if (m_Listener == null)
            {
                return;
            }
            // Same sequence as the catch trigger, keyed to the miss event.
            m_BossJustMiss=true;

            m_Listener(true, this);
            m_Listener = null;
        }
    }
}
