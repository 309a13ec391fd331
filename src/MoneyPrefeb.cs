/*
 * Holds the money button's state: MainGamePanel reads and sets Type to decide whether the next tap
 * grants a scratch card, and resets Img's colour.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class MoneyPrefeb : MonoBehaviour
    {
        [SerializeField]
        private Image m_ImgBg;

        private MoneyType m_Type;
        private float m_Speed = 2200f;
        private float m_EndY = 1500f;

        public Image Img { get => m_ImgBg; }

        public MoneyType Type { get => m_Type; set => m_Type = value; }

        public void Init(MoneyType type)
        {
            m_Type = type;
        }
    }
}
