// Stand-in for the app framework (Ixberex): EventSystem with enum keys, and the framework's event ids.
using System;
using System.Collections.Generic;

namespace Ixberex
{
    /// <summary>Listener signature: the key as an int, then the arguments given to Send.</summary>
    public delegate void OnEvent(int key, params object[] param);

    /// <summary>Events sent by the framework when the host pauses or focuses the application.</summary>
    public enum EngineEventID
    {
        OnApplicationPauseChange = 100,
        OnApplicationFocusChange,
    }

    /// <summary>Events sent by the SDK stand-ins.</summary>
    public enum SDKEventID
    {
        OnFBLoginEvent = 200,
        OnFBRefreshPlayerInfoEvent,
    }

    /// <summary>
    /// Listeners keyed by enum value (type and value, so ids of different enums never collide).
    /// A listener is registered once per key; Send calls a snapshot, so listeners may (un)register.
    /// </summary>
    public class EventSystem : TSingleton<EventSystem>
    {
        private readonly Dictionary<object, List<OnEvent>> m_Listeners = new Dictionary<object, List<OnEvent>>();

        public bool Register<T>(T key, OnEvent fun)
        {
            List<OnEvent> list;
            if (!m_Listeners.TryGetValue(key, out list))
            {
                list = new List<OnEvent>();
                m_Listeners.Add(key, list);
            }
            if (list.Contains(fun))
            {
                return false;
            }
            list.Add(fun);
            return true;
        }

        public void UnRegister<T>(T key, OnEvent fun)
        {
            List<OnEvent> list;
            if (m_Listeners.TryGetValue(key, out list))
            {
                list.Remove(fun);
            }
        }

        public void Send<T>(T key, params object[] param)
        {
            List<OnEvent> list;
            if (!m_Listeners.TryGetValue(key, out list))
            {
                return;
            }
            int intKey = Convert.ToInt32(key);
            foreach (OnEvent fun in list.ToArray())
            {
                fun(intKey, param);
            }
        }
    }
}
