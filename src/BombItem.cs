/*
 * A pooled falling bomb for the catch game. Enabling it turns physics back on, re-enables its
 * collider and loops the idle Spine animation. It goes back to the GameObjectPoolMgr pool when it
 * falls to local y -800 or below, or 0.4 s after SetSelfBomb freezes it and plays the one-shot
 * bomb animation.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using Ixberex;

namespace SydaTia.Game
{
    public class BombItem : MonoBehaviour 
    {
        [SpineAnimation()]
        public string AnimationIdle;
        [SpineAnimation()]
        public string AnimationBomb;
        [SerializeField]
        private SkeletonGraphic m_SkeletonGraphic;

        private Collider m_SelfCollider;

        private void Awake()
        {
            m_SelfCollider = GetComponent<Collider>();
        }

        private void Start()
        {
            m_SkeletonGraphic.material.shader = Shader.Find("Spine/SkeletonGraphic (Premultiply Alpha)");
        }

        private void OnEnable()
        {
            // The reset happens here rather than in Awake because a pooled object is re-enabled on
            // each reuse. A previous SetSelfBomb leaves the body kinematic and the collider off.
            gameObject.GetComponent<Rigidbody>().isKinematic = false;
            PlayIdleAnim();
        }

        private void PlayIdleAnim()
        {
            m_SkeletonGraphic.AnimationState.SetAnimation(0, AnimationIdle, true);
            m_SelfCollider.enabled = true;
        }

        private void Update()
        {
            if (transform.localPosition.y <= -800f)
            {
                Remove();
            }
        }

        private void Remove()
        {
            TMonoSingleton<GameObjectPoolMgr>.S.Recycle(gameObject);
        }

        public void SetSelfBomb()
        {
            // Freezing the body and turning off the collider keeps the exploding bomb in place and
            // stops it from being hit again during the 0.4 s before it is recycled.
            gameObject.GetComponent<Rigidbody>().isKinematic = true;
            m_SelfCollider.enabled = false;
            m_SkeletonGraphic.AnimationState.SetAnimation(0, AnimationBomb, false);
            this.CallWithDelay(() =>
            {
                Remove();
            }, 0.4f);
        }
    }
}
