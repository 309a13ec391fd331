// Stand-in for the ScrollRect scroll tweens built on DOTween (DoScrollHorizontal/DoScrollVertical), in namespace Ixberex because ScrollRectCtrl calls them without DG.Tweening.
using DG.Tweening;
using UnityEngine.UI;

namespace Ixberex
{
    public static class ScrollRectTweenExtensions
    {
        /// <summary>Tweens horizontalNormalizedPosition to target.</summary>
        public static Tweener DoScrollHorizontal(this ScrollRect scroll, float target, float duration)
        {
            float from = 0f;
            return new Tweener(scroll, duration, () => from = scroll.horizontalNormalizedPosition,
                t => scroll.horizontalNormalizedPosition = from + (target - from) * t);
        }

        /// <summary>Tweens verticalNormalizedPosition to target.</summary>
        public static Tweener DoScrollVertical(this ScrollRect scroll, float target, float duration)
        {
            float from = 0f;
            return new Tweener(scroll, duration, () => from = scroll.verticalNormalizedPosition,
                t => scroll.verticalNormalizedPosition = from + (target - from) * t);
        }
    }
}
