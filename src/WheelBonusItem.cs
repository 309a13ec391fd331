/*
 * Runs a prize wheel: OnInit builds one node per reward slot, and a spin starts from a token
 * payment or a rewarded ad. StartWheel picks a slot index, lets per-day rules override it, rotates
 * the wheel to that slot and counts the spin for today. WheelComplete then re-enables the buttons
 * and grants the slot's cash or tokens. SetPanel must run before any spin, because spins toggle
 * the panel's buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using Ixberex;

namespace SydaTia.Game
{
	public class WheelBonusItem : MonoBehaviour
	{
		[SerializeField]
		private Button m_BtnVideoWheel;
		[SerializeField]
		private Button m_BtnTokenWheel;
		[SerializeField]
		private GameObject m_WheelBg;
		[SerializeField]
		private WheelNode m_NodePrefeb;
		[SerializeField]
		private Transform m_Needle;
		[SerializeField]
		private Text m_TxtCount;
		[SerializeField]
		private Text m_TxtRecoverTime;

		private ResLoader m_Loader;
		private WheelPanel m_Panel;
        private bool m_IsADWheel;
		public int m_RewardCount = 4;
		/// <summary>
		/// 1-based wheel table id of the last spin's slot, read when the rotation tween completes.
		/// </summary>
		private int m_LastRewardId = -1;

		public void OnInit()
		{
			m_Loader = ResLoader.Allocate ("WheelPanel");
			m_BtnVideoWheel.onClick.AddListener (OnClickVideoWheel);
			m_BtnTokenWheel.onClick.AddListener(OnClickTokenWheel);
			InitWheel ();
			UpdateUI();
		}

		public void SetPanel(WheelPanel panel)
		{
			m_Panel = panel;
		}

		public void OnOpen()
        {
            m_IsADWheel = false;
            UpdateUI();
		}

		private void InitWheel()
		{
			// Slots are evenly spaced; with 4 slots, node i sits at 90*i degrees and shows table
			// row i+1.
			float angle = 360f / m_RewardCount;
			for (int i = 0; i < m_RewardCount; ++i) {
				GameObject node = Object.Instantiate(m_NodePrefeb.gameObject, m_WheelBg.transform, false) as GameObject;
				node.transform.localPosition = Vector3.zero;
				node.transform.localScale = Vector3.one;
				node.transform.localRotation = Quaternion.Euler(0, 0, angle * i);
				node.GetComponent<WheelNode>().SetReward(m_Loader, TDWheelTable.GetData(i + 1));
			}
			// Keeps the needle drawn above the newly added nodes.
			m_Needle.SetAsLastSibling();

			m_NodePrefeb.gameObject.SetActive(false);
		}

		/// <summary>
		/// Refreshes the free count and countdown text every frame.
		/// </summary>
		private void Update()
		{
			UpdateUI();
		}

		private void UpdateUI()
		{
			m_TxtCount.text = (string.Format(TDLanguageTable.Get("Wheel_Free_Count"), 
				DataClassHandler<GameData>.data.m_FreeVideoCount, 
				3));
			// A stored time of "0" hides the countdown; any other value shows the time left from
			// it.
			if (DataClassHandler<GameData>.data.lastFreeVideoTime != "0")
			{
				if (!m_TxtRecoverTime.gameObject.activeSelf)
				{
					m_TxtRecoverTime.gameObject.SetActive(true);
				}
				m_TxtRecoverTime.text = string.Format(TDLanguageTable.Get("Wheel_Next_Time"), 
					DateFormatHelper.FormatRemainTime(DataClassHandler<GameData>.data.lastFreeVideoTime.GetLeftFromTimestamp()));
			}
			else
			{
                m_TxtRecoverTime.gameObject.SetActive(false);
			}
		}

		private void OnClickTokenWheel()
		{
			// The spin starts only when AddTokens reports success for the 2000-token charge.
			if (PlayerInfoMgr.AddTokens(-2000))
			{
				PlayerInfoMgr.AddStatement (FromType.Roulette, 0, -2000);
				m_IsADWheel = false;
				StartWheel ();
				TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("Num_Whe_Coin");
			}
		}

		private void OnClickVideoWheel()
		{
			if (DataClassHandler<GameData>.data.m_FreeVideoCount > 0)
			{
				if (TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady)
				{
					// The free count is spent and the time recorded before the ad plays; the spin
					// itself starts in OnAdFinishedEvent.
					DataClassHandler<GameData>.data.m_FreeVideoCount--;

					DataClassHandler<GameData>.data.RecordFreeVideoTime();

					AdDisplayer.Builder()
						.SetOnAdShowResultCallback(OnAdFinishedEvent)
						.SetForceShow(true)
						.SetPlacementID("Reward")
						.Show("WheelPanel");

					TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("Num_Whe_Free");
				}
				else
				{
					TSingleton<FloatMessage>.S.ShowMsg("No available AD");
				}
			}
			else
			{
				TSingleton<FloatMessage>.S.ShowMsg(TDLanguageTable.Get("Wheel_No_Chance"));
			}
		}

		private void StartWheel()
		{
			m_Panel.SetBtnEnable(false);
			TMonoSingleton<AudioMgr>.S.PlaySound("effect_wheel_start");
			m_BtnVideoWheel.gameObject.SetActive(false);
			m_BtnTokenWheel.gameObject.SetActive (false);
			// reward is a 0-based slot index drawn by weight from the table's rates.
			var reward = TDWheelTable.CalcReward(RandomHelper.Range(0, TDWheelTable.SumRate()));
            // After more than 23 spins today, non-ad spins take one of the indexes in arr instead.
            if (!m_IsADWheel && DataClassHandler<GameData>.data.m_RecordDate.m_WheelToday > 23)
            {
                int[] arr = { 6, 8 };
                int r = RandomHelper.Range(0, arr.Length);
                reward = arr[r];
            }

            TDAsdt asdt = TDAsdtTable.GetData(DataClassHandler<GameData>.data.m_PlayDayCount);
            if (asdt != null)
            {
                // The row gives a 1-based id for today's spin count, so an id of 3 becomes index
                // 2, while 0 gives -1 and keeps the drawn index.
                int _reward = asdt.GetWheelRewardByCount(DataClassHandler<GameData>.data.m_RecordDate.m_WheelToday) - 1;
				if (_reward != -1)
				{
					reward = _reward;
				}
            }
            
			float wheelAngle = 360f / m_RewardCount;
			m_WheelBg.transform.DOKill();
			// 10800 degrees is 30 turns; with 4 slots and index 2 the target is 10800 - 180 - 180
			// = 10440, leaving node 2 at 180 degrees from its start. DOKill first stops any
			// running spin.
			m_WheelBg.transform.DORotate(new Vector3(0, 0, 10800f - reward * wheelAngle - 180f), 
				7.6f, RotateMode.FastBeyond360).OnComplete(WheelComplete).SetEase(Ease.InOutCubic);
			m_LastRewardId = reward + 1;

            // Incremented after the checks above, so the day's first spin is checked with a count
            // of 0.
            DataClassHandler<GameData>.data.m_RecordDate.m_WheelToday += 1;
            DataClassHandler<GameData>.data.m_RecordDate.SetDataDirty();
		}

		private void OnAdFinishedEvent(bool isShowSuccess, bool isRewardSuccess, string rewardID)
		{
			// A failed or unrewarded ad only refreshes the text.
			if (isShowSuccess && isRewardSuccess)
			{
                m_IsADWheel = true;
                StartWheel();
			}

			UpdateUI();
		}

		private void WheelComplete()
		{
			m_Panel.SetBtnEnable(true);
			m_BtnVideoWheel.gameObject.SetActive(true);
			m_BtnTokenWheel.gameObject.SetActive(true);
			UpdateUI();
			ShowWheelEffect ();
			GetRewardById(m_LastRewardId);
		}

		private void ShowWheelEffect()
		{

		}

		private void GetRewardById(int reward)
		{
            TDWheel data = TDWheelTable.GetData(reward);
			// Cash goes to AddCash and the statement's cash column; every other type is credited
			// as tokens.
			if (data.type == (int)RoundRewardtype.cash)
			{
				TMonoSingleton<UIMgr>.S.OpenPanel(UIID.CommonPopPanel, m_Panel, PopType.Reward, 0, data.num, null, false);
				PlayerInfoMgr.AddCash(data.num);
				PlayerInfoMgr.AddStatement (FromType.Roulette, data.num, 0);
			}
			else
			{
				TMonoSingleton<UIMgr>.S.OpenPanel(UIID.CommonPopPanel, m_Panel, PopType.Reward, int.Parse(data.num.ToString()), 0, null, false);
				PlayerInfoMgr.AddTokens(int.Parse(data.num.ToString()));
				PlayerInfoMgr.AddStatement (FromType.Roulette, 0, int.Parse(data.num.ToString()));
			}
		}
	}
}
