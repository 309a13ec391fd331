/*
 * Star-rating popup: tapping a star fills it and every star before it, logs the choice, opens the
 * store rating page for the fifth star, and hides the panel. However it is hidden, the
 * hide-complete step removes the mask, closes the panel and stores HasRate = 1 in PlayerPrefs.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class RatePanel : AbstractAnimPanel
    {
        [SerializeField]
        private Toggle[] m_StarToggles;

        private ResLoader m_Loader;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_Loader = ResLoader.Allocate("RatePanel");
            for (int i = 0; i < m_StarToggles.Length; i++)
            {
                // A per-iteration copy, so each listener keeps its own star index rather than the
                // loop variable's final value.
                var index = i;
                m_StarToggles[i].onValueChanged.AddListener(delegate (bool isSelect)
                {
                    if (isSelect)
                    {
                        ShowStar(index);
                    }
                });
            }
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            OpenDependPanel(EngineUI.MaskPanel);
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseDependPanel(EngineUI.MaskPanel);
            CloseSelfPanel();
            PlayerPrefs.SetInt("HasRate", 1);
        }

        public override BackKeyCodeResult OnBackKeyDown()
        {
            this.HideSelfWithAnim();
            // The back key hides the panel with animation and blocks further back handling.
            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }

        private void OnClickOKButton()
        {
            AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
            SocialMgr.S.OpenMarketRatePage();
            HideSelfWithAnim();
        }

        private void OnClickCancelButton()
        {
            AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
            HideSelfWithAnim();
        }

        private void ShowStar(int index)
        {
            DataAnalysisMgr.S.CustomEvent("RateStar", index.ToString());
            // SetIsOnWithoutNotify lights stars 0 to index without calling their listeners, so
            // ShowStar does not run again; the third star (index 2) fills three stars, and index
            // 4, the fifth, also opens the rating page.
            for (int i = 0; i <= index; i++)
            {
                m_StarToggles[i].SetIsOnWithoutNotify(true);
                m_StarToggles[i].GetComponent<Image>().sprite = GameExtensions.FindSprite(m_Loader, "CommonSpritesData", "ui-star-2");
            }
            if (index == 4)
            {
                Log.i("OpenMarketRatePage");
                SocialMgr.S.OpenMarketRatePage();
            }
            HideSelfWithAnim();
        }
    }
}
