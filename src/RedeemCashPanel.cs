/*
 * Cash redeem popup that shows m_Paypal on each open and hides it again after a 0.5 delay posted
 * to Timer.S. Closing plays the click sound and hides the panel with animation, and the panel
 * closes once the hide ends.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;
using Random = System.Random;

namespace SydaTia.Game
{
    public class RedeemCashPanel : AbstractAnimPanel
    {
        [SerializeField]
        private Button m_BtnClose;
        [SerializeField]
        private Image m_Paypal;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_BtnClose.onClick.AddListener(OnClickClose);
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            m_Paypal.gameObject.SetActive(true);
            // OnOpen runs on every open, so the image is shown again and a new hide is scheduled
            // each time.
            Timer.S.Post2Really(HidePay, 0.5f);
        }

        private void HidePay(int time)
        {
            m_Paypal.gameObject.SetActive(false);
        }

        protected override void OnClose()
        {
            base.OnClose();
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }

        private void OnClickClose()
        {
            AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
            HideSelfWithAnim();
        }

        public override BackKeyCodeResult OnBackKeyDown()
        {
            this.HideSelfWithAnim();
            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }
    }
}
