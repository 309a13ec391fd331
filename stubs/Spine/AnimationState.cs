// Stand-in for Spine's runtime (Spine): AnimationState and TrackEntry, every animation lasting a fixed 1 s.
using System.Collections.Generic;

namespace Spine
{
    public delegate void TrackEntryDelegate(TrackEntry trackEntry);

    /// <summary>One animation set or queued on a track; Complete fires just before the state's Complete for this entry.</summary>
    public class TrackEntry
    {
        internal readonly string m_Name;
        internal readonly bool m_Loop;
        internal readonly float m_Delay;
        internal float m_Time;

        public event TrackEntryDelegate Complete;

        internal void OnComplete()
        {
            if (Complete != null) Complete(this);
        }

        internal TrackEntry(string name, bool loop, float delay)
        {
            m_Name = name;
            m_Loop = loop;
            m_Delay = delay;
        }
    }

    /// <summary>
    /// Plays one entry at a time (track numbers are accepted, all share one track). Complete fires
    /// with the entry when it has played AnimationDuration, and again after every further loop of a
    /// looping entry.
    /// </summary>
    public class AnimationState
    {
        internal const float AnimationDuration = 1f;

        private TrackEntry m_Current;
        private readonly List<TrackEntry> m_Queue = new List<TrackEntry>();

        public event TrackEntryDelegate Complete;

        /// <summary>Replaces what plays at once and drops the queue.</summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            m_Queue.Clear();
            m_Current = new TrackEntry(animationName, loop, 0f);
            return m_Current;
        }

        /// <summary>
        /// Queues after the last entry: it starts delay seconds after that entry started, or when that
        /// entry completes if delay &lt;= 0. On an empty track it starts after delay.
        /// </summary>
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            if (m_Current == null)
            {
                m_Current = new TrackEntry(animationName, loop, 0f);
                m_Current.m_Time = delay > 0f ? -delay : 0f;
                return m_Current;
            }
            TrackEntry entry = new TrackEntry(animationName, loop, delay > 0f ? delay : AnimationDuration);
            m_Queue.Add(entry);
            return entry;
        }

        /// <summary>Called each frame by the skeleton component.</summary>
        internal void Update(float dt)
        {
            TrackEntry entry = m_Current;
            if (entry == null)
            {
                return;
            }
            float before = entry.m_Time;
            entry.m_Time += dt;
            int loopsBefore = before <= 0f ? 0 : (int)(before / AnimationDuration);
            int loopsAfter = entry.m_Time <= 0f ? 0 : (int)(entry.m_Time / AnimationDuration);
            int fire = entry.m_Loop ? loopsAfter - loopsBefore : (loopsBefore == 0 && loopsAfter > 0 ? 1 : 0);
            for (int i = 0; i < fire; i++)
            {
                entry.OnComplete();
                if (Complete != null) Complete(entry);
            }
            while (m_Current != null && m_Queue.Count > 0 && m_Current.m_Time >= m_Queue[0].m_Delay)
            {
                TrackEntry next = m_Queue[0];
                m_Queue.RemoveAt(0);
                next.m_Time = m_Current.m_Time - next.m_Delay;
                m_Current = next;
            }
        }
    }
}
