using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    /// <summary>
    /// A plain list card: it shows what its row earns and, on tap, opens its screen through
    /// ListItemBase's default click. Scratch banners and every style that needs nothing more use
    /// it.
    /// </summary>
    public class ItemBanner : ListItemBase
    {
        [SerializeField]
        private Text m_TxtEarn;

        public override void SetPro(TDItemScratch tDItemScratch)
        {
            base.SetPro(tDItemScratch);
            // Same form as ScratchPanel's title: the dollar symbol for cash (earn_Type 0), "*" for
            // tokens; rows that earn nothing show no text.
            string symbol = tDItemScratch.earn_Type == 0 ? TMonoSingleton<GameplayMgr>.S.m_StrDollerSymbol : "*";
            m_TxtEarn.text = tDItemScratch.earn > 0 ? string.Format("^ {0} {1}", symbol, tDItemScratch.earn) : string.Empty;
        }
    }
}
