using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// The guide's clip window: its own rect is the lit hole placed over a target rect, the rest of
    /// the mask stays dark.
    /// </summary>
    public class UIClipImage : MonoBehaviour
    {
        /// <summary>
        /// The hole takes the target's world position plus offset and the target's size times
        /// scale, so a scale above 1 leaves a margin round the target.
        /// </summary>
        public void ShowClip(RectTransform rect, float scale, Vector3 offset)
        {
            RectTransform rectSelf = GetComponent<RectTransform>();
            rectSelf.position = rect.position + offset;
            rectSelf.sizeDelta = rect.sizeDelta * scale;
            gameObject.SetActive(true);
        }
    }
}
