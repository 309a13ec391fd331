/*
 * Side menu panel that shows the player's cash and token balances, the Facebook profile photo when
 * logged in, and buttons that each close the menu and open another screen. Button handlers are
 * bound by reflection: a button whose GameObject is named N is wired to a public method OnClickN,
 * so renaming a button or one of those methods breaks its binding without an error. Init wires the
 * two close buttons and subscribes to the logout-refresh event. That event and every open rebuild
 * the bindings and visibility, then redraw the balances. The panel closes itself only after its
 * hide animation completes.
 */
using UnityEngine.EventSystems;

namespace SydaTia.Game
{
    using DG.Tweening;
    using UnityEngine;
    using UnityEngine.UI;
    using Ixberex;

    public class LeftPanel : AbstractAnimPanel
    {
        [Header("Custom")]
        [SerializeField] Button m_BtnMaskClose;
        [SerializeField] Button m_BtnClose;
        [SerializeField] Button[] m_Btns;
        [SerializeField] Text m_TxtCrush;
        [SerializeField] Image m_ImgCash;
        [SerializeField] Text m_TxtCoin;
        [SerializeField] FBPhotoView m_PhotoView;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            // The organic flag picks one of two cash sprites, and SetNativeSize then resizes the
            // image to that sprite's own pixel size.
            m_ImgCash.sprite = FindSprite(TMonoSingleton<GameplayMgr>.S.m_IsOrganic ? "ui-side_cash_s" : "ui_icon_cash", false);
            m_ImgCash.SetNativeSize();

            m_BtnMaskClose.onClick.AddListener(OnClickClose);
            m_BtnClose.onClick.AddListener(OnClickClose);

            // LogoutPanel sends this event after a logout, so the Logout button and the photo
            // update while this menu is still open; the direct call right after sets the starting
            // state.
            RegisterEvent(EventID.OnRefreshLogout, UpdateButton);
            UpdateButton(0);
        }

        void UpdateButton(int key, params object[] args)
        {
            for (int i = 0; i < m_Btns.Length; i++)
            {
                Button btn = m_Btns[i];
                // GetMethod with only a name finds public methods only, so the OnClick handlers
                // below must stay public; the private OnClickClose cannot be bound this way. A
                // button named "Rank" binds to OnClickRank, and a button with no matching method
                // is left with the listeners it already had.
                var meathod = GetType().GetMethod(string.Format("OnClick{0}", btn.name));
                if (meathod != null)
                {
                    // Runtime listeners are cleared first because this runs on every open and
                    // every logout event; without it each run would add another copy, and one
                    // click would invoke the handler several times.
                    btn.onClick.RemoveAllListeners();
                    // Invoke with a null argument list only works for methods that take no
                    // parameters, which holds for every OnClick method here.
                    btn.onClick.AddListener(() => { meathod.Invoke(this, null); });
                }
                // This loop only hides the three named buttons in organic mode and never shows
                // them again.
                if(TMonoSingleton<GameplayMgr>.S.m_IsOrganic)
                {
                      //Cash Offer // Lotto Pick // Redeem Reward
                    if(btn.name == "RedeemCash" || btn.name == "Lotto" || btn.name == "RedeemReward")
                    {
                        btn.gameObject.SetActive(false);
                    }
                }
                //only for FB
                if(btn.name =="Logout")
                {
                    // Visibility is recomputed from the current session on every call, so after
                    // the logout event the button disappears.
                    if (TSingleton<FacebookSocialAdapter>.S.isLoggedIn)
                    {
                        btn.gameObject.SetActive(true);
                    }
                    else
                    {
                        btn.gameObject.SetActive(false);
                    }
                }
                
            }

            UpdateUI();
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            UpdateButton(0);
            UpdateUI();
        }

        private void UpdateUI()
        {
            m_TxtCrush.text = PlayerInfoMgr.playerCashs.ToString();

            // Tokens go through the currency formatter with 3 as its second argument, while cash
            // is shown as a plain number.
            m_TxtCoin.text = BigIntHelper.Convert2CurrencyFormat(PlayerInfoMgr.playerTokens.ToString(), 3);

            if (TSingleton<FacebookSocialAdapter>.S.isLoggedIn)
            {
                TSingleton<FacebookSocialAdapter>.S.RefreshSelfPlayerInfo();
                m_PhotoView.gameObject.SetActive(true);
                m_PhotoView.userBase = TSingleton<FacebookSocialAdapter>.S.selfUserInfo;                
            }
            else
            {
                // When logged out, the photo view is hidden and is not given any user data.
                m_PhotoView.gameObject.SetActive(false);
            }
        }
        void OnClickClose()
        {
            // The mask and the close button share this handler, so tapping outside the menu closes
            // it the same way.
            TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);
            HideSelfWithAnim();
        }

        public void OnClickFreeTokens()
        {
            // Each menu handler plays the click sound, starts the hide animation and then opens
            // its target, so the target opens while this menu is animating away.
            TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);
            HideSelfWithAnim();
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.FreeTokensPanel);
        }

        public void OnClickRedeemCash()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);
            HideSelfWithAnim();
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.RedeemCashPanel);
        }

        public void OnClickRedeemReward()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);
            HideSelfWithAnim();
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.RedeemRewardPanel);
        }

        public void OnClickRank()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);
            // Only Rank checks connectivity; when offline, the menu stays open and just a floating
            // message appears.
            if(TMonoSingleton<GameplayMgr>.S.CheckisOnline())
            {
                HideSelfWithAnim();
                TMonoSingleton<UIMgr>.S.OpenPanel(UIID.RankPanel);
            }
            else
            {
                TSingleton<FloatMessage>.S.ShowMsg("No Internet");
            } 
        }

        public void OnClickWheel()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);
            HideSelfWithAnim();
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.WheelPanel);
        }

        public void OnClickLotto()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);
            HideSelfWithAnim();
            // Lotto opens no panel itself; it broadcasts the lottery-ticket event and leaves the
            // response to that event's listeners.
            TSingleton<EventSystem>.S.Send(EventID.OnHandleItemLotteryTicket);
        }

        public void OnClickRaffle()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);
            HideSelfWithAnim();
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.RafflePanel_G2);
        }

        public void OnClickSettings()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);
            HideSelfWithAnim();
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.GameSettingPanel);
        }

        public void OnClickLogout()
        {
            // Logout plays no sound and does not hide the menu, so the confirmation opens on top
            // of it; a confirmed logout then refreshes this menu through the logout event.
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.LogoutPanel);
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            // Every HideSelfWithAnim call above ends here, which is where the panel is actually
            // closed.
            CloseSelfPanel();
        }

        public override BackKeyCodeResult OnBackKeyDown()
        {
            HideSelfWithAnim();
            // Back hides the menu and stops the key from reaching any other handler.
            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }
    }
}
