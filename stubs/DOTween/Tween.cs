// Stand-in for DOTween (DG.Tweening): Tween, Tweener, Sequence and their settings, played on the engine stand-in's frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    // Every ease plays linear here.
    public enum Ease { Linear, InOutSine, InOutQuad, InOutCubic, InOutBack, OutBack, InOutBounce, OutBounce, OutElastic }

    public enum LoopType { Restart, Yoyo }

    public enum RotateMode { Fast, FastBeyond360, LocalAxisAdd }

    public enum PathType { Linear, CatmullRom }

    public enum PathMode { Full3D }

    /// <summary>
    /// Plays for its duration after its delay, m_Loops times (-1 = endless, each loop restarts, or
    /// with Yoyo every second loop plays backwards).
    /// OnStepComplete fires at the end of every loop, OnComplete once at the end; a killed tween,
    /// or one whose target was destroyed, stops without completing.
    /// </summary>
    public abstract class Tween
    {
        internal float m_Duration;
        internal float m_Delay;
        internal int m_Loops = 1;
        internal bool m_Yoyo;
        internal TweenCallback m_OnComplete;
        internal TweenCallback m_OnStepComplete;
        internal Sequence m_Owner;
        internal bool m_Killed;
        internal bool m_Complete;
        internal bool m_Started;
        private int m_CompletedLoops;
        private float m_Elapsed;

        internal Tween()
        {
            TweenRunner.Add(this);
        }

        public void Kill()
        {
            m_Killed = true;
        }

        /// <summary>Time one full play takes (an endless tween counts one loop), without the delay.</summary>
        internal float PlayTime
        {
            get { return m_Duration * (m_Loops > 0 ? m_Loops : 1); }
        }

        internal abstract bool TargetGone { get; }

        internal abstract void Startup();

        /// <summary>Sets the values at t (0..1) of one loop.</summary>
        internal abstract void Apply(float t);

        internal virtual void Rewind()
        {
        }

        internal void Tick(float dt)
        {
            m_Elapsed += dt;
            if (m_Elapsed >= m_Delay)
            {
                Goto(m_Elapsed - m_Delay);
            }
        }

        /// <summary>Moves to p seconds after the delay, firing the callbacks passed on the way.</summary>
        internal void Goto(float p)
        {
            if (m_Complete || m_Killed)
            {
                return;
            }
            if (!m_Started)
            {
                m_Started = true;
                Startup();
            }
            int loop;
            if (m_Duration <= 0f)
            {
                loop = m_Loops > 0 ? m_Loops : 0;
            }
            else if (m_Loops > 0 && p >= m_Duration * m_Loops)
            {
                loop = m_Loops;
            }
            else
            {
                loop = (int)(p / m_Duration);
            }
            while (m_CompletedLoops < loop)
            {
                Apply(Yoyo(m_CompletedLoops, 1f));
                m_CompletedLoops++;
                if (m_CompletedLoops == m_Loops)
                {
                    m_Complete = true;
                    if (m_OnStepComplete != null) m_OnStepComplete();
                    if (m_OnComplete != null) m_OnComplete();
                    return;
                }
                if (m_OnStepComplete != null) m_OnStepComplete();
                if (m_Killed)
                {
                    return;
                }
                Rewind();
            }
            Apply(Yoyo(loop, m_Duration > 0f ? (p - loop * m_Duration) / m_Duration : 1f));
        }

        private float Yoyo(int loop, float t)
        {
            return m_Yoyo && loop % 2 == 1 ? 1f - t : t;
        }

        /// <summary>Lets a sequence play this nested tween again from its start.</summary>
        internal void ResetPlay()
        {
            m_Complete = false;
            m_CompletedLoops = 0;
            if (m_Started)
            {
                Rewind();
                Apply(0f);
            }
        }
    }

    /// <summary>A tween of one value of one target, made by the DO... shortcuts.</summary>
    public class Tweener : Tween
    {
        internal readonly UnityEngine.Object m_Target;
        private readonly Action m_Startup;
        private readonly Action<float> m_Setter;

        /// <param name="startup">reads the start value when the tween starts (after its delay)</param>
        /// <param name="setter">sets the value at t (0..1)</param>
        internal Tweener(UnityEngine.Object target, float duration, Action startup, Action<float> setter)
        {
            m_Target = target;
            m_Duration = duration;
            m_Startup = startup;
            m_Setter = setter;
        }

        internal override bool TargetGone
        {
            get { return m_Target == null; }
        }

        internal override void Startup()
        {
            if (!TargetGone) m_Startup();
        }

        internal override void Apply(float t)
        {
            if (!TargetGone) m_Setter(t);
        }
    }

    /// <summary>Plays appended tweens and intervals one after another.</summary>
    public sealed class Sequence : Tween
    {
        private readonly List<Tween> m_Items = new List<Tween>();
        private readonly List<float> m_Starts = new List<float>();

        internal Sequence()
        {
        }

        public Sequence Append(Tween t)
        {
            t.m_Owner = this;
            m_Items.Add(t);
            m_Starts.Add(m_Duration);
            m_Duration += t.m_Delay + t.PlayTime;
            return this;
        }

        /// <summary>Plays t from the start of the last appended tween, alongside it.</summary>
        public Sequence Join(Tween t)
        {
            float start = m_Starts[m_Starts.Count - 1];
            t.m_Owner = this;
            m_Items.Add(t);
            m_Starts.Add(start);
            m_Duration = Math.Max(m_Duration, start + t.m_Delay + t.PlayTime);
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            m_Duration += interval;
            return this;
        }

        internal override bool TargetGone
        {
            get
            {
                foreach (Tween t in m_Items)
                {
                    if (t.TargetGone) return true;
                }
                return false;
            }
        }

        internal override void Startup()
        {
        }

        internal override void Apply(float t)
        {
            float time = t * m_Duration;
            for (int i = 0; i < m_Items.Count && !m_Killed; i++)
            {
                Tween item = m_Items[i];
                if (t >= 1f)
                {
                    item.Goto(item.PlayTime);
                }
                else if (time >= m_Starts[i] + item.m_Delay)
                {
                    item.Goto(time - m_Starts[i] - item.m_Delay);
                }
            }
        }

        internal override void Rewind()
        {
            for (int i = m_Items.Count - 1; i >= 0; i--)
            {
                m_Items[i].ResetPlay();
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.m_Loops = loops == 0 ? 1 : loops;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.m_Yoyo = loopType == LoopType.Yoyo;
            return t.SetLoops(loops);
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.m_Delay = delay;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.m_OnComplete = action;
            return t;
        }

        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.m_OnStepComplete = action;
            return t;
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence()
        {
            return new Sequence();
        }
    }

    /// <summary>Hidden object that advances every running top-level tween by Time.deltaTime each frame.</summary>
    internal sealed class TweenRunner : MonoBehaviour
    {
        private static readonly List<Tween> s_Tweens = new List<Tween>();
        private static TweenRunner s_Runner;

        internal static void Add(Tween t)
        {
            if (s_Runner == null)
            {
                GameObject go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                s_Runner = go.AddComponent<TweenRunner>();
            }
            s_Tweens.Add(t);
        }

        private static bool IsDone(Tween t)
        {
            return t.m_Owner != null || t.m_Killed || t.m_Complete;
        }

        /// <summary>Kills the running top-level tweens whose target is target; returns how many.</summary>
        internal static int KillTarget(UnityEngine.Object target)
        {
            int count = 0;
            foreach (Tween t in s_Tweens)
            {
                Tweener tw = t as Tweener;
                if (tw != null && !IsDone(tw) && ReferenceEquals(tw.m_Target, target))
                {
                    tw.m_Killed = true;
                    count++;
                }
            }
            return count;
        }

        private void Update()
        {
            float dt = Time.deltaTime;
            foreach (Tween t in s_Tweens.ToArray())
            {
                if (IsDone(t))
                {
                    continue;
                }
                if (t.TargetGone)
                {
                    t.m_Killed = true;
                    continue;
                }
                try
                {
                    t.Tick(dt);
                }
                catch (Exception e)
                {
                    Debug.LogError(e.ToString());
                }
            }
            s_Tweens.RemoveAll(IsDone);
        }
    }
}
