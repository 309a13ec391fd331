/*
 * Drives the main tap screen: each tap on the money button counts a click, may grant a scratch
 * card, may start a cooldown and may trigger an ad, using thresholds from TDClickEdge row 1. The
 * reward picked by m_ClickRewardID in the saved GameData sets the target icon, price and remaining
 * clicks, and events refresh these when clicks or the reward change. Update runs every frame to
 * show the idle finger hint, count down the cooldown, refresh the progress text and hide reward
 * parts for organic players. OnClickMoney, CheckCD and UpdateCD share the cooldown through
 * GameData.nextMoneyTime.
 */
using Ixberex;
using Spine.Unity;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class MainGamePanel : AbstractPanel
    {
        [SerializeField]
        private Button m_BtnMoney;
        [SerializeField]
        private Transform m_TransMoneyRoot;
        [SerializeField]
        private Transform m_TransEffRoot;
        [SerializeField]
        private Text m_TxtTarget;
        [SerializeField]
        private Button m_BtnScratch;
        [SerializeField]
        private Button m_BtnReward;
        [SerializeField]
        private Button m_BtnLeft;
        [SerializeField]
        private Button m_BtnAccount;
        [SerializeField]
        private MoneyPrefeb m_MoneyNext;
        [SerializeField]
        private Image m_MoneyBG;
        [SerializeField]
        private Text m_TxtCardNum;
        [SerializeField]
        private Text m_TxtCD;
        [SerializeField]
        private Text m_TxtRate;
        [SerializeField]
        private SkeletonGraphic m_AnimFinger;
        [SerializeField]
        private Image m_ImgTarget;
        [SerializeField]
        private Text m_TxtTargetPrice;
        [SerializeField]
        private GameObject m_GoRewardBg;
        [SerializeField]
        private Button m_BtnEarnMore;
        [SerializeField]
        private Image m_RewardBG;
        [SerializeField]
        private Image m_TargetImgBg;
        [SerializeField]
        private GameObject m_TextTop;
        [SerializeField]
        private Text m_TextMiddle;

        /// <summary>
        /// OnClickMoney finds a bracket index from this row's Edges, and CheckCD and CheckAD use
        /// that index into Counts, CDs, ADRates and ADEdges.
        /// </summary>
        private TDClickEdge m_ClickEdgeData;
        /// <summary>
        /// UpdateTarget and UpdateRate read click and price from this row, so UpdateReward must
        /// have run first.
        /// </summary>
        private TDClickReward m_RewardDate;
        private ResLoader m_Loader;
        /// <summary>
        /// Seconds since the last counted tap, or since the last frame of an active cooldown;
        /// UpdateFingle shows the finger hint once it passes 5.5.
        /// </summary>
        private float m_LastShowFingleTimer;

        #region 生命周期


        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_ClickEdgeData = TDClickEdgeTable.GetData(1);
            m_Loader = ResLoader.Allocate("MainGamePanel");

            m_MoneyNext.Init(MoneyType.Normal);
            m_BtnMoney.onClick.AddListener(OnClickMoney);
            m_BtnScratch.onClick.AddListener(OnClickScratch);
            m_BtnReward.onClick.AddListener(OnClickReward);
            m_BtnLeft.onClick.AddListener(OnClickLeft);
            m_BtnAccount.onClick.AddListener(OnClickAccount);
            m_BtnEarnMore.onClick.AddListener(OnClickEarnMore);
            m_AnimFinger.gameObject.SetActive(false);

            RegisterEvent(EventID.OnClickAdd, OnClickAdd);
            RegisterEvent(EventID.OnClickRewardChange, OnClickRewardChange);

            // Organic players get no reward background or reward button, so they cannot reach
            // OnClickReward from here.
            if (GameplayMgr.S.m_IsOrganic)
            {
                m_GoRewardBg.gameObject.SetActive(false);
                m_BtnReward.gameObject.SetActive(false);
            }

            RegisterEvent(EventID.OnGetScratch, OnGetScratch);
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            UIMgr.S.ClosePanelAsUIID(UIID.WaittingPanel);
            UIMgr.S.ClosePanelAsUIID(UIID.SigninPanel);

            OpenDependPanel(UIID.BottomInfoPanel);
            // UpdateReward runs before UpdateTarget because UpdateTarget reads m_RewardDate, which
            // OnUIInit leaves unset.
            UpdateReward();
            UpdateTarget();
            UpdateCardNum();
        }

        private void UpdateCardNum()
        {
            m_TxtCardNum.text = DataClassHandler<GameData>.data.m_ItemContentDate.GetAreaStyleSumByType(ItemAreaType.ScratchArea, ItemShowStyle.ItemBannerBig).ToString();
        }

        private void OnGetScratch(int key, params object[] args)
        {
            UpdateCardNum();
        }

        private void UpdateReward()
        {
            m_RewardDate = TDClickRewardTable.GetData(DataClassHandler<GameData>.data.m_ClickRewardID);
            m_ImgTarget.sprite = GameExtensions.FindSprite(m_Loader, "RedeemSpritesData", m_RewardDate.iconName);
            m_ImgTarget.SetNativeSize();
            // Anchors are reset to the centre after SetNativeSize, so the new icon sits centred at
            // 1.4 times its native size whatever its pixel size.
            m_ImgTarget.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
            m_ImgTarget.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
            m_ImgTarget.transform.localPosition = Vector3.zero;
            m_ImgTarget.transform.localScale = Vector3.one * 1.4f;
            m_TxtTargetPrice.text = string.Format("{0} {1}", "$", m_RewardDate.price);
        }

        private void OnClickReward()
        {
            // Shows an existing redeem panel again if one is found, instead of opening a second
            // one.
            var redeemRewardPanel = UIMgr.S.FindPanel(UIID.RedeemRewardPanel);
            if (redeemRewardPanel != null)
            {
                redeemRewardPanel.ShowSelfPanel();
            }
            else
            {
                UIMgr.S.OpenPanel(UIID.RedeemRewardPanel);
            }
        }

        private void UpdateOrignic()
        {
            if (GameplayMgr.S.m_IsOrganic)
            {
                m_RewardBG.gameObject.SetActive(false);
                m_TargetImgBg.gameObject.SetActive(false);
                m_TextTop.gameObject.SetActive(false);
                m_TextMiddle.gameObject.SetActive(false);
            }
        }

        #endregion

        #region 业务相关

        private void OnClickScratch()
        {
            UIMgr.S.OpenPanel(UIID.GamingPanel);
        }

        private void OnClickLeft()
        {
            UIMgr.S.OpenPanel(UIID.RankPanel);
        }

        private void OnClickAccount()
        {
            UIMgr.S.OpenPanel(UIID.RecordPanel, RecordPanel.RecordShowType.Record);
        }

        private void OnClickEarnMore()
        {
            UIMgr.S.OpenPanel(UIID.EarnMorePanel);
        }

        private void UpdateTarget()
        {
            // Clicks still needed for the current reward, e.g. 1000 - 250 = 750, formatted by
            // BigIntHelper.
            var lastTarget = m_RewardDate.click - PlayerInfoMgr.playerClicks;
            m_TxtTarget.text = BigIntHelper.Convert2CurrencyFormat(lastTarget.ToString(), 3);
        }

        private void OnClickMoney()
        {
            // While the cooldown has time left, a tap only opens the earn-more panel and counts
            // nothing.
            var leftTime = DataClassHandler<GameData>.data.nextMoneyTime.GetLeftFromTimestamp();
            if (leftTime > 0)
            {
                UIMgr.S.OpenPanel(UIID.EarnMorePanel);
                return;
            }
            // Resetting the timer delays the finger hint for another 5.5 seconds after every
            // counted tap.
            m_LastShowFingleTimer = 0;
            if (m_AnimFinger.gameObject.activeSelf)
            {
                m_AnimFinger.gameObject.SetActive(false);
            }
            DataClassHandler<GameData>.data.m_ClickCount += 1;
            if (PlayerInfoMgr.playerClicks >= m_RewardDate.click)
            {
                PlayerInfoMgr.AddClick(-100);
            }
            // The type rolled on the previous tap decides whether this tap grants a scratch card;
            // the next type is rolled below.
            if (m_MoneyNext.Type == MoneyType.Scratch)
            {
                GameplayMgr.S.HandleScratchItem2List();
                EventSystem.S.Send(EventID.OnGetScratch);
                UpdateCardNum();
            }
            UpdateTarget();

            // Finds the bracket holding the click count: with Edges [0, 100, 500] and 250 clicks,
            // i = 2 matches and index becomes 1. If no bracket matches, as with 600 clicks here,
            // index stays 0.
            var index = 0;
            for (var i = 1; i < m_ClickEdgeData.Edges.Count; i++)
            {
                if (PlayerInfoMgr.playerClicks < m_ClickEdgeData.Edges[i] && PlayerInfoMgr.playerClicks >= m_ClickEdgeData.Edges[i - 1])
                {
                    index = i - 1;
                    break;
                }
            }
            // Both checks act only above 10 clicks and only on exact multiples of their table
            // value for this bracket.
            CheckCD(index);
            CheckAD(index);
            var rate = RandomHelper.Range(0, 100);
            var moneyType = MoneyType.Normal;
            // A roll below 8 marks the next tap as a scratch card tap; any other roll sets it back
            // to Normal.
            if (rate < 8)
            {
                moneyType = MoneyType.Scratch;
            }

            m_MoneyNext.Type = moneyType;
            PlayEff();
        }

        private void PlayAD(bool isVideo)
        {
            // A reward video needs the "Reward0" interface ready and an interstitial needs
            // "Inter0"; if the chosen one is not ready, nothing is shown and no other ad is tried.
            if (isVideo)
            {
                if (AdsMgr.S.GetAdInterface("Reward0").isAdReady)
                {
                    AdDisplayer.Builder().SetOnAdShowResultCallback(OnAdFinishedEvent).SetForceShow(true).SetPlacementID("Reward").Show("MainGameCDReward");
                }
            }
            else
            {
                if (AdsMgr.S.GetAdInterface("Inter0").isAdReady)
                {
                    AdDisplayer.Builder().SetForceShow(true).SetPlacementID("Inter").Show("MainGameCDInter");
                }
            }
        }

        private void CheckAD(int index)
        {
            // With ADEdges[index] = 20, an ad is considered at clicks 20, 40, 60 and so on; a zero
            // entry would make the modulo throw DivideByZeroException.
            if (PlayerInfoMgr.playerClicks > 10 && PlayerInfoMgr.playerClicks % GetClickADEdge(index) == 0)
            {
                var rate = RandomHelper.Range(0, 100);
                var rateTemp = m_ClickEdgeData.ADRates[index];
                var isRewardVideo = false;
                // ADRates[index] is the chance out of 100 of a reward video rather than an
                // interstitial.
                if (rate < rateTemp)
                {
                    isRewardVideo = true;
                }
                // Organic players first see a tip popup, and the ad plays only from its callback,
                // which captures isRewardVideo.
                if (GameplayMgr.S.m_IsOrganic)
                {
                    CommonTipPop.CallBack callBack = () =>
                    {
                        PlayAD(isRewardVideo);
                    };
                    UIMgr.S.OpenPanel(UIID.CommonPopPanel, UIMgr.S.FindPanel(UIID.GamingPanel), PopType.CommonTip, "Tip!", "Please watch an AD and have a rest", callBack);
                }
                else
                {
                    PlayAD(isRewardVideo);
                }
            }
        }

        private void CheckCD(int index)
        {
            // With Counts[index] = 50, a cooldown starts at clicks 50, 100, 150 and so on.
            if (PlayerInfoMgr.playerClicks > 10 && PlayerInfoMgr.playerClicks % GetClickEdge(index) == 0)
            {
                DataClassHandler<GameData>.data.nextMoneyTime = GameExtensions.GetTimeStampAfterSec(GameExtensions.GetTimeStamp(), GetCDEdge(index));
            }
            // UpdateCD runs on every counted tap, so a cooldown just started shows its countdown
            // at once.
            UpdateCD();
        }

        void OnAdFinishedEvent(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            // Only an ad that was shown and fully rewarded adds 10 clicks; any other result gives
            // nothing.
            if (isShowSuccess && isRewardSuccess)
            {
                PlayerInfoMgr.AddClick(10);
            }
        }

        private void UpdateCD()
        {
            // The string "0" is treated as no cooldown, so the countdown and its background stay
            // hidden.
            if (DataClassHandler<GameData>.data.nextMoneyTime == "0")
            {
                m_TxtCD.gameObject.SetActive(false);
                m_MoneyBG.gameObject.SetActive(false);
                return;
            }
            var leftTime = DataClassHandler<GameData>.data.nextMoneyTime.GetLeftFromTimestamp();
            if (leftTime > 0)
            {
                // Holding the timer at zero keeps the finger hint from appearing during the
                // cooldown.
                m_LastShowFingleTimer = 0;
                m_MoneyBG.gameObject.SetActive(true);
                m_TxtCD.gameObject.SetActive(true);
                m_TxtCD.text = DateFormatHelper.FormatRemainTime(leftTime);
            }
            else
            {
                m_MoneyNext.Img.color = Color.white;
                m_TxtCD.gameObject.SetActive(false);
                m_MoneyBG.gameObject.SetActive(false);
            }
        }

        private void UpdateRate()
        {
            // Progress as a fraction of the target, floored at 0.01; the float cast keeps 250 /
            // 1000 from becoming 0. With 250 of 1000 clicks and price 4 this shows 25% opened,
            // about $1; with 0 clicks it still shows 1% and $0.04.
            float rateV1 = (float)PlayerInfoMgr.playerClicks / m_RewardDate.click;
            rateV1 = Mathf.Max(0.01f, rateV1);
            var rateV2 = rateV1 * m_RewardDate.price;
            rateV2 = Mathf.Max(0.01f, rateV2);
            m_TxtRate.text = string.Format("{0:F}% opened,about ${1:F}", rateV1 * 100, rateV2);
        }

        /// <summary>
        /// Runs every frame, so these refreshes poll saved data rather than waiting for events.
        /// </summary>
        private void Update()
        {
            UpdateFingle();
            UpdateCD();
            UpdateRate();
            UpdateOrignic();
        }

        private void UpdateFingle()
        {
            m_LastShowFingleTimer += Time.deltaTime;
            // After 5.5 seconds without a reset the hint shows and the timer restarts; the hint
            // stays up until the next counted tap hides it.
            if (m_LastShowFingleTimer > 5.5f)
            {
                m_LastShowFingleTimer = 0;
                if (!m_AnimFinger.gameObject.activeSelf)
                {
                    m_AnimFinger.gameObject.SetActive(true);
                }
            }
        }

        private void OnClickAdd(int key, params object[] args)
        {
            UpdateTarget();
        }

        private void OnClickRewardChange(int key, params object[] args)
        {
            // Expects the new reward ID as a boxed int in args[0]; with no args the event is
            // ignored.
            if (args == null || args.Length <= 0)
            {
                return;
            }
            DataClassHandler<GameData>.data.m_ClickRewardID = (int)args[0];
            UpdateReward();
            UpdateTarget();
            UpdateRate();
        }

        /// <summary>
        /// This and the two helpers below clamp an index past the end of their list to its last
        /// entry, so brackets beyond the table reuse its final value; an empty list would throw.
        /// </summary>
        private int GetClickADEdge(int index)
        {
            if (index >= (m_ClickEdgeData.ADEdges.Count))
            {
                index = m_ClickEdgeData.ADEdges.Count - 1;
            }
            return m_ClickEdgeData.ADEdges[index];
        }

        private int GetClickEdge(int index)
        {
            if (index >= (m_ClickEdgeData.Counts.Count))
            {
                index = m_ClickEdgeData.Counts.Count - 1;
            }
            return m_ClickEdgeData.Counts[index];
        }

        private int GetCDEdge(int index)
        {
            if (index >= (m_ClickEdgeData.CDs.Count))
            {
                index = m_ClickEdgeData.CDs.Count - 1;
            }
            // The table value is scaled by 600 and truncated: 0.5 gives 300, which CheckCD passes
            // to GetTimeStampAfterSec.
            return (int)(600 * m_ClickEdgeData.CDs[index]);
        }

        private void PlayEff()
        {
            string effname = string.Empty;
            effname = "DiamondBrokenEffect";
            // The effect name is "DiamondBrokenEffect" plus a number from RandomHelper.Range(1,
            // 4), played at and parented to m_TransEffRoot.
            TMonoSingleton<EffectControl>.S.PlaySingleEff(effname + RandomHelper.Range(1, 4).ToString(), m_TransEffRoot.position, m_TransEffRoot);
        }

        #endregion
    }
}
