/*
 * Runs one scratch-card round with two scratch areas: an upper card of reward images, some of them
 * showing the target symbol, and a lower card that reveals a bonus. OnPanelOpen takes a
 * ListItemBase from args[0], loads the round's data, picks how many images match and computes the
 * bonus in UpdateUI. On first play it also starts a guide hand animation. The two erase-progress
 * callbacks count the round on the first scratch and reveal each card past its threshold, and
 * ShowRewardPanel pays out only after both cards are revealed. The guide and play-tips flags are
 * kept in PlayerPrefs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;
using Ixberex;
using Random = UnityEngine.Random;

namespace SydaTia.Game
{
    public class ScratchPanel : AbstractAnimPanel
    {


        [Header("Custom")]
        [SerializeField]
        private ScratchCardMain m_ScratchCardMain;
        [SerializeField]
        private ScratchCardController m_CardController;
        [SerializeField]
        private ScratchCardEraseProgress m_EraseProgress;
        [SerializeField]
        private ScratchCardMain m_ScratchCardMain2;
        [SerializeField]
        private ScratchCardController m_CardController2;
        [SerializeField]
        private ScratchCardEraseProgress m_EraseProgress2;
        [SerializeField]
        private Image[] m_ImgRewards;
		[SerializeField]
		private Image m_ImgTargetScratch;
		[SerializeField]
        private Text m_TxtTitle;
        [SerializeField]
        private Text m_TxtReward;
        [SerializeField]
        private Button m_BtnBack;
        [SerializeField]
        private Button m_BtnRule;
        [Header("ChangeImg")]
        [SerializeField]
        private Image m_ImgBgDown;
        [SerializeField]
        private Image m_ImgGuideMain;
        [SerializeField]
        private Image m_ImgGuideBouns;
        [SerializeField]
        private Image m_ImgGuideHand;
        /// <summary>
        /// 1 by default; UpdateUI sets 0 when today's bonus is cash, and ShowRewardPanel then pays
        /// that cash instead of bonus tokens.
        /// </summary>
        private int m_BounsEarnType = 1;
        /// <summary>
        /// Set when the matching card is fully revealed; ShowRewardPanel pays nothing until both
        /// are set.
        /// </summary>
        private bool m_UpHasShow;
        private bool m_DownHasShow;
        private int[] posIndexs;
        /// <summary>
        /// Number of upper-card images given the target sprite; a value of 3 wins the item's main
        /// earn.
        /// </summary>
        private int m_RewardNum;
        private ResLoader m_Loader;

        private TDScratch m_Data;
        private TDItemScratch m_ItemData;
        private ListItemBase m_ListItemBase;
		/// <summary>
		/// Bonus tokens for the lower card, computed in UpdateUI and adjusted in ShowRewardPanel
		/// before payout.
		/// </summary>
		private int earnTokens;
        private float m_BounsEarnNum;
		protected override void OnUIInit()
        {
            base.OnUIInit();
            m_Loader = ResLoader.Allocate("ScratchPanel", null);
            m_BtnBack.onClick.AddListener(OnClickBack);
            m_BtnRule.onClick.AddListener(OnClickRule);
            // Progress handlers are attached once here and serve every round.
            m_EraseProgress.OnProgress += OnEraseProgress_Up;
            m_EraseProgress2.OnProgress += OnEraseProgress_Down;

            Camera cam = UIMgr.S.uiRoot.uiCamera;
            m_CardController.Init(cam);
            m_CardController2.Init(cam);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            
            if (args == null || args.Length <= 0)
            {
                return;
            }

            RegisterEvent(EventID.OnCanScratch, OnCanScratch);

            OpenDependPanel(UIID.BottomInfoPanel);

            // Back stays usable until the first scratch, when the round is counted and back is
            // disabled.
            m_BtnBack.interactable = true;

            // Round state is reset here so values from an earlier open don't carry over.
            m_DownHasShow = false;
            m_UpHasShow = false;
            m_RewardNum = 0;
            earnTokens = 0;

            m_ListItemBase = (ListItemBase)args[0];
            m_ItemData = m_ListItemBase.TDItemScratch;

            m_Data = TDScratchTable.GetData(m_ItemData.id_Scratch);


			TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("Num_Scr_Start", m_ItemData.id_Scratch.ToString());

            // earn_Type 0 is paid as cash in ShowRewardPanel, so it shows the currency symbol;
            // other types are tokens and show "*".
            string symbol = m_ItemData.earn_Type == 0 ? TMonoSingleton<GameplayMgr>.S.m_StrDollerSymbol : "*";

            m_TxtTitle.text = string.Format("^ {0} {1}", symbol, m_ItemData.earn);



			m_ImgTargetScratch.sprite = FindSprite(string.Format("scratch_item_{0}_L", m_Data.img_Taget));
			m_ImgTargetScratch.SetNativeSize();



			RandomRewardImgs();

            UpdateUI();

            this.StartCoroutine(Reset());

			// Scratching stays off until the "atstip" flag is set; on first play the tips popup
			// opens instead, and scratching waits for an OnCanScratch event.
			SetCanScratch(PlayerPrefs.GetInt("atstip", 0) != 0);

			if (PlayerPrefs.GetInt("atstip", 0) == 0)
			{
				UIMgr.S.OpenPanel(UIID.CommonPopPanel, this, PopType.PlayTips, m_ItemData);
			}


		    m_ImgGuideHand.gameObject.SetActive(false);
            m_ImgGuideMain.gameObject.SetActive(false);
            m_ImgGuideBouns.gameObject.SetActive(false);
            if (PlayerPrefs.GetInt("ScratchGuide",0) == 0)
            {
                TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("GuideStart",0.ToString());
                m_ImgGuideMain.gameObject.SetActive(true);
                m_ImgGuideBouns.gameObject.SetActive(true);
                m_ImgGuideHand.gameObject.SetActive(true);

                // The guide's child transforms are the waypoints; the hand starts at the first one
                // and loops along them every 2 seconds without end. At least one child is needed,
                // because path[0] is read.
                List<Transform> pathTrans = m_ImgGuideMain.transform.GetChildTrsList();
                Vector3[] path = new Vector3[pathTrans.Count];
                for (int i = 0; i < pathTrans.Count; i++)
                {
                    path[i] = pathTrans[i].localPosition;
                }
                m_ImgGuideHand.transform.localPosition = path[0];
                m_ImgGuideHand.transform.DOLocalPath(path, 2f).SetLoops(-1);
                // The bonus guide is darkened while the upper card is the one to scratch, and
                // turns white when the guide moves down.
                m_ImgGuideBouns.color = Color.black;
            }
        }

        private void OnCanScratch(int key, params object[] args)
        {
            // During the guide only the upper card is enabled; the lower one unlocks once the
            // upper card is revealed.
            if (PlayerPrefs.GetInt("ScratchGuide",0) == 0)
            {
                m_ScratchCardMain.CanScratch = true;
                m_ScratchCardMain2.CanScratch = false;
            }
            else
            {
                SetCanScratch(true);
            }
        }

		public void SetCanScratch(bool canScratch)
		{
			m_ScratchCardMain.CanScratch = canScratch;
			m_ScratchCardMain2.CanScratch = canScratch;
		}

        private IEnumerator Reset()
        {
            yield return null;
            m_CardController.ResetScratchCard();
            m_CardController2.ResetScratchCard();
        }

        private void UpdateUI()
        {
			if (m_Data == null)
            {
				return;
            }
			earnTokens = m_Data.bounsEarn;
			// Token bonus: bounsEarn times the token rate, truncated to int, then passed through
			// SyncToken; for example bounsEarn 50 at rate 1.5 gives 75 before SyncToken.
			earnTokens = (int)(earnTokens * PlayerInfoMgr.GetTokenRate());
			earnTokens = PlayerInfoMgr.SyncToken(earnTokens);
			m_TxtReward.text = string.Format("* {0}", earnTokens);


			// If today's row has cash for the number of scratches made today, the bonus becomes
			// cash and the label shows it; otherwise the token bonus stands.
			TDAsdt curData = TDAsdtTable.GetData(DataClassHandler<GameData>.data.m_PlayDayCount);
            m_BounsEarnNum = 0;
            m_BounsEarnType = 1;
            if (curData != null)
            {
                float bonusCash = curData.GetCashByCount(DataClassHandler<GameData>.data.m_RecordDate.m_ScratchToday);
                if (bonusCash > 0)
                {
                    m_BounsEarnType = 0;
                    m_BounsEarnNum = bonusCash;
                    m_TxtReward.text = string.Format("{0} {1}", TMonoSingleton<GameplayMgr>.S.m_StrDollerSymbol, bonusCash);
                }
            }
		}

		protected override void OnClose()
		{
			base.OnClose();
			// An open GamingPanel runs its open handler again as this panel closes.
			if(UIMgr.S.FindPanel(UIID.GamingPanel))
			{
				GamingPanel gamingPanel = (GamingPanel)UIMgr.S.FindPanel(UIID.GamingPanel);
				gamingPanel.OnOpenHandler();
			}
		}

			protected override void OnPanelHideComplete()
		{
			base.OnPanelHideComplete();
			CloseSelfPanel();
		}



		
		public void OnEraseProgress_Up(float progress)
        {
            // The first measurable erase on either card counts the scratch once: back is disabled
            // and the list item is notified, and the interactable check keeps the other card from
            // counting it again.
            if(progress > 0.0001f)
            {
                if (m_ImgGuideMain.gameObject.activeSelf)
                {
                    m_ImgGuideMain.gameObject.SetActive(false);
                }
                if (m_BtnBack.interactable)
                {
                    DataClassHandler<GameData>.data.m_RecordDate.AddScratchNum();
					m_BtnBack.interactable = false;
					m_ListItemBase.HandleEventEnd();
                }
            }

			
            // The upper card reveals past 60% erased, once per round and only while scratching is
            // enabled; the 2- and 3-match sounds play at this point.
            if (progress > 0.6 && !m_UpHasShow && m_ScratchCardMain.CanScratch)
			{
				m_UpHasShow = true;
                if(m_RewardNum == 2)
                {
                    TMonoSingleton<AudioMgr>.S.PlaySound("effect_scratch_2");
                }else if (m_RewardNum == 3)
                {
                    TMonoSingleton<AudioMgr>.S.PlaySound("effect_scratch_3");
                }
                
                m_ScratchCardMain.ShowAll();
				HighlightRewardImage();
				ShowRewardPanel();
                // During the guide, revealing the upper card unlocks the lower card and moves the
                // hand onto the lower guide path; DOKill stops the first loop before the new one
                // starts.
                if(PlayerPrefs.GetInt("ScratchGuide",0) == 0)
                {
                    TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("GuideStart", 1.ToString());
                    m_ScratchCardMain2.CanScratch = true;
                    m_ImgGuideBouns.color = Color.white;
                    m_ImgGuideHand.transform.SetParent(m_ImgBgDown.transform);

                    List<Transform> pathTrans = m_ImgGuideBouns.transform.GetChildTrsList();
                    Vector3[] path = new Vector3[pathTrans.Count];
                    for (int i = 0; i < pathTrans.Count; i++)
                    {
                        path[i] = pathTrans[i].localPosition;
                    }
                    m_ImgGuideHand.transform.localPosition = path[0];
                    m_ImgGuideHand.transform.DOKill();
                    m_ImgGuideHand.transform.DOLocalPath(path, 2f).SetLoops(-1);
                }
            }

        }
        public void OnEraseProgress_Down(float progress)
        {
            if (progress > 0.0001f)
            {
                if (m_ImgGuideBouns.gameObject.activeSelf)
                {
                    m_ImgGuideBouns.gameObject.SetActive(false);
                }
                if (m_BtnBack.interactable)
                {
                    DataClassHandler<GameData>.data.m_RecordDate.AddScratchNum();
				    m_BtnBack.interactable = false;
				    m_ListItemBase.HandleEventEnd();
                }
            }
            // The lower card needs 75% erased, more than the upper card's 60%.
            if (progress > 0.75 && !m_DownHasShow && m_ScratchCardMain2.CanScratch)
			{
				m_DownHasShow = true;
				m_ScratchCardMain2.ShowAll();
				ShowRewardPanel();
                if (PlayerPrefs.GetInt("ScratchGuide", 0) == 0)
                {
                    // The guide is marked done only after the lower card is revealed, so leaving
                    // before then shows the guide again next time.
                    PlayerPrefs.SetInt("ScratchGuide", 1);


                    TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("GuideEnd");
                }
            }
        }

		private void ShowRewardPanel()
		{
			// Called after each reveal, but it pays only once both cards are shown.
			if(m_DownHasShow && m_UpHasShow)
			{

				float earnCash = 0;
				// Three matches pay the item's earn: cash earn sets earnCash, and token earn adds
				// to the bonus tokens (earn 200 plus a bonus of 75 gives 275). Without three
				// matches, a cash bonus replaces the token bonus entirely.
				if(m_RewardNum == 3)
				{
					if(m_ItemData.earn_Type == 0)
					{
						earnCash = m_ItemData.earn;
					}
					else
					{
						earnTokens += m_ItemData.earn;
					}
				}
				else
				{
					if(m_BounsEarnType == 0)
                    {
						earnCash += m_BounsEarnNum;
						earnTokens = 0;
					}
				}
				TMonoSingleton<AudioMgr>.S.PlaySound("effect_addtokens");
				// The popup gets the amounts and then they are added to the player.
				UIMgr.S.OpenPanel(UIID.CommonPopPanel, this, PopType.Reward, earnTokens, earnCash);
				if (earnCash > 0)
				{
					PlayerInfoMgr.AddCash(earnCash);
				}
				PlayerInfoMgr.AddTokens(earnTokens);
				PlayerInfoMgr.AddStatement(FromType.Scratch, earnCash, earnTokens);


				TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("Num_Scr_End", m_ItemData.id_Scratch.ToString());
			}
		}

		private void RandomRewardImgs()
        {
            for(int i = 0; i < m_ImgRewards.Length; i++)
            {
                // Every image first gets a random non-target sprite, then the first
                // posIndexs.Length images are given the target sprite.
                m_ImgRewards[i].sprite = FindSprite(string.Format("scratch_item_{0}_D", m_Data.GetRandomOtherShow()));
                m_ImgRewards[i].SetNativeSize();
            }
            m_RewardNum = RandomHelper.Range(0, 3);
            posIndexs = UtilTools.GetRandomArray(m_RewardNum, 0, 6);
            for(int i = 0; i < posIndexs.Length; i++)
            {
                m_ImgRewards[i].sprite = FindSprite(string.Format("scratch_item_{0}_L", m_Data.img_Taget));
                m_ImgRewards[i].SetNativeSize();
            }
        }

        private void HighlightRewardImage()
        {
            for (int i = 0; i < posIndexs.Length; i++)
            {
                // Each matching image pulses to 1.1x and back, 0.4 seconds in total.
                DOTween.Sequence().Append(m_ImgRewards[i].transform.DOScale(Vector3.one * 1.1f, 0.2f)).
                    Append(m_ImgRewards[i].transform.DOScale(Vector3.one, 0.2f));
            }
        }

        private void OnClickBack()
        {
            // The back button closes at once, without the hide animation.
            CloseSelfPanel();
        }

        private void OnClickRule()
        {
            UIMgr.S.OpenPanel(UIID.RulePanel, RuleType.Scratch);
        }

        public override BackKeyCodeResult OnBackKeyDown()
        {
            // The back key is consumed and never closes the round; only the back button does, and
            // only before scratching starts.
            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }
	}
}
