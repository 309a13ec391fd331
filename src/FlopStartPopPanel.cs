/*
 * Acts as the entry popup for the flop game, with two ways to start. The player can watch a
 * rewarded ad, which needs a saved free count above zero and a ready "Reward0" ad, or pay 2000
 * tokens. Starting logs an analytics event, increments today's flop count, marks the record dirty
 * and opens FlopGamePanel. The ad path also uses up one free count and records its time. Update
 * refreshes the free-count text and the countdown every frame, showing the countdown only while
 * the saved last time is not "0".
 */
using UnityEngine;
using UnityEngine.UI;
using Ixberex;
namespace SydaTia.Game
{
	public class FlopStartPopPanel : AbstractAnimPanel
	{
		
		[SerializeField] Button m_BtnAD;
		[SerializeField] Button m_BtnToken;
		[SerializeField] Button m_BtnClose;
		[SerializeField] Text m_TxtCount;
		[SerializeField] Text m_TxtCountDownTime;
		[SerializeField] Text m_TxtCost;
		protected override void OnUIInit ()
		{
			base.OnUIInit ();
			m_BtnAD.onClick.AddListener (OnClickAD);
			m_BtnToken.onClick.AddListener (OnClickToken);
			m_BtnClose.onClick.AddListener (OnClickClose);
			var num = 2000;
			// This label is fixed text; its 2000 is separate from m_SpendTockenSum, so the two
			// must be changed together.
			m_TxtCost.text = string.Format("{0} TOKENS TO PLAY", BigIntHelper.Convert2CurrencyFormat(num.ToString(), 3));
		}

		protected override void OnOpen ()
		{
			base.OnOpen ();
		}

		int m_Timer;
		void Update ()
		{
			UpdateUI ();
		}

		void UpdateUI ()
		{
			// The format receives the saved free count and the constant 3 as its two arguments.
			m_TxtCount.text = string.Format (TDLanguageTable.Get ("Wheel_Free_Count"), DataClassHandler<GameData>.data.m_FreeFlopCardCount, 3);
			if (DataClassHandler<GameData>.data.lastFlopCardTime != "0") {
				if (!m_TxtCountDownTime.gameObject.activeSelf) {
					m_TxtCountDownTime.gameObject.SetActive (true);
					// The text and its parent are shown and hidden together.
					m_TxtCountDownTime.transform.parent.gameObject.SetActive (true);
				}
				m_TxtCountDownTime.text = string.Format (TDLanguageTable.Get ("Wheel_Next_Time"), DateFormatHelper.FormatRemainTime (DataClassHandler<GameData>.data.lastFlopCardTime.GetLeftFromTimestamp ()));
			} else {
				m_TxtCountDownTime.gameObject.SetActive (false);
				m_TxtCountDownTime.transform.parent.gameObject.SetActive (false);
			}
		}

		protected override void OnClose ()
		{
			base.OnClose ();
		}

		protected override void OnPanelHideComplete ()
		{
			base.OnPanelHideComplete ();
			CloseSelfPanel ();
		}

		void OnClickClose ()
		{
			HideSelfWithAnim ();
		}

		/// <summary>
		/// The token cost of one paid game, passed as a negative amount to AddTokens and
		/// AddStatement.
		/// </summary>
		int m_SpendTockenSum = 2000;

		void OnClickAD ()
		{
			if (DataClassHandler<GameData>.data.m_FreeFlopCardCount > 0) {
				if (AdsMgr.S.GetAdInterface("Reward0").isAdReady)
                {
					AdDisplayer.Builder ().SetOnAdShowResultCallback (OnAdFinishedEvent).SetForceShow (true).SetPlacementID ("Reward").Show ("FlopStart");
                }
                else
                {
					FloatMessage.S.ShowMsg (TDLanguageTable.Get ("Common_No_Ad"));
                }
			} else {
				FloatMessage.S.ShowMsg ("No Chance");
			}
		}

		void OnClickToken ()
		{
			// AddTokens with a negative amount acts as the spend. Its bool result gates the start,
			// so when it returns false nothing opens.
			if (PlayerInfoMgr.AddTokens (-m_SpendTockenSum)) {
				PlayerInfoMgr.AddStatement (FromType.Surprise, 0, -m_SpendTockenSum);
				StartGame ();
			}
		}

		void StartGame ()
		{
            DataAnalysisMgr.S.CustomEvent("Game", "FlopCard");
            
			DataClassHandler<GameData>.data.m_RecordDate.m_FlopCardToday++;
			DataClassHandler<GameData>.data.m_RecordDate.SetDataDirty ();
			UIMgr.S.OpenPanel (UIID.FlopGamePanel);
		}

		void OnAdFinishedEvent (bool isShowSuccess, bool isRewardSuccess, string rewardID)
		{
			if (isShowSuccess&&isRewardSuccess) {
				StartGame ();
				// The free count is used up and its time recorded only after StartGame has opened
				// the game.
				DataClassHandler<GameData>.data.m_FreeFlopCardCount--;
				DataClassHandler<GameData>.data.RecordFreeFlopCardTime ();
			} 
            // Runs whatever the ad result, so the count and countdown text reflect the current
            // saved data.
            UpdateUI();
		}
	}
}
