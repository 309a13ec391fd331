/*
 * Full-screen fade panel. Opening it fades a mask image from clear to opaque, and CloseSelf fades
 * the mask back out before hiding and closing the panel.
 */
using Ixberex;

namespace SydaTia.Game
{
    using DG.Tweening;
    using UnityEngine;
    using UnityEngine.UI;
    using static SydaTia.Game.GameHelper;

    public class LoadingPanel : AbstractAnimPanel
    {
        [SerializeField]
        Image m_ImgMask;

        protected override void OnUIInit()
        {
            base.OnUIInit();
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            // Running fades are killed first, so reopening or closing mid-fade does not fight the
            // earlier tween.
            m_ImgMask.DOKill();
            m_ImgMask.color = Color.clear;
            var time = 1f;
            // An optional first argument sets the fade-in time in seconds through its string form,
            // so 0.5f or "0.5" both give half a second; without it the fade takes 1 second.
            if (args != null && args.Length > 0)
            { time = float.Parse(args[0].ToString()); }

            m_ImgMask.DOFade(1f, time);
        }

        public void CloseSelf(float duration)
        {
            m_ImgMask.DOKill();
            // Hiding starts only after the fade-out completes, and the hide-complete override then
            // closes the panel.
            m_ImgMask.DOFade(0f, duration).OnComplete(() => HideSelfWithAnim());
        }

        protected override void OnPanelShowComplete()
        {
            base.OnPanelShowComplete();
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }
    }
}
