/*
 * Overlay panel that reads a target transform, a scale and an offset from its open arguments and
 * hands them to its child clip image, which shows the clip around that target.
 */
namespace SydaTia.Game
{
    using DG.Tweening;
    using UnityEngine;
    using UnityEngine.UI;
    using Ixberex;

    public class UIClipPanel : AbstractPanel
    {
        UIClipImage m_ClipImage;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_ClipImage = GetComponentInChildren<UIClipImage>();
        }

        protected override void OnPanelOpen(params object[] args)
        {
            // Arguments must come in the order Transform, float, Vector3, and the scale must be a
            // boxed float, because a boxed int or double fails the unbox; the target also needs a
            // RectTransform.
            var transform = (Transform)args[0];
            var scale = (float)args[1];
            var offset = (Vector3)args[2];
            RectTransform rect = transform.GetComponent<RectTransform>();

            m_ClipImage.ShowClip(rect, scale, offset);
        }
    }
}
