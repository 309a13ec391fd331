/*
 * Counts down a randomized interval on each Tick and calls the overridable Create when it runs
 * out, then starts a new interval. Subclasses supply what Create spawns.
 */
using System;
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class TimeCreater
    {
        private float m_BaseTime;
        private float m_CalcTimer;

        private bool isInit;

        public TimeCreater(float time)
        {
            Init(time);
        }

        public void Init(float time)
        {
            m_BaseTime = time;
            Reset();
            isInit = true;
        }

        public void Tick(float dt)
        {
            if (!isInit)
            {
                return;
            }

            // A timer at or below zero does not count down. With a base time of 0, Create never
            // fires, except once about 0.1 seconds after Alloe.
            if (m_CalcTimer > 0)
            {
                m_CalcTimer -= dt;
                if (m_CalcTimer <= 0)
                {
                    Reset();
                    Create();
                }
            }
        }

        public void Reset()
        {
            // The interval varies by up to 5% either way. A base of 10 gives a value between 9.5
            // and 10.5.
            m_CalcTimer = m_BaseTime + RandomHelper.Range(-m_BaseTime * 0.05f, m_BaseTime * 0.05f);
        }

        public void ResetCreateTime(float time)
        {
            // Only the base changes here: the countdown already running keeps going, and the new
            // time takes effect at the next Reset.
            m_BaseTime = time;
        }

        public void Alloe()
        {
            m_CalcTimer = 0.1f;
        }

        public virtual void Create()
        {
        }
    }
}
