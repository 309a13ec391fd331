/*
 * Trigger that listens for task-add events between Start and Stop and reports each one to the
 * listener.
 */
using System;
using Ixberex;

namespace SydaTia.Game
{
    public class TaskStartTrigger : ITrigger
    {
        /// <summary>
        /// isReady always returns false, so each task-add event calls the listener with false and
        /// the listener is kept.
        /// </summary>
        public bool isReady
        {
            get
            {
                return false;
            }
        }

        private int m_NeedTaskId;
        public void SetParam(object[] param)
        {
            // param[0] is read through its string form and parsed as an int; non-numeric text
            // makes Int32.Parse throw.
            m_NeedTaskId=Int32.Parse(param[0].ToString());
        }

        protected Action<bool, ITrigger> m_Listener;

        public void Start(Action<bool, ITrigger> l)
        {
            m_Listener = l;
            TSingleton<EventSystem>.S.Register<EventID>(EventID.OnTaskAdd, OnEventListerner);
        }

        public void Stop()
        {
            m_Listener = null;
            TSingleton<EventSystem>.S.UnRegister<EventID>(EventID.OnTaskAdd, OnEventListerner);
        }

        void OnEventListerner(int key, params object[] args)
        {
            if (m_Listener == null)
            {
                return;
            }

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
