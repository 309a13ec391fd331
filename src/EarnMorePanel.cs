/*
 * Offers ways to earn more. Some buttons open other panels (invite, wheel, flop game, gold catch),
 * two play a rewarded ad, and the mask closes the panel with its hide animation. The ad buttons
 * first check that the "Reward0" ad interface is ready and otherwise show a localized no-ad
 * message. Their result callbacks grant 10 clicks or 1000 tokens, but only when the ad both showed
 * and rewarded. The panel calls CloseSelfPanel once the hide animation completes.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Ixberex;
namespace SydaTia.Game
{
	public class EarnMorePanel : AbstractAnimPanel
	{
		[SerializeField] Button m_BtnInvite;
		[SerializeField] Button m_BtnAD;
		[SerializeField] Button m_BtnWheel;
		[SerializeField] Button m_BtnFlop;
		[SerializeField] Button m_BtnCatch;
		[SerializeField] Button m_BtnFreeToken;

		[SerializeField] Button m_BtnMaskClose;

		protected override void OnUIInit ()
		{
			base.OnUIInit ();
			m_BtnInvite.onClick.AddListener (OnClickInvite);
			m_BtnAD.onClick.AddListener (OnClickAD);
			m_BtnWheel.onClick.AddListener (OnClickWheel);
            m_BtnFlop.onClick.AddListener(OnClickFlop);
			m_BtnCatch.onClick.AddListener (OnClickCatch);
			m_BtnMaskClose.onClick.AddListener (OnClickClose);
			m_BtnFreeToken.onClick.AddListener (OnClickFreeToken);
		}

		protected override void OnOpen ()
		{
			base.OnOpen ();
		}

		protected override void OnClose ()
		{
			base.OnClose ();
		}

		#region PanelAnim

		protected override void OnPanelHideComplete ()
		{
			base.OnPanelHideComplete ();
			// Closing here rather than in OnClickClose lets the hide animation play to the end
			// first.
			CloseSelfPanel ();
		}

		#endregion
		void OnClickClose ()
		{
			HideSelfWithAnim ();
		}

		void OnClickInvite ()
		{
			UIMgr.S.OpenPanel(UIID.InvitePanel);
		}

		void OnClickAD ()
		{
			if (AdsMgr.S.GetAdInterface("Reward0").isAdReady)
            {
				// Readiness is checked on "Reward0", but the ad is shown with placement "Reward".
				// The string passed to Show tags where the call came from.
				AdDisplayer.Builder ().SetOnAdShowResultCallback (OnAdFinishedEvent).SetForceShow (true).SetPlacementID ("Reward").Show ("EarnMoreClick");
            }
            else
            {
				FloatMessage.S.ShowMsg (TDLanguageTable.Get ("Common_No_Ad"));
            }
		}

		void OnClickWheel ()
		{
			UIMgr.S.OpenPanel (UIID.WheelPanel);
		}

        void OnClickFlop()
        {
            UIMgr.S.OpenPanel(UIID.FlopGamePanel);
        }

		void OnClickCatch ()
		{
			UIMgr.S.OpenPanel (UIID.CatchGoldPanel);
		}

		void OnClickFreeToken ()
		{
			if (AdsMgr.S.GetAdInterface("Reward0").isAdReady)
            {
				AdDisplayer.Builder ().SetOnAdShowResultCallback (OnAdFreeTokenFinishedEvent).SetForceShow (true).SetPlacementID ("Reward").Show ("EarnMoreToken");
            }
            else
            {
				FloatMessage.S.ShowMsg (TDLanguageTable.Get ("Common_No_Ad"));
            }
		}
		/// <summary>
		/// Both flags must be true, so an ad that showed without rewarding grants nothing.
		/// </summary>
		protected void OnAdFinishedEvent (bool show, bool reward, string rewardID)
		{
			if (show) {
				if (reward) {
					PlayerInfoMgr.AddClick (10);
				}
			}
		}

		protected void OnAdFreeTokenFinishedEvent (bool show, bool reward, string rewardID)
		{
			if (show) {
				if (reward) {
					// A fixed amount, not scaled by the token rate that the flop cards use.
					PlayerInfoMgr.AddTokens (1000);
				}
			}
		}
	}
}
