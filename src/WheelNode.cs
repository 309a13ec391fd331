/*
 * Shows one wheel slot: SetReward stores the slot's table row and writes its label, prefixed with
 * the currency symbol for cash or an asterisk for other types.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixberex;

namespace SydaTia.Game
{
	public class WheelNode : MonoBehaviour
	{
		[SerializeField]
		private Text m_RewardText;
		[SerializeField]
		private Image m_RewardImage;
		[SerializeField]
		private Image m_BgImage;

		private TDWheel m_Data;

		/// <summary>
		/// Returns null until SetReward has run.
		/// </summary>
		public TDWheel GetData()
		{
			return m_Data;
		}

		public void SetReward(Ixberex.ResLoader loader, TDWheel data)
		{
			m_RewardImage.gameObject.SetActive(false);
			m_Data = data;
			if (m_Data.type == (int)RoundRewardtype.cash)
			{
				m_RewardText.text = string.Format("{0} {1}", TMonoSingleton<GameplayMgr>.S.m_StrDollerSymbol, m_Data.num);
			}
			else
			{
				m_RewardText.text = string.Format("* {0}", m_Data.num);
			}
		}
	}
}
