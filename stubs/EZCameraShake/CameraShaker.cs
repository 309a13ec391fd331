// Stand-in for EZ Camera Shake (EZCameraShake): CameraShaker moves its own transform by the sum of its running shakes.
using System.Collections.Generic;
using UnityEngine;

namespace EZCameraShake
{
    /// <summary>
    /// Put on the camera (or its parent). While shakes run, its local position and rotation are its
    /// rest values (read in Awake) plus the offsets of the running shakes; inactive shakes marked
    /// DeleteOnInactive are dropped.
    /// </summary>
    public class CameraShaker : MonoBehaviour
    {
        /// <summary>The last CameraShaker woken.</summary>
        public static CameraShaker Instance;

        public Vector3 DefaultPosInfluence = new Vector3(0.15f, 0.15f, 0.15f);
        public Vector3 DefaultRotInfluence = new Vector3(1f, 1f, 1f);

        private readonly List<CameraShakeInstance> m_Shakes = new List<CameraShakeInstance>();
        private Vector3 m_RestPosition;
        private Vector3 m_RestRotation;
        private bool m_Shaking;

        private void Awake()
        {
            Instance = this;
            m_RestPosition = transform.localPosition;
            m_RestRotation = transform.localEulerAngles;
        }

        /// <summary>A shake that fades in and lasts until StartFadeOut.</summary>
        public CameraShakeInstance StartShake(float magnitude, float roughness, float fadeInTime)
        {
            return Add(new CameraShakeInstance(magnitude, roughness, fadeInTime, -1f));
        }

        /// <summary>A shake that fades in, then out at once, and is gone.</summary>
        public CameraShakeInstance ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
        {
            return Add(new CameraShakeInstance(magnitude, roughness, fadeInTime, fadeOutTime));
        }

        private CameraShakeInstance Add(CameraShakeInstance shake)
        {
            shake.PositionInfluence = DefaultPosInfluence;
            shake.RotationInfluence = DefaultRotInfluence;
            m_Shakes.Add(shake);
            return shake;
        }

        private void Update()
        {
            Vector3 pos = Vector3.zero;
            Vector3 rot = Vector3.zero;
            for (int i = m_Shakes.Count - 1; i >= 0; i--)
            {
                CameraShakeInstance shake = m_Shakes[i];
                Vector3 amount = shake.UpdateShake(Time.deltaTime);
                if (shake.IsInactive && shake.DeleteOnInactive)
                {
                    m_Shakes.RemoveAt(i);
                    continue;
                }
                pos += new Vector3(amount.x * shake.PositionInfluence.x, amount.y * shake.PositionInfluence.y, amount.z * shake.PositionInfluence.z);
                rot += new Vector3(amount.x * shake.RotationInfluence.x, amount.y * shake.RotationInfluence.y, amount.z * shake.RotationInfluence.z);
            }
            // The transform is left alone while nothing shakes (after one reset to rest).
            if (m_Shakes.Count == 0 && !m_Shaking)
            {
                return;
            }
            m_Shaking = m_Shakes.Count > 0;
            transform.localPosition = m_RestPosition + pos;
            transform.localEulerAngles = m_RestRotation + rot;
        }
    }
}
