// Stand-in for the app framework (Ixberex): Timer ticking on the engine's frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Post2Scale counts scaled time, Post2Really unscaled time. The callback gets the tick count
    /// (1, 2, ...); repeat is the number of ticks, -1 (or 0) endless. Returns an id for Cancel.
    /// </summary>
    public class Timer : TMonoSingleton<Timer>
    {
        private class TimeItem
        {
            public int id;
            public Action<int> callback;
            public float interval;
            public int repeat;
            public bool scaled;
            public float elapsed;
            public int count;
            public bool cancelled;
        }

        private readonly List<TimeItem> m_Items = new List<TimeItem>();
        private int m_NextId = 1;

        public int Post2Scale(Action<int> callback, float interval, int repeat = 1)
        {
            return Post(callback, interval, repeat, true);
        }

        public int Post2Really(Action<int> callback, float interval, int repeat = 1)
        {
            return Post(callback, interval, repeat, false);
        }

        public void Cancel(int id)
        {
            for (int i = 0; i < m_Items.Count; i++)
            {
                if (m_Items[i].id == id)
                {
                    m_Items[i].cancelled = true;
                }
            }
        }

        private int Post(Action<int> callback, float interval, int repeat, bool scaled)
        {
            TimeItem item = new TimeItem();
            item.id = m_NextId++;
            item.callback = callback;
            item.interval = interval;
            item.repeat = repeat;
            item.scaled = scaled;
            m_Items.Add(item);
            return item.id;
        }

        private void Update()
        {
            TimeItem[] items = m_Items.ToArray();
            foreach (TimeItem item in items)
            {
                if (item.cancelled)
                {
                    continue;
                }
                item.elapsed += item.scaled ? Time.deltaTime : Time.unscaledDeltaTime;
                // An interval of 0 or less fires once a frame.
                while (!item.cancelled && item.elapsed + 0.0001f >= item.interval)
                {
                    item.elapsed = item.interval > 0 ? Mathf.Max(0f, item.elapsed - item.interval) : 0f;
                    item.count++;
                    if (item.repeat > 0 && item.count >= item.repeat)
                    {
                        item.cancelled = true;
                    }
                    try
                    {
                        item.callback(item.count);
                    }
                    catch (Exception e)
                    {
                        Debug.LogError(e.ToString());
                    }
                    if (item.interval <= 0)
                    {
                        break;
                    }
                }
            }
            m_Items.RemoveAll(x => x.cancelled);
        }
    }
}
