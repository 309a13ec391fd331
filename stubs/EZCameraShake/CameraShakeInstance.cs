// Stand-in for EZ Camera Shake (EZCameraShake): one shake with its fade in/out, scales and influences.
using System;
using UnityEngine;

namespace EZCameraShake
{
    /// <summary>
    /// Its offset each frame is a wobble of size magnitude * ScaleMagnitude * fade, at a speed of
    /// roughness * ScaleRoughness; fade goes 0 to 1 over the fade-in time and 1 to 0 over the
    /// fade-out time. Inactive once faded out.
    /// </summary>
    public class CameraShakeInstance
    {
        public float ScaleMagnitude = 1f;
        public float ScaleRoughness = 1f;
        public Vector3 PositionInfluence;
        public Vector3 RotationInfluence;
        /// <summary>Whether the shaker drops this shake once it is inactive.</summary>
        public bool DeleteOnInactive = true;

        private readonly float m_Magnitude;
        private readonly float m_Roughness;
        private float m_FadeInTime;
        private float m_FadeOutTime;
        private bool m_FadingIn = true;
        private bool m_OutAfterIn;
        private float m_Fade;
        private float m_Tick;

        /// <param name="fadeOutTime">below 0: sustained until StartFadeOut; else fades out right after fading in</param>
        internal CameraShakeInstance(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
        {
            m_Magnitude = magnitude;
            m_Roughness = roughness;
            m_FadeInTime = fadeInTime;
            m_FadeOutTime = fadeOutTime;
            m_OutAfterIn = fadeOutTime >= 0f;
        }

        public bool IsInactive
        {
            get { return !m_FadingIn && m_Fade <= 0f; }
        }

        public void StartFadeIn(float fadeInTime)
        {
            m_FadeInTime = fadeInTime;
            m_FadingIn = true;
            m_OutAfterIn = false;
        }

        public void StartFadeOut(float fadeOutTime)
        {
            m_FadeOutTime = fadeOutTime;
            m_FadingIn = false;
        }

        internal Vector3 UpdateShake(float dt)
        {
            if (m_FadingIn)
            {
                m_Fade = m_FadeInTime > 0f ? Math.Min(1f, m_Fade + dt / m_FadeInTime) : 1f;
                if (m_Fade >= 1f && m_OutAfterIn)
                {
                    m_FadingIn = false;
                }
            }
            else
            {
                m_Fade = m_FadeOutTime > 0f ? Math.Max(0f, m_Fade - dt / m_FadeOutTime) : 0f;
            }
            m_Tick += dt * m_Roughness * ScaleRoughness;
            float size = m_Magnitude * ScaleMagnitude * m_Fade;
            return new Vector3((float)Math.Sin(m_Tick * 7.1f) * size, (float)Math.Sin(m_Tick * 5.3f + 1f) * size,
                (float)Math.Sin(m_Tick * 3.7f + 2f) * size);
        }
    }
}
