/*
 * Daily-login pop-up showing remaining scratch cards and free wheel spins from GameData. Each line
 * is hidden when its count is zero or less, and the button hides the host panel with its
 * animation.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixberex;

namespace SydaTia.Game
{
    public class DailyLoginPop : BasePop
    {
        [SerializeField] private Text m_TxtScratch;
        [SerializeField] private Text m_TxtWheel;

        public override void Show(params object[] args)
        {

            m_TxtScratch.gameObject.SetActive(DataClassHandler<GameData>.data.m_ItemContentDate.GetCurCanUseScratchSum() > 0);
            // Each text is formatted even while hidden, with the count filling {0} of the
            // localized template.
            m_TxtScratch.text = string.Format(TDLanguageTable.Get("CommonPopPanel_Scratchetrs"), DataClassHandler<GameData>.data.m_ItemContentDate.GetCurCanUseScratchSum());
            m_TxtWheel.gameObject.SetActive(DataClassHandler<GameData>.data.m_FreeVideoCount > 0);
            m_TxtWheel.text = string.Format(TDLanguageTable.Get("CommonPopPanel_roulette"), DataClassHandler<GameData>.data.m_FreeVideoCount);
        }

        public override void BtnClick()
        {
            m_Panel.HideSelfWithAnim();
        }
    }
}
