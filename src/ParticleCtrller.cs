using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// Sits on a pooled effect and sends it back to its pool once its particle system has played
    /// out. A looping system, or one whose owner called SetMaxTimeUseless, is never sent back here.
    /// </summary>
    public class ParticleCtrller : MonoBehaviour
    {
        private float m_MaxTime = -1;
        private float m_PlayTime;

        /// <summary>
        /// Each allocation from the pool enables the object again, so the clock restarts here; an
        /// owner's SetMaxTimeUseless comes after and wins.
        /// </summary>
        private void OnEnable()
        {
            m_PlayTime = 0;
            m_MaxTime = CalcMaxTime();
        }

        /// <summary>
        /// For effects whose owner recycles them (for example at the end of a move tween).
        /// </summary>
        public void SetMaxTimeUseless()
        {
            m_MaxTime = -1;
        }

        private float CalcMaxTime()
        {
            ParticleSystem ps = GetComponent<ParticleSystem>();
            if (ps.main.loop)
            {
                return -1;
            }
            return ps.main.startDelayMultiplier + Mathf.Max(ps.main.duration, ps.main.startLifetimeMultiplier);
        }

        private void Update()
        {
            if (m_MaxTime < 0)
            {
                return;
            }
            m_PlayTime += Time.deltaTime;
            if (m_PlayTime >= m_MaxTime)
            {
                m_MaxTime = -1;
                GameObjectPoolMgr.S.Recycle(gameObject);
            }
        }
    }
}
