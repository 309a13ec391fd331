/*
 * One cell of the sign-in grid. SignPanel fills it through SetData with a shared loader, the
 * owning panel and the day's TDSign row. A click forwards the cell to the panel, which decides
 * whether it is today's entry. ShowGetAnim marks the cell as claimed and calls back when the fade
 * ends.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Ixberex;

namespace SydaTia.Game
{
    public class SignPrefeb : UListItemView
    {
        [SerializeField]
        private Image m_ImgDay;
        [SerializeField]
        private Text m_TxtDay;
        [SerializeField]
        private Text m_TxtReward;
        [SerializeField]
        private Button m_BtnReward;
        [SerializeField]
        private Image m_ImgGou;

        private TDSign m_Data;


        private SignPanel m_Panel;

        private ResLoader m_Loader;

        public TDSign Data
        {
            get { return m_Data; }
        }

        void Start()
        {
            m_BtnReward.onClick.AddListener(OnClickReward);
            m_ImgGou.gameObject.SetActive(false);
        }

        public void SetData(Ixberex.ResLoader loader, SignPanel panel, TDSign data)
        {
            m_Loader = loader;

            m_Panel = panel;
            m_Data = data;

            m_ImgDay.sprite = m_Loader.FindSprite("SignSpritesData", "ui_sign_bg_normal");

            m_TxtDay.text = string.Format(TDLanguageTable.Get("Sign_Day_Count"), data.id);

            m_TxtReward.text = string.Format("{0}", data.num);
        }


        void OnClickReward()
        {
            // Cells not yet given data by SetData ignore clicks.
            if (m_Data == null)
            {
                return;
            }
            m_Panel.GetRewardByItem(this);
        }

        public void SetAlpha(float a)
        {
        }

        public void ShowGetAnim(TweenCallback action)
        {
            m_ImgGou.gameObject.SetActive(true);
            // The check mark grows from zero to 0.8 scale over 0.3 seconds, while the background
            // switches to the dark sprite.
            m_ImgGou.transform.localScale = Vector3.zero;
            m_ImgGou.transform.DOScale(Vector3.one * 0.8f, 0.3f);
            m_ImgGou.color = new Color(0, 0, 0, 1f);
            m_ImgDay.sprite = m_Loader.FindSprite("SignSpritesData", "ui_sign_bg_dark");

            // The callback runs when the 0.7-second fade finishes, not when the shorter scale
            // tween ends.
            DOTween.Sequence().Append(m_ImgGou.DOFade(1f, 0.7f)).OnComplete(action);
        }
    }
}
