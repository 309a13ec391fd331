// Stand-in for DOTween (DG.Tweening): the DO... shortcut tweens on Transform, UI graphics, SpriteRenderer and Camera, and DOKill.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        #region Transform

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            // Each shortcut in this stub blends linearly from the value read at start, and SetEase
            // is ignored. DOTween itself eases its tweens with OutQuad by default unless SetEase
            // picks another curve.
            return new Tweener(target, duration, () => from = target.localScale,
                t => target.localScale = from + (endValue - from) * t);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            float from = 0f;
            return new Tweener(target, duration, () => from = target.localScale.y, t =>
            {
                Vector3 s = target.localScale;
                s.y = from + (endValue - from) * t;
                target.localScale = s;
            });
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return new Tweener(target, duration, () => from = target.localPosition,
                t => target.localPosition = from + (endValue - from) * t);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            float from = 0f;
            return new Tweener(target, duration, () => from = target.localPosition.x, t =>
            {
                Vector3 p = target.localPosition;
                p.x = from + (endValue - from) * t;
                target.localPosition = p;
            });
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            float from = 0f;
            return new Tweener(target, duration, () => from = target.localPosition.y, t =>
            {
                Vector3 p = target.localPosition;
                p.y = from + (endValue - from) * t;
                target.localPosition = p;
            });
        }

        /// <summary>Adds byValue to the local position bit by bit, so other moves of the same object still count.</summary>
        public static Tweener DOBlendableLocalMoveBy(this Transform target, Vector3 byValue, float duration)
        {
            Vector3 done = Vector3.zero;
            return new Tweener(target, duration, () => done = Vector3.zero, t =>
            {
                Vector3 now = byValue * t;
                target.localPosition = target.localPosition + (now - done);
                done = now;
            });
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(target, true, endValue, duration, mode);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(target, false, endValue, duration, mode);
        }

        /// <summary>
        /// Fast turns the shortest way to endValue, FastBeyond360 turns the whole difference (10800 = 30
        /// turns), LocalAxisAdd turns by endValue.
        /// </summary>
        private static Tweener Rotate(Transform target, bool local, Vector3 endValue, float duration, RotateMode mode)
        {
            Vector3 from = Vector3.zero;
            Vector3 by = Vector3.zero;
            return new Tweener(target, duration, () =>
            {
                from = local ? target.localEulerAngles : target.eulerAngles;
                by = mode == RotateMode.LocalAxisAdd ? endValue : endValue - from;
                if (mode == RotateMode.Fast)
                {
                    by = new Vector3(Wrap180(by.x), Wrap180(by.y), Wrap180(by.z));
                }
            }, t =>
            {
                Vector3 e = from + by * t;
                if (local) target.localEulerAngles = e;
                else target.eulerAngles = e;
            });
        }

        private static float Wrap180(float angle)
        {
            angle %= 360f;
            if (angle > 180f) angle -= 360f;
            else if (angle < -180f) angle += 360f;
            return angle;
        }

        /// <summary>
        /// Moves from the current local position through the points at even speed (straight segments
        /// whatever the path type).
        /// </summary>
        public static Tweener DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10)
        {
            Vector3[] points = null;
            return new Tweener(target, duration, () =>
            {
                points = new Vector3[path.Length + 1];
                points[0] = target.localPosition;
                Array.Copy(path, 0, points, 1, path.Length);
            }, t => target.localPosition = PointOnPath(points, t));
        }

        private static Vector3 PointOnPath(Vector3[] points, float t)
        {
            float total = 0f;
            for (int i = 1; i < points.Length; i++)
            {
                total += Vector3.Distance(points[i - 1], points[i]);
            }
            float d = t * total;
            for (int i = 1; i < points.Length; i++)
            {
                float seg = Vector3.Distance(points[i - 1], points[i]);
                if (seg > 0f && d <= seg)
                {
                    return points[i - 1] + (points[i] - points[i - 1]) * (d / seg);
                }
                d -= seg;
            }
            return points[points.Length - 1];
        }

        #endregion

        #region Fades and others

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return Fade(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static Tweener DOFade(this Text target, float endValue, float duration)
        {
            return Fade(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static Tweener DOFade(this RawImage target, float endValue, float duration)
        {
            return Fade(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return Fade(target, () => target.color, c => target.color = c, endValue, duration);
        }

        private static Tweener Fade(Component target, Func<Color> get, Action<Color> set, float endValue, float duration)
        {
            float from = 0f;
            return new Tweener(target, duration, () => from = get().a, t =>
            {
                Color c = get();
                c.a = from + (endValue - from) * t;
                set(c);
            });
        }

        public static Tweener DOOrthoSize(this Camera target, float endValue, float duration)
        {
            float from = 0f;
            return new Tweener(target, duration, () => from = target.orthographicSize,
                t => target.orthographicSize = from + (endValue - from) * t);
        }

        /// <summary>Kills the running tweens made on target (not those inside a Sequence); complete is always false in src.</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            // The complete argument is ignored in this stub. In DOTween, DOKill(true) first sends
            // each tween to its end and fires its completion before killing it.
            return TweenRunner.KillTarget(target);
        }

        #endregion
    }
}
