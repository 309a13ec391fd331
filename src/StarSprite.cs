/*
 * On start, runs an endless shine on this object's Image with 0.8 s phases and a random 0.1 to 1.7
 * s delay.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixberex;

namespace SydaTia.Game
{
    public class StarSprite : MonoBehaviour
    {
        Image m_Image; 
        void Start()
        {
            m_Image = GetComponent<Image>();
            Anim.PlayShine(m_Image,0.8f,RandomHelper.Range(0.1f,1.7f),RandomHelper.Range(0.9f,1.2f));
        }
    }
}
