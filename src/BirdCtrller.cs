/*
 * Drives a flying bird's Spine animations: Init sets the normal looping flight, and OnHit switches
 * to a faster loop and plays a one-shot gem drop. The gem is detached from the bird while it
 * drops; a Complete handler then invokes collectedCB and reattaches the gem, so Init must run
 * before each reuse to hide it again.
 */
using UnityEngine;
using Spine.Unity;
using DG.Tweening;
using Ixberex;
using System;

namespace SydaTia.Game
{
    public class BirdCtrller : MonoBehaviour
    {
        public SkeletonAnimation animBody;
        public SkeletonAnimation animGem;
        private float m_Speed;
        private bool m_IsHit;

        public Action collectedCB;

        public bool IsHit
        {
            get
            {
                return m_IsHit;
            }
        }

        public void Init()
        {
            m_IsHit = false;

            animBody.AnimationState.SetAnimation(0, "fly_ylp", true);
            animBody.timeScale = 1;
            animGem.gameObject.SetActive(false);
        }

        public void OnHit()
        {
            m_IsHit = true;

            animBody.timeScale *= 1.5f;
            animBody.AnimationState.SetAnimation(0, "fly_wlp", true);

            animGem.AnimationState.SetAnimation(0, "drop_lp", false);
            animGem.gameObject.SetActive(true);
            animGem.transform.SetParent(transform.parent);
            // OnCompleteCheck removes this handler again, so the callback runs once per hit; it
            // reacts to completion of any entry on the gem's state.
            animGem.AnimationState.Complete += OnCompleteCheck;
        }

        private void OnCompleteCheck(Spine.TrackEntry entry)
        {
            animGem.AnimationState.Complete -= OnCompleteCheck;
            if (collectedCB != null)
            {
                collectedCB();
            }

            animGem.transform.SetParent(transform);
        }
    }
}
