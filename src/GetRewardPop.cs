/*
 * Reward pop-up that shows tokens from args[2] and cash from args[3] and may offer a rewarded ad.
 * Show resets the ad animation, lays out the amounts and decides whether the ad button appears. If
 * the ad is shown and rewarded, the displayed amounts are credited through PlayerInfoMgr. Both the
 * ad result and the close button end in BtnClick, which closes this panel and also the parent when
 * the panel was opened that way. The amounts are kept in fields between Show and the ad callback.
 */
using Ixberex;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class GetRewardPop : BasePop
    {
        [SerializeField] private GameObject m_GoAnd;
        [SerializeField] private Button m_BtnAD;
        [SerializeField] private Text m_TxtToken;
        [SerializeField] private Text m_TxtCash;
        [SerializeField] private SkeletonGraphic m_ADAnim;
        private float m_EarnCashs;
        private int m_EarnTockens;
        private void Awake()
        {
            m_BtnAD.onClick.AddListener(OnClickAd);
        }
        private void OnDestroy()
        {
            m_BtnAD.onClick.RemoveAllListeners();
        }
        public override void Show(params object[] args)
        {
            base.Show();

            m_ADAnim.AnimationState.SetAnimation(0, "idle", true);
            m_GoAnd.SetActive(false);
            int tokens = (int)args[2];
            // Cash passes through ToString and float.Parse, so any boxed number works, while
            // tokens must be a boxed int for the direct cast.
            float cash = float.Parse(args[3].ToString());
            ShowText(tokens, cash);
            HandleShowAd();
        }

        public override void BtnClick()
        {
            CheckShowAD();
            var tipPanel = TMonoSingleton<UIMgr>.S.FindPanel(UIID.CommonPopPanel);
            if (tipPanel != null)
            {
                m_Panel.CloseParentAtSameTime();
            }
        }

        public void ShowText(int tokens, float cash)
        {
            m_EarnCashs = cash;
            m_EarnTockens = tokens;
            // There are three layouts: both amounts side by side with the "and" marker, cash alone
            // centred, or tokens alone centred. The last also covers zero cash with zero tokens,
            // which still shows "* 0".
            m_TxtToken.text = string.Format("* {0}", tokens);

            m_TxtCash.text = string.Format("{0} {1}", TMonoSingleton<GameplayMgr>.S.m_StrDollerSymbol, cash);
            m_GoAnd.SetActive(cash > 0 && tokens > 0);

            if (cash > 0 && tokens > 0)
            {
                m_TxtToken.alignment = TextAnchor.MiddleRight;
                m_TxtToken.transform.SetLocalX(170);
                m_TxtCash.transform.SetLocalX(-180);
                m_TxtCash.gameObject.SetActive(true);
                m_TxtToken.gameObject.SetActive(true);
            }
            else if (cash > 0 && tokens == 0)
            {
                m_TxtCash.alignment = TextAnchor.MiddleCenter;
                m_TxtCash.transform.SetLocalX(0);
                m_TxtCash.gameObject.SetActive(true);
                m_TxtToken.gameObject.SetActive(false);
            }
            else
            {
                m_TxtToken.alignment = TextAnchor.MiddleCenter;
                m_TxtToken.transform.SetLocalX(0);
                m_TxtCash.gameObject.SetActive(false);
                m_TxtToken.gameObject.SetActive(true);
            }
        }
        private void HandleShowAd()
        {
            // The ad is offered only if held cash plus this reward stays under 10, the reward is
            // under 0.5 cash and under 5000 tokens, and "Reward0" has an ad ready. For example,
            // 9.7 held plus 0.2 gives 9.9 and may qualify, but 0.6 offered never does.
            bool isAdSum = PlayerInfoMgr.playerCashs + m_EarnCashs >= 10 ? false : true;
            if (m_EarnCashs >= 0.5f || m_EarnTockens >= 5000)
            {
                isAdSum = false;
            }
            if (TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady && isAdSum)
            {
                m_BtnAD.gameObject.SetActive(true);
                m_BtnAD.GetComponent<RectTransform>().sizeDelta = new Vector2(315.2f, 124.6f);
                // While the ad button is visible, the host's close button is moved left and
                // resized to sit beside it.
                m_Panel.ImgBtnClose.transform.localPosition = new Vector3(-145, -210, 0);
                m_Panel.ImgBtnClose.GetComponent<RectTransform>().sizeDelta = new Vector2(297, 117.5f);
                m_TxtToken.transform.localScale = Vector3.one * 0.6f;
                m_TxtCash.transform.localScale = Vector3.one * 0.6f;
            }
            else
            {
                m_BtnAD.gameObject.SetActive(false);
                m_TxtToken.transform.localScale = Vector3.one * 0.6f;
                m_TxtCash.transform.localScale = Vector3.one * 0.6f;
            }
        }

        private void OnAdFinishedEvent(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            // The reward is credited only when the ad both showed and rewarded; BtnClick then
            // closes the pop-up whatever the outcome.
            if (isShowSuccess && isRewardSuccess)
            {
                if (m_EarnCashs > 0)
                {
                    PlayerInfoMgr.AddCash(m_EarnCashs);
                }
                if (m_EarnTockens > 0)
                {
                    PlayerInfoMgr.AddTokens(m_EarnTockens);
                }
            }
            BtnClick();
        }

        private void OnClickAd()
        {
            AdDisplayer.Builder()
                .SetOnAdShowResultCallback(OnAdFinishedEvent)
                .SetForceShow(true)
                .SetPlacementID("Reward")
                .Show("GetRewardPanel");
        }
        void CheckShowAD()
        {
            if (DataClassHandler<GameData>.data.m_RecordDate.m_ScratchTotal > 5 && DataClassHandler<GameData>.data.m_RecordDate.m_ScratchToday % 3 == 0)
            {
            }
        }
    }
}
