/*
 * Scratch-card tip pop-up. args[2] must be a TDItemScratch: its scratch entry names the large
 * target sprite to load, and its earn value fills the win text. Closing saves the don't-show-again
 * toggle under "atstip", hides the panel and sends OnCanScratch.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class PlayTipsPop : BasePop
    {
        [SerializeField] private Image m_TagetImage;
        [SerializeField] private Text m_WinText;
        [SerializeField] private Toggle m_ToggleNoShow;

        public override void Show(params object[] args)
        {
            TDItemScratch tDItem_Scratch = (TDItemScratch)args[2];
            TDScratch tDScratch = TDScratchTable.GetData(tDItem_Scratch.id_Scratch);

            m_TagetImage.sprite = GameExtensions.FindSprite(m_Loader, "ScratchItemSpritesData", string.Format("scratch_item_{0}_L", tDScratch.img_Taget));
            m_TagetImage.SetNativeSize();
            // earn_Type 0 prints the currency symbol and amount; any other type prints "* amount"
            // and leaves {0} unused.
            m_WinText.text = string.Format(tDItem_Scratch.earn_Type == 0 ? "{0} {1}" : "* {1}", TMonoSingleton<GameplayMgr>.S.m_StrDollerSymbol, tDItem_Scratch.earn);
        }

        public override void BtnClick()
        {
            PlayerPrefs.SetInt("atstip", m_ToggleNoShow.isOn ? 1 : 0);
            m_Panel.HideSelfWithAnim();
            TSingleton<EventSystem>.S.Send<EventID>(EventID.OnCanScratch);
        }
    }
}
