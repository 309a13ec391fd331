/*
 * Switches which shadow visuals of a fish are shown: a sprite shadow, an animated shadow, and an
 * upper animation whose renderer SetShadowState always sets opposite to the animated shadow's.
 */
using UnityEngine;
using Spine.Unity;
using Ixberex;
using DG.Tweening;

namespace SydaTia.Game
{
    public class FishAnimBinder : MonoBehaviour
    {
        public SpriteRenderer sprShadow;
        public SkeletonAnimation animShadow;
        public SkeletonAnimation animUp;

        /// <summary>
        /// High quality shows the animated shadow and hides the sprite shadow; low quality does the
        /// reverse.
        /// </summary>
        public void SwitchQuality(bool high)
        {
            if (sprShadow != null) sprShadow.gameObject.SetActive(!high);
            animShadow.gameObject.SetActive(high);
        }

        public void SetShadowState(bool state)
        {
            if (sprShadow) sprShadow.gameObject.SetActive(state);
            animShadow.GetComponent<Renderer>().enabled = state;
            animUp.GetComponent<Renderer>().enabled = !state;
        }

        public void LoadSprite(ResLoader loader, string spr)
        {
            if (sprShadow != null)
            {
                sprShadow.sortingOrder = -10;
                sprShadow.transform.rotation = Quaternion.Euler(0, 0, -90);
            }
        }
    }
}
