/*
 * Drives the gameplay camera. At singleton init it finds the camera and shaker among its children
 * and records the base orthographic size. When following is on and a target is set, it eases
 * toward the target plus an offset in LateUpdate. It also keeps one reusable sustained shake,
 * fires one-off shakes, and tweens zoom relative to the base size.
 */
using DG.Tweening;
using EZCameraShake;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class GameCamMgr : TMonoSingleton<GameCamMgr>
    {
        [SerializeField] private Vector3 m_Offset = new Vector3(0f, 0.5f, -2f);
        /// <summary>
        /// The lerp factor is this value times deltaTime. At 100 and 60 fps that is about 1.67,
        /// which Vector3.Lerp clamps to 1, so the camera snaps each frame; a value of 5 would move
        /// it about 8% of the way per frame.
        /// </summary>
        [SerializeField] private float m_SmoothSpeed = 100f;
        [SerializeField] private Transform m_TrsCamTarget;
        private bool m_OpenFollow;
        [SerializeField] private Vector3 m_ShakeCamParams = new Vector3(2f, 15f, 0.1f);
        private Camera m_Cam;
        private CameraShaker m_Shaker;
        private CameraShakeInstance m_ShakeInstance;
        /// <summary>
        /// Captured once at init. SmoothCam scales from it, so calls do not compound: two calls at
        /// 1.2 leave the size at 1.2 times base, not 1.44.
        /// </summary>
        private float m_BaseSize;

        public Camera gameplayCamera => m_Cam;

        public Vector3 camPosition
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public override void OnSingletonInit()
        {
            m_Cam = GetComponentInChildren<Camera>();
            m_Shaker = GetComponentInChildren<CameraShaker>();
            m_BaseSize = m_Cam.orthographicSize;
            Log.i("InitCameraMgr");
        }

        public void SetFollowState(bool state)
        {
            m_OpenFollow = state;
        }

        /// <summary>
        /// Following in LateUpdate applies after targets have moved in Update, which avoids a frame
        /// of lag.
        /// </summary>
        private void LateUpdate()
        {
            if (m_TrsCamTarget != null && m_OpenFollow)
            {
                transform.position = Vector3.Lerp(transform.position, m_TrsCamTarget.position + m_Offset,
                    m_SmoothSpeed * Time.deltaTime);
            }
        }

        protected void CleanCam()
        {
            m_ShakeInstance.DeleteOnInactive = true;
            m_ShakeInstance = null;
        }

        public void AddCamTarget(Transform trsTarget)
        {
            m_TrsCamTarget = trsTarget;
        }

        /// <summary>
        /// The first call creates the shake and sets it not to delete when inactive, so it survives
        /// StopShakeCam's fade-out. Later calls reuse it: they overwrite magnitude and roughness
        /// and fade it in again.
        /// </summary>
        public void StartShakeCam(float magn = 0.1f, float rough = 5f, float fadeInTime = 0.2f)
        {
            if (m_ShakeInstance == null)
            {
                m_ShakeInstance = CameraShaker.Instance.StartShake(magn, rough, fadeInTime);
                m_ShakeInstance.DeleteOnInactive = false;
            }
            else
            {
                m_ShakeInstance.ScaleMagnitude = magn;
                m_ShakeInstance.ScaleRoughness = rough;
                m_ShakeInstance.StartFadeIn(fadeInTime);
            }
        }

        public void StopShakeCam(float fadeOutTime = 0.2f)
        {
            if (m_ShakeInstance != null)
            {
                m_ShakeInstance.StartFadeOut(fadeOutTime);
            }
        }

        public void SmoothCam(float sizeRate, float duration = 0.3f)
        {
            if (m_Cam != null)
            {
                m_Cam.DOOrthoSize(m_BaseSize * sizeRate, duration);
            }
        }

        /// <summary>
        /// The one-off shake uses the same time for fade in and fade out, and copies the shaker's
        /// default position and rotation influence.
        /// </summary>
        public void ShakeExtraOnce(float magn = 0.1f, float rough = 5, float fadeTime = 0.2f)
        {
            CameraShakeInstance shake = CameraShaker.Instance.ShakeOnce(magn, rough, fadeTime, fadeTime);
            shake.PositionInfluence = m_Shaker.DefaultPosInfluence;
            shake.RotationInfluence = m_Shaker.DefaultRotInfluence;
        }
    }
}
