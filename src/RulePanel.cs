/*
 * Shows the rule image for one game type and tells listeners through EventID.OnIsOpenRulePanel
 * while the panel is open. OnPanelOpen picks the sprite from the RuleType in args[0] and sends
 * true, and OnClose sends false.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class RulePanel : AbstractAnimPanel
    {
        [SerializeField]
        private Button m_BtnBack;
        [SerializeField]
        private Image m_ImgRule;
        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_BtnBack.onClick.AddListener(OnClickClose);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            if (args == null || args.Length <= 0)
            {
                // Without arguments no open event is sent, though OnClose still sends false.
                return;
            }
            RuleType ruleType = (RuleType)args[0];

            // Scratch, Lotto and Wheel each map to their own sprite; any other RuleType keeps the
            // previous sprite, which is still resized, and the open event is still sent.
            if(ruleType == RuleType.Scratch)
            {
                m_ImgRule.sprite = FindSprite("zi02");
            }else if(ruleType == RuleType.Lotto)
            {
                m_ImgRule.sprite = FindSprite("zi03");
            }else if(ruleType == RuleType.Wheel)
            {
                m_ImgRule.sprite = FindSprite("zi01");
            }
            else
            {

            }
            // Sizes the image to the chosen sprite's own pixel dimensions.
            m_ImgRule.SetNativeSize();
            TSingleton<EventSystem>.S.Send(EventID.OnIsOpenRulePanel,true);
        }

        protected override void OnClose()
        {
            base.OnClose();
            TSingleton<EventSystem>.S.Send(EventID.OnIsOpenRulePanel,false);
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }
        void OnClickClose()
        {
            HideSelfWithAnim();
        }

        public override BackKeyCodeResult OnBackKeyDown()
        {
            this.HideSelfWithAnim();
            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }

    }
}
