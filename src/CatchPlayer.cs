/*
 * Player character of the catch mini-game. It switches its Spine animation between idle and run on
 * request, and reacts to trigger hits only while the panel reports the game as started. A gold
 * item is recycled to the pool and scores one point. A bomb is reparented to the panel, set to
 * explode and reported to the panel.
 */
using SydaTia.Game;
using Ixberex;
using Spine.Unity;
using UnityEngine;

namespace SydaTia.Game
{
    public class CatchPlayer : MonoBehaviour
    {
        [SpineAnimation]
        public string AnimationIdle;

        [SpineAnimation]
        public string AnimationRun;


        private CatchGamePanel m_Panel;
        [SerializeField] private SkeletonGraphic m_SkeletonGraphic;
        public void Init(CatchGamePanel panel)
        {
            m_Panel = panel;
        }

        public void PlayAnim(CatchPlayerAnim catchPlayerAnim)
        {
            switch (catchPlayerAnim)
            {
                case CatchPlayerAnim.idle:
                    // Track 0 with loop on, so the new animation replaces the current one and
                    // repeats until the next call.
                    m_SkeletonGraphic.AnimationState.SetAnimation(0, AnimationIdle, true);
                    break;
                case CatchPlayerAnim.run:
                    m_SkeletonGraphic.AnimationState.SetAnimation(0, AnimationRun, true);
                    break;
            }
        }
     
        void OnTriggerEnter(Collider other)
        {
            if (!m_Panel.GameIsStart)
            {
                return;
            }
            // Items are told apart by GameObject name, so pooled objects need exactly these names
            // to be scored or exploded.
            if (other.name == "GoldItemPool")
            {
                GameObjectPoolMgr.S.Recycle(other.gameObject);
                AudioMgr.S.PlaySound("effect_catch_gift");
                if (m_Panel != null)
                {
                    m_Panel.AddScore(1);
                }
               
            }
            else if (other.name.Equals("BombItem"))
            {
                var item = other.GetComponent<BombItem>();
                if (item != null)
                {
                    AudioMgr.S.PlaySound("effect_catch_boom");
                    // Moving the bomb under the panel at sibling index 5 fixes its draw order
                    // among the panel's children before it explodes.
                    item.transform.SetParent(m_Panel.transform);
                    item.rectTransform().SetSiblingIndex(5);
                    item.SetSelfBomb();
                    m_Panel.PlayerColloderbomb();
                }
            
            }
        }
    }
}
