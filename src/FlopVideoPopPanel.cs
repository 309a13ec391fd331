/*
 * Pop-up for the flop game that offers either a rewarded video for one extra free flop or a
 * continue button that reveals all rewards. Both paths hide the panel with its animation, and the
 * panel closes itself once hiding finishes.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class FlopVideoPopPanel : AbstractAnimPanel
    {
        [SerializeField]
        Button m_BtnAD;

        [SerializeField]
        Button m_BtnContinue;

        FlopGamePanel m_Panel;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_BtnAD.onClick.AddListener(OnClickAD);
            m_BtnContinue.onClick.AddListener(OnClickContine);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            if(args==null||args.Length<=0){
                return;
            }

            // The first open argument must be the owning FlopGamePanel; with no arguments, the
            // reference from an earlier open is kept.
            m_Panel =(FlopGamePanel) args[0];
        }

        protected override void OnClose()
        {
            base.OnClose();
        }

        protected override void OnPanelHideComplete() {
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }

        void OnClickAD()
        {
            if (TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady)
            {
                AdDisplayer.Builder().SetOnAdShowResultCallback(OnAdFinishedEvent).SetForceShow(true).SetPlacementID("Reward").Show("FlopAgain");
            }
            else
            {
                TSingleton<FloatMessage>.S.ShowMsg(TDLanguageTable.Get("Common_No_Ad"));
            }
        }

        void OnClickContine()
        {
            m_Panel.ShowAllReward();
            HideSelfWithAnim();
        }

        protected void OnAdFinishedEvent(bool show, bool reward, string rewardID)
        {
            // Only a shown and rewarded ad grants the extra flop; any other result leaves the
            // panel open.
            if (show && reward)
            {
                m_Panel.AddFreeCount(1);
                HideSelfWithAnim();
            }
        }
    }
}
