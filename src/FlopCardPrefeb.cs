/*
 * Represents one card of the flop game. Init draws a weighted random reward and turns the card
 * face down, and a click asks the owning FlopGamePanel whether a flip is allowed. On a flip the
 * card may swap in a day-based special reward, at most once per round as tracked by the panel's
 * HasShowHack. It then reports its reward to the panel and plays a two-part rotation that calls
 * OnCardFlopEnd when done. Reset rotates the card back face down and re-enables its button. Init
 * must run before any click, because clicks use the panel reference.
 */
using UnityEngine;
using System;
using DG.Tweening;
using UnityEngine.UI;
using Ixberex;
namespace SydaTia.Game
{
	public class FlopCardPrefeb : MonoBehaviour
	{

		[SerializeField] Button m_BtnBg;
		[SerializeField] Transform m_RewardRoot;
		[SerializeField] Transform m_BgRoot;
		[SerializeField] Image m_ImgReward;
		[SerializeField] Text m_TxtReward;
		[SerializeField] GameObject m_GoDark;

		bool m_HasShow;
		public bool HasShow {
			get {
				return m_HasShow;
			}
			set {
				m_HasShow = value;
			}
		}

		FlopGamePanel m_Panel;
		ResLoader m_Loader;

		void Start ()
		{
			m_BtnBg.onClick.AddListener (OnClickBg);
		}

		public void Init (FlopGamePanel panel, ResLoader loader)
		{
			m_Panel = panel;
			m_Loader = loader;

			m_HasShow = false;
			m_BtnBg.interactable = true;
			m_BgRoot.localRotation = Quaternion.identity;
			// At -90 degrees the face is edge-on and hidden until ShowReward rotates it to 0 while
			// the back turns to 90.
			m_RewardRoot.localRotation = Quaternion.Euler (0, -90, 0);

			// Weighted pick: CalcReward maps a random value in the range 0 to SumRate onto a table
			// index.
			int index = TDFlopTable.CalcReward (RandomHelper.Range (0, TDFlopTable.SumRate ()));
			SetReward (index);

			SetDark (false);
		}

		TDFlop m_Data;
		void OnClickBg ()
		{
			if (m_Panel.CheckCanFlop ()) {
				var data = TDAsdtTable.GetData (DataClassHandler<GameData>.data.m_PlayDayCount);
				if (data != null) {
					if (!m_Panel.HasShowHack) {
						m_Panel.HasShowHack = true;
						int spcaIndex = data.GetFlopRewardByCount (DataClassHandler<GameData>.data.m_RecordDate.m_FlopCardToday);
						// Only an index above zero replaces the drawn reward; zero or less keeps
						// the random one.
						if (spcaIndex > 0) {
							SetReward (spcaIndex);
						}
					}
				}
				
				// The reward is added to the panel's totals before the flip animation plays.
				if (m_Data != null)
					m_Panel.GetReward (m_Data);
				m_Panel.OnCardFlopStart ();
				m_BtnBg.interactable = false;
				ShowReward ();
				AudioMgr.S.PlaySound ("effect_flop");
			}
		}

		public void SetReward (int index)
		{
			m_Data = TDFlopTable.GetData (index);
			if (m_Data.type == 1) {
				// Token rewards are scaled by the player's rate and truncated, so num 100 at rate
				// 1.5 gives 150 before SyncToken. Cash rewards show the raw amount.
				var num = (int)(m_Data.num * PlayerInfoMgr.GetTokenRate());
				num = PlayerInfoMgr.SyncToken (num);
				m_TxtReward.text = string.Format ("x {0}", num.ToString ());
			} else {
				m_TxtReward.text = string.Format ("$ {0}", m_Data.num.ToString());
			}
			m_ImgReward.sprite = m_Panel.FindSprite (m_Data.icon);
			m_ImgReward.SetNativeSize ();
		}

		public void ShowReward ()
		{
			m_HasShow = true;
			float time = 0.3f;
			m_BgRoot.DORotate (new Vector3 (0, 90, 0), time);
			// The face turns for twice as long as the back, so the callback fires only after both
			// rotations have ended.
			m_RewardRoot.DORotate (new Vector3 (0, 0, 0), 2 * time).OnComplete (() => { 
				m_Panel.OnCardFlopEnd ();
			});
		}

		public void Reset ()
		{
			SetDark (false);
			float time = 0.3f;
			m_BgRoot.DORotate (new Vector3 (0, 0, 0), time);
			m_RewardRoot.DORotate (new Vector3 (0, -90, 0), 2 * time).OnComplete (() => {
				// Reset also calls OnCardFlopEnd, which sets the panel's m_CanFlop back to true.
				// After a restart the free count is 3, so this call only re-enables flipping.
				m_BtnBg.interactable = true;
				m_HasShow = false;
				m_Panel.OnCardFlopEnd ();
			});
		}

		public void SetDark (bool isDark)
		{
			m_GoDark.SetActive (isDark);
		}

		void OnDestroy ()
		{
			m_BtnBg.onClick.RemoveAllListeners ();
		}
	}
}
