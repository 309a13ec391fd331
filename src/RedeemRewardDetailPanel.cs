/*
 * Shows the detail of one reward picked from the redeem list and decides whether its button
 * redeems or asks the player to earn more tokens. OnPanelOpen reads the reward from args[0]. A
 * second argument of any value makes the cost the reward's price with a cash icon; otherwise the
 * cost is needTokens with a gold icon. UpdateUI compares the player's tokens with that cost to
 * pick the button label and the shortfall text. OnClickRedeem makes the same comparison to either
 * show a rewarded ad or open the email panel, and a rewarded ad adds tokens and runs UpdateUI
 * again.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using System.Numerics;
using Ixberex;
using UnityEngine.Events;
using PDollarGestureRecognizer;
using Random = UnityEngine.Random;

namespace SydaTia.Game
{
	public class RedeemRewardDetailPanel : AbstractAnimPanel
	{
		[SerializeField]
		private Image m_ImgCard;
		[SerializeField]
		private Text m_TxtTokens;
		[SerializeField]
		private Text m_TxtRelease;
		[SerializeField]
		private Text m_TxtPrice;
		[SerializeField]
		private Button m_BtnClose;
		[SerializeField]
		private Text m_TxtBtn;
		[SerializeField]
		private Button m_BtnRedeem;
		[SerializeField]
		private Image m_ImgToken;

		private TDReward m_Data;
		/// <summary>
		/// Cost checked against the player's tokens: needTokens normally, or price when the panel
		/// is opened with a second argument.
		/// </summary>
		private int m_NeedTokens;
		protected override void OnUIInit()
		{
			base.OnUIInit();
			m_BtnClose.onClick.AddListener(OnClickClose);
			m_BtnRedeem.onClick.AddListener(OnClickRedeem);
		}

		protected override void OnPanelOpen(params object[] args)
		{
			// Without a reward argument nothing is set or refreshed, so the panel keeps whatever
			// the last open gave it.
			if (args == null || args.Length <= 0)
			{
				return;
			}
			m_Data = (TDReward)args[0];
			m_NeedTokens = m_Data.needTokens;
			ShowSubElements("DetialPaneldDetialPanel_Sub", null);
			TSingleton<EventSystem>.S.Send(EventID.OnNoTokens);
			OpenDependPanel(UIID.BottomInfoPanel);
			if (args.Length > 1)
			{
				m_ImgToken.sprite = FindSprite("ui-side_cash_s");
				m_NeedTokens = m_Data.price;
				// Hiding the shortfall text here holds only until UpdateUI below, which shows it
				// again whenever the player has fewer tokens than the cost.
				m_TxtRelease.gameObject.SetActive(false);
			}
			else
			{
				m_ImgToken.sprite = FindSprite("ui_icon_gold");
				m_TxtRelease.gameObject.SetActive(true);
			}
			UpdateUI();
		}

		private void UpdateUI()
		{
			m_ImgCard.sprite = FindSprite(m_Data.img_bg);
			m_TxtPrice.text = string.Format("{0} {1}", "$", m_Data.price);
			m_TxtTokens.text = BigIntHelper.Convert2CurrencyFormat(m_NeedTokens.ToString(), 3);
			// The button label switches between earning free tokens and redeeming, based on tokens
			// held versus cost.
			if (DataClassHandler<GameData>.data.GetTokens() < m_NeedTokens)
			{
				m_TxtBtn.text = TDLanguageTable.Get("RedeemRewardDetial_FreeToken");
				m_TxtRelease.gameObject.SetActive(true);
				// Shortfall shown in the release text; for example a cost of 5000 with 3200 tokens
				// held gives 1800.
				int need = m_NeedTokens - DataClassHandler<GameData>.data.GetTokens();
				m_TxtRelease.text = string.Format(TDLanguageTable.Get("RedeemRewardDetial_Release"),BigIntHelper.Convert2CurrencyFormat(need.ToString(),3));
			}
			else
			{
				m_TxtBtn.text = TDLanguageTable.Get("RedeemRewardDetial_Btn_Redeem");
				m_TxtRelease.gameObject.SetActive(false);
			}
		}

        protected override void OnPanelHideComplete()
		{
			base.OnPanelHideComplete();
			// Once the hide animation ends the panel is closed, so the next open fills it again
			// through OnPanelOpen.
			CloseSelfPanel();
		}

		void OnClickClose()
		{
			// The sub-elements hide first and HideSelfWithAnim runs as their completion callback,
			// so the panel's own hide waits for them.
			HideSubElements("DetialPaneldDetialPanel_Sub", HideSelfWithAnim);
		}

        private void OnClickRedeem()
        {
			if(DataClassHandler<GameData>.data.GetTokens() < m_NeedTokens)
            {
                // Only the "Reward0" ad interface is checked for readiness before an ad is shown
                // with placement "Reward"; if it isn't ready, a no-ad message appears instead.
                if (TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady)
                {
                    AdDisplayer.Builder().SetOnAdShowResultCallback(OnAdFinishedEvent)
                        .SetForceShow(true).SetPlacementID("Reward").Show("RedeemPanel");
                }
                else
				{
					TSingleton<FloatMessage>.S.ShowMsg(TDLanguageTable.Get("Common_No_Ad"));      
                }
			}
            else
            {
				// With enough tokens the email panel opens and no ad is involved.
				UIMgr.S.OpenPanel(UIID.EmailPanel);
            }
        }
        private void OnAdFinishedEvent(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
			// Tokens are granted only when the ad both showed and reported a reward; the label and
			// the tokens still needed are refreshed afterwards.
			if(isShowSuccess && isRewardSuccess)
            {
				// Each rewarded view adds 1000 tokens; with a cost of 2500 and 800 held, two views
				// reach 2800 and UpdateUI switches the button to redeem.
				PlayerInfoMgr.AddTokens(1000);
				UpdateUI();
            }
        }

        public override BackKeyCodeResult OnBackKeyDown()
		{
			OnClickClose();
			// The back key acts like the close button and reports the key as handled.
			return BackKeyCodeResult.PROCESS_AND_BLOCK;
		}

    }

}
