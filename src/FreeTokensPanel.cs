/*
 * Free-token panel whose buttons stay hidden behind a waiting panel for a random half to one
 * second after each open. The buttons then offer a rewarded video worth 1000 tokens or open the
 * invite panel. The back button and the back key hide it with animation, and it closes itself when
 * hiding finishes.
 */
using Ixberex;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class FreeTokensPanel : AbstractAnimPanel
    {
        [SerializeField]
        Button m_BtnBack;

        [SerializeField]
        Button[] m_BtnFrees;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_BtnBack.onClick.AddListener(OnClickBack);
            foreach (var btn in m_BtnFrees)
            {
                // Each button is bound to the public method named OnClick plus its GameObject
                // name, so a button named Video calls OnClickVideo; renaming the object breaks the
                // binding.
                var method = GetType().GetMethod(string.Format("OnClick{0}", btn.gameObject.name));
                if (method == null)
                {
                    return;
                }
                btn.onClick.AddListener(()=> {
                    method.Invoke(this, null);
                });
            }
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            OpenDependPanel(UIID.UIActivityIcon);
            foreach (var btn in m_BtnFrees)
            {
                // Buttons are hidden on every open and only come back in ShowBtn.
                btn.gameObject.SetActive(false);
            }
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.WaittingPanel);
            StartCoroutine(ShowBtn());
        }

        IEnumerator ShowBtn()
        {
            // RandomHelper.Range picks a delay between 0.5 and 1.0 seconds, after which the
            // buttons appear and the waiting panel closes.
            yield return new WaitForSeconds(RandomHelper.Range(0.5f, 1.0f));
            foreach (var btn in m_BtnFrees)
            {
                btn.gameObject.SetActive(true);
            }
            TMonoSingleton<UIMgr>.S.ClosePanelAsUIID(UIID.WaittingPanel);
        }

        protected override void OnClose()
        {
            base.OnClose();
        }

        protected override void OnPanelHideComplete() {
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }

        void OnClickBack()
        {
            HideSelfWithAnim();
        }

        public void OnClickVideo()
        {
            if (TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady)
            {
                AdDisplayer.Builder().SetOnAdShowResultCallback(OnAdFinishedEvent).SetForceShow(true).SetPlacementID("Reward").Show("FreeToken");
            }
            else
            {
                TSingleton<FloatMessage>.S.ShowMsg(TDLanguageTable.Get("Common_No_Ad"));
            }
        }

        public void OnClickInvite()
        {
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.InvitePanel);
        }

        protected void OnAdFinishedEvent(bool show, bool reward, string rewardID)
        {
            // Tokens are granted only when the ad was both shown and rewarded.
            if (show && reward)
            {
                PlayerInfoMgr.AddTokens(1000);
            }
        }

        public override BackKeyCodeResult OnBackKeyDown()
        {
            HideSelfWithAnim();
            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }
    }
}
