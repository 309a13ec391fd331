/*
 * Shows the player's account: on open it asks FacebookSocialAdapter.S to refresh the player info,
 * subscribes to its login and refresh events, opens FBPhotoScreen alongside, and then shows either
 * the username and photo or a login button. The login result and the info refresh both end in
 * RefeshLoginState, so the display follows whichever event arrives. Extra buttons in m_Btns are
 * bound by name through reflection. Closing always runs the hide animation before CloseSelfPanel.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Ixberex;
using DG.Tweening;
using SydaTia.Game;


namespace SydaTia.Game
{
    public class AccountPanel : AbstractAnimPanel
    {
        [SerializeField]
        private Button m_BtnBack;

        /// <summary>
        /// OnUIInit binds each button here to a public method named OnClick plus the button's
        /// GameObject name, so a button named Gift is bound to OnClickGift.
        /// </summary>
        [SerializeField]
        private Button[] m_Btns;

        [SerializeField] private FBPhotoView m_PhotoView;
        [SerializeField] private Text m_TxtUsername;
        [SerializeField] private Button m_BtnLogin;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_BtnBack.onClick.AddListener(OnClickBack);
            m_BtnLogin.onClick.AddListener(OnClickLogin);

            foreach (Button btn in m_Btns)
            {
                // GetMethod with no binding flags finds only public methods, which is why
                // OnClickInvite, OnClickRecord and OnClickGift are public. If a button or method
                // is renamed, that button is left without a listener and nothing reports it.
                var func = GetType().GetMethod(string.Format(
                   "OnClick{0}",
                   btn.gameObject.name));

                if (func != null)
                {
                    btn.onClick.AddListener(() =>
                    {
                        func.Invoke(this, null);
                    });
                }
            }
        }

        protected override void OnOpen()
        {
            base.OnOpen();

            //刷新玩家信息
            FacebookSocialAdapter.S.RefreshSelfPlayerInfo();

            RegisterEvent(SDKEventID.OnFBLoginEvent, OnFBLoginEvent);

            RegisterEvent(SDKEventID.OnFBRefreshPlayerInfoEvent, OnFBRefreshPlayerInfoHandler);

            OpenDependPanel(UIID.FBPhotoScreen);
            RefeshLoginState();
        }

        private void RefeshLoginState()
        {
            // When the player is logged in but selfUserInfo is still null, the widgets are left as
            // they were. The OnFBRefreshPlayerInfoEvent handler calls this method again once the
            // info arrives.
            if (FacebookSocialAdapter.S.isLoggedIn)
            {
                if (FacebookSocialAdapter.S.selfUserInfo == null)
                {
                    return;
                }
                m_PhotoView.userBase = FacebookSocialAdapter.S.selfUserInfo;
                m_TxtUsername.gameObject.SetActive(true);
                m_BtnLogin.gameObject.SetActive(false);
                m_TxtUsername.text = FacebookSocialAdapter.S.selfUserInfo.userName;
            }
            else
            {
                m_BtnLogin.gameObject.SetActive(true);
                m_TxtUsername.gameObject.SetActive(false);
            }
        }

        protected override void OnClose()
        {
            base.OnClose();
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();

            // The back button and the back key only start the hide animation, and the panel is
            // closed here once that animation finishes.
            CloseSelfPanel();
        }

        private void OnClickBack()
        {
            AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
            HideSelfWithAnim();
        }

        private void OnClickLogin()
        {
            // The waiting panel stays open until OnFBLoginEvent closes it.
            UIMgr.S.OpenPanel(UIID.WaittingPanel);
            FacebookSocialAdapter.S.PromptForLogin();
        }

        private void OnFBRefreshPlayerInfoHandler(int key, params object[] args)
        {
            RefeshLoginState();
        }

        #region 元素回调

        private void OnFBLoginEvent(int key, params object[] args)
        {
            // This runs before the argument check, so the waiting panel closes even when the event
            // carries no result.
            UIMgr.S.ClosePanelAsUIID(UIID.WaittingPanel);
            if (args == null || args.Length <= 0)
            {
                return;
            }

            // The first argument must be a bool that holds the login result.
            bool result = (bool)(args[0]);
            if (result)
            {

            }
            else
            {
                FloatMessage.S.ShowMsg("Login Failed");
            }
            //刷新玩家信息
            RefeshLoginState();
        }

        public void OnClickInvite()
        {
            UIMgr.S.OpenPanel(UIID.InvitePanel);
        }


        public void OnClickRecord()
        {
            UIMgr.S.OpenPanel(UIID.RecordPanel, RecordPanel.RecordShowType.Record);
        }


        public void OnClickGift()
        {
            UIMgr.S.OpenPanel(UIID.RecordPanel, RecordPanel.RecordShowType.Gift);
        }

        #endregion

        #region 对通用返回按键处理
        public override BackKeyCodeResult OnBackKeyDown()
        {
            HideSelfWithAnim();
            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }
        #endregion
    }
}
