/*
 * Guide pop-up that fills localized title and description whenever it gets any open arguments. Its
 * close button stores the don't-show-again toggle in PlayerPrefs key "atstip" (1 checked, 0 not)
 * and hides the host panel with its animation.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class CommonPlayTipsPop : BasePop
    {
        [SerializeField] private Text m_TxtTitle;
        [SerializeField] private Text m_TxtTip;
        [SerializeField] private Toggle m_ToggleNoShow;

        public override void Show(params object[] args)
        {
            if (args == null || args.Length <= 0)
            { 
                return;
            }
            m_TxtTitle.text = TDLanguageTable.Get("Lotto_Guide_Title");
            m_TxtTip.text = TDLanguageTable.Get("Lotto_Guide_Des_1");
        }
        public override void BtnClick()
        {
            PlayerPrefs.SetInt("atstip", m_ToggleNoShow.isOn ? 1 : 0);
            m_Panel.HideSelfWithAnim();
        }
    }
}
