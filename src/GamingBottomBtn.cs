/*
 * Bottom tab button whose SetSelect tints the background, shows the underline image and swaps the
 * title colour for the selected tab.
 */
using DG.Tweening;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class GamingBottomBtn : MonoBehaviour
    {
        [SerializeField]
        Text m_TxtTitle;

        [SerializeField]
        Image m_ImgBottom;

        [SerializeField]
        Image m_ImgBg;

        [SerializeField]
        Button m_BtnBg;

        public Color m_ColorSelect = new Color(1, 0.7f, 0.7f, 1);

        public Color m_ColorUnSelect = Color.white;

        public Button Btn
        {
            get
            {
                // Falls back to a Button on the same object when none is assigned.
                if (m_BtnBg == null)
                {
                    m_BtnBg = GetComponent<Button>();
                }
                return m_BtnBg;
            }
        }

        void Awake()
        {
            if (m_ImgBg == null)
            {
                m_ImgBg = GetComponent<Image>();
            }
        }

        public void SetSelect(bool IsSelect)
        {
            // Without a background image the call does nothing, leaving the title and underline
            // unchanged.
            if (m_ImgBg == null)
            {
                return;
            }
            m_ImgBg.color = IsSelect ? m_ColorSelect : m_ColorUnSelect;
            m_ImgBottom.gameObject.SetActive(IsSelect);
            // A selected title takes the unselected background colour, white by default; an
            // unselected title is gray.
            m_TxtTitle.color = IsSelect ? m_ColorUnSelect : new Color(0.56f, 0.56f, 0.56f);
        }
    }
}
