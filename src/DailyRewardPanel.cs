/*
 * Shows a set of reward objects and a collect button, and pressing collect simply closes the
 * panel.
 */
using UnityEngine;
using LitJson;
using UnityEngine.UI;
using Ixberex;

namespace SydaTia.Game
{
	public class DailyRewardPanel : AbstractPanel
	{
		[SerializeField] GameObject[] m_GoRewards;
		[SerializeField] Button m_BtnCollect;
		protected override void OnUIInit ()
		{
			m_BtnCollect.onClick.AddListener (OnClickCollect);
		}

		protected override void OnOpen ()
		{
			// With the fixed index 3, objects 0 to 3 are hidden and only those from 4 upward are
			// shown; for example, a 7-element array shows 4, 5 and 6.
			int index = 3;
			for (int i = 0; i < m_GoRewards.Length; i++) {
				m_GoRewards [i].SetActive (i > index);
			}
		}

		void OnClickCollect ()
		{
			CloseSelfPanel ();
		}
	}
}
