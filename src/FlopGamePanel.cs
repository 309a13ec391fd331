/*
 * Runs the flop game. Nine card instances are built once in OnUIInit, and each open lays them out
 * in a 3 by 3 grid with fresh random rewards. The player gets three free flips: each card checks
 * CheckCanFlop, then OnCardFlopStart uses a flip and locks input until the card's animation calls
 * OnCardFlopEnd. Flipped rewards build up as cash and tokens through GetReward. When the flips run
 * out, the panel either offers a video popup once, if an ad is ready, or reveals every remaining
 * card and pays the totals after a delay.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;
using Ixberex;
namespace SydaTia.Game
{
	public class FlopGamePanel : AbstractAnimPanel
	{
        [SerializeField] FlopCardPrefeb m_CardPrefeb;
        [SerializeField] Text m_TxtFree;
        [SerializeField] Button m_BtnRestart;

        List<FlopCardPrefeb> m_Cards;

		ResLoader m_Loader;
        int m_FreeCount;
        bool m_CanFlop;
        bool m_HasPopAD;

		bool m_HasShowHack;
		public bool HasShowHack {
			get {
				return m_HasShowHack;
			}
			set {
				m_HasShowHack = value;
			}
		}

        protected override void OnUIInit()
        {
			base.OnUIInit ();
            m_BtnRestart.onClick.AddListener(OnClickRestart);
            m_Loader = ResLoader.Allocate();
            m_Cards = new List<FlopCardPrefeb>();
            // The count 9 matches the 3 by 3 layout in SyncCardPos.
            for (int i = 0; i < 9; i++)
            {
                GameObject go = GameObject.Instantiate(m_CardPrefeb.gameObject, transform, false);
                go.transform.SetParent(transform);
                go.transform.localRotation = Quaternion.identity;
                FlopCardPrefeb card = go.GetComponent<FlopCardPrefeb>();
                card.Init(this, m_Loader);
                m_Cards.Add(card);
            }
        }

        protected override void OnOpen ()
        {
			base.OnOpen ();
			m_CanFlop = true;
            m_HasPopAD = false;
			m_HasShowHack = false;
			
            m_FreeCount = 3;
            m_FlopNum = 0;
			m_Cash = 0;
			m_Token = 0;
			hasshowAll = false;
            UpdateFreeCount();

            SyncCardPos();
			AudioMgr.S.PlayBg("bg_flop");
			OpenDependPanel(UIID.ADHelpPanel);
        }

		protected override void OnClose ()
		{
			base.OnClose ();

            // Closing runs the restart logic, which zeroes the counters and turns every card face
            // down.
            OnClickRestart();

			AudioMgr.S.PlayBg("bg_main");
		}

		protected override void OnPanelHideComplete ()
		{
			base.OnPanelHideComplete ();
			CloseSelfPanel ();
		}

        public void AddFreeCount(int count = 1)
        {
            m_FreeCount += count;
            UpdateFreeCount();
        }

        void UpdateFreeCount()
        {
            m_TxtFree.text = m_FreeCount.ToString();
        }

        public bool CheckCanFlop()
        {
            // Both conditions must hold: a flip left and no card mid-animation. This stops a
            // second card from being flipped while one is still turning.
            return m_FreeCount > 0 && m_CanFlop;
        }

        public void OnCardFlopStart()
        {
            m_FlopNum++;
            m_FreeCount--;
            UpdateFreeCount();
            m_CanFlop = false;
        }

        int m_FlopNum = 0;
		float m_Cash;
		int m_Token;
        public void OnCardFlopEnd()
        {
            m_CanFlop = true;
            if (m_FreeCount == 0)
            {
                if (AdsMgr.S.GetAdInterface("Reward0").isAdReady && !m_HasPopAD)
                {
                    m_HasPopAD = true;
                    // m_HasPopAD limits the video popup to once per round. It opens half a second
                    // later and receives this panel as an argument.
                    Timer.S.Post2Really((count) =>
                    {
                        UIMgr.S.OpenPanel(UIID.FlopVideoPopPanel, this);
                    }, 0.5f, 1);
                }
                else
                {
					// hasshowAll keeps the reveal and payout from running more than once per
					// round.
					if (!hasshowAll) {
						ShowAllReward ();
					}
                }
            }
        }

        void SyncCardPos()
        {
            for (int i = 0; i < m_Cards.Count; i++)
            {
                int index = TDFlopTable.CalcReward(RandomHelper.Range(0, TDFlopTable.SumRate()));
                m_Cards[i].SetReward(index);
                // Columns are 230 apart and rows 320 apart, shifted down by 120. So i=0 gives
                // (-230, -440), i=4 gives (0, -120) and i=8 gives (230, 200).
                m_Cards[i].transform.localPosition = new Vector3((i % 3 - 1) * 230, (i / 3 - 1) * 320 - 120, 0);
            }
        }

		bool hasshowAll;
        public void ShowAllReward()
        {
			hasshowAll = true;
			AudioMgr.S.PlaySound("effect_flop");
			bool isFindHack = false;
            foreach (var item in m_Cards)
            {
                if (!item.HasShow)
                {
                    item.SetDark(true);
					// Any draw other than 0 gives the first unflipped card an entry from dictHack;
					// every other unflipped card gets one from dictNormal.
					int rate = RandomHelper.Range(0, 100);
					if (rate > 0 && !isFindHack) {
						isFindHack = true;
						item.SetReward(TDFlopTable.dictHack[RandomHelper.Range(0, TDFlopTable.dictHack.Count - 1)].id);
					} else {
						item.SetReward(TDFlopTable.dictNormal[RandomHelper.Range(0, TDFlopTable.dictNormal.Count - 1)].id);
					}
                    
                    // Revealed cards never go through GetReward, so only cards the player flipped
                    // count toward the payout. Each one still calls OnCardFlopEnd when its
                    // animation ends.
                    item.ShowReward();
                }
            }
			// The 2s delay lets the 0.6s reveal finish. The totals are taken and zeroed now, so they
			// cannot be paid twice and a restart or close within the delay does not lose them.
			int token = m_Token;
			float cash = m_Cash;
			m_Token = 0;
			m_Cash = 0;
			Timer.S.Post2Really((count) =>
			{
				PlayerInfoMgr.AddTokens(token);
				PlayerInfoMgr.AddCash(cash);
				UIMgr.S.OpenPanel(UIID.CommonPopPanel, this, PopType.Reward, token, cash, null, true);
			}, 2f, 1);
        }

        void OnClickRestart()
        {
            m_FlopNum = 0;
			// m_CanFlop stays false until a card's Reset animation calls OnCardFlopEnd.
			m_CanFlop = false;
            m_HasPopAD = false;
			
			m_HasShowHack = false;
            m_FreeCount = 3;
            m_Cash = 0;
			m_Token = 0;
			hasshowAll = false;
            UpdateFreeCount();
            foreach (var item in m_Cards)
            {
                item.Reset();
            }
        }

		/// <summary>
		/// Type 0 adds raw cash; any other type adds rate-scaled, truncated tokens, matching the
		/// amount the card shows.
		/// </summary>
		public void GetReward(TDFlop data) {
			if (data.type == 0) {
				m_Cash += data.num;
			} else {
				var num = (int)(data.num * PlayerInfoMgr.GetTokenRate());
				num = PlayerInfoMgr.SyncToken (num);
				m_Token += num;
			}
		}
    }
}
