/*
 * Static helpers that build DOTween sequences for recurring UI motions: breathing, jelly bounce,
 * pulse, wobble, fade-out burst, pop-in, bobbing and twinkle, on a given Transform or Image. Where
 * a helper needs a baseline, it reads the target's current scale, rotation or position. Several
 * helpers first snap the target to a start state, such as zero scale or zero alpha. Each returns
 * its Sequence so the caller can kill or chain it, and a loop count of -1 repeats forever.
 */
using DG.Tweening;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class Anim
    {
        public static Sequence PlayBreathEffect(Transform transform, float duration, float delay, int loop = -1)
        {
            // The current scale is the baseline. The target snaps to 95% of it, then each loop
            // grows to 110% and returns to 95%, so a unit scale swings 0.95 → 1.1 → 0.95 over 2 ×
            // duration.
            Vector3 s = transform.localScale;
            Vector3 topScale = s * 0.95f;

            transform.localScale = topScale;
            Sequence sq = DOTween.Sequence()
            .Append(transform.DOScale(s * 1.1f, duration).SetEase(Ease.InOutSine))
            .Append(transform.DOScale(topScale, duration).SetEase(Ease.InOutSine))
            .SetLoops(loop).SetEase(Ease.Linear).SetDelay(delay);
            return sq;
        }

        /// <summary>
        /// Each cycle scales to the starting scale times s and back, 0.1 s per leg, with a bounce
        /// ease over the whole sequence.
        /// </summary>
        public static Sequence PlayJellyEffect(Transform transform, float s, float dur, int loop = -1)
        {
            Vector3 scale = transform.localScale;
            var sq = DOTween.Sequence()
                .Append(transform.DOScale(scale * s, 0.1f))
                .Append(transform.DOScale(scale, 0.1f))
                .SetLoops(loop).SetEase(Ease.InOutBounce);
            return sq;
        }

        public static Sequence PlayShakeEffect(Transform transform, float dur)
        {
            // Pulses around unit scale rather than the current one: 1 → 1.1 → 1, each leg taking
            // dur, played once.
            Vector3 s = Vector3.one;
            Sequence sq = DOTween.Sequence()
            .Append(transform.DOScale(s * 1.1f, dur))
            .Append(transform.DOScale(s, dur))
            .SetLoops(1).SetEase(Ease.OutBack);
            return sq;
        }

        public static Sequence PlayRotateEffect(Transform transform, float degree, float duration, int loop = -1)
        {
            // Wobble: add +degree about local Z, return to the captured rotation, add -degree,
            // then return again. For example, degree 15 with duration 0.2 swings 0 → 15 → 0 → -15
            // → 0 in 0.8 s per loop.
            Quaternion rotation = transform.localRotation;
            var sq = DOTween.Sequence()
                .Append(transform.DOLocalRotate(new Vector3(0, 0, degree), duration, RotateMode.LocalAxisAdd))
                .Append(transform.DOLocalRotate(rotation.eulerAngles, duration, RotateMode.Fast))
                .Append(transform.DOLocalRotate(new Vector3(0, 0, -degree), duration, RotateMode.LocalAxisAdd))
                .Append(transform.DOLocalRotate(rotation.eulerAngles, duration, RotateMode.Fast))
                .SetLoops(loop);
            return sq;
        }

        public static Sequence PlayLargenEffect(Transform transform, float duration)
        {
            // Starts at zero scale and alpha 0, and requires an Image on the same object. The
            // standalone fade to 0.3 runs beside the scale-up to 1.3, and the sequence then fades
            // to 0, each over duration.
            transform.localScale = Vector3.zero;
            Image img = transform.GetComponent<Image>();
            img.color = new Color(1, 1, 1, 0);
            img.DOFade(0.3f, duration);
            var sq = DOTween.Sequence()
                .Append(transform.DOScale(Vector3.one * 1.3f, duration))
                .Append(img.DOFade(0, duration))
                .SetLoops(1).SetEase(Ease.Linear);
            return sq;
        }

        public static Sequence PlayUIShow(Transform transform, float scale, float duration, float delay = 0f)
        {
            // Activates the object and pops it from zero to 110% of scale, then settles at scale.
            // During the delay the object is already active but at zero scale.
            transform.gameObject.SetActive(true);
            transform.localScale = Vector3.zero;
            var sq = DOTween.Sequence()
                .Append(transform.DOScale(Vector3.one * scale * 1.1f, duration))
                .Append(transform.DOScale(Vector3.one * scale, duration))
                .SetLoops(1).SetEase(Ease.Linear).SetDelay(delay);
            return sq;
        }

        public static Sequence PlayMoveUpDown(Transform transform, float range, float duration)
        {
            // Bobs forever around the captured local Y: up by range, back, down by range, back, so
            // one cycle spans 4 × duration.
            Vector3 position = transform.localPosition;
            var sq = DOTween.Sequence()
                .Append(transform.DOLocalMoveY(position.y + range, duration))
                .Append(transform.DOLocalMoveY(position.y, duration))
                .Append(transform.DOLocalMoveY(position.y - range, duration))
                .Append(transform.DOLocalMoveY(position.y, duration))
                .SetLoops(-1).SetEase(Ease.Linear);
            return sq;
        }

        public static Sequence PlayShine(Image image, float dur, float delay, float scale)
        {
            // One cycle grows from 0 to unit scale while fading in over dur, then fades out over
            // dur, so each loop takes 2 × dur and repeats forever after the delay.
            image.gameObject.transform.localScale = new Vector3(0, 0, 0);
            image.color = new Color(1, 1, 1, 0);
            var sq = DOTween.Sequence()
            .Append(image.gameObject.transform.DOScale(Vector3.one, dur))
            .Join(image.DOFade(1, dur))
            .Append(image.DOFade(0, dur))
            .SetLoops(-1).SetEase(Ease.InOutQuad).SetDelay(delay);
            return sq;
        }
    }
}
