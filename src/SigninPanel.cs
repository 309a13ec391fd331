/*
 * Offers Facebook login or guest play. Facebook login shows WaittingPanel and prompts the SDK. The
 * result arrives at OnFBLoginEvent, registered in OnOpen, which closes the waiting panel and shows
 * a success or failure message. Guest hides this panel and sends OnLoginGuest.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Ixberex;

namespace SydaTia.Game
{
    public class SigninPanel : AbstractAnimPanel
    {
        [SerializeField]
        private Button m_BtnFBLogin;
        [SerializeField]
        private Button m_BtnGuest;

        [SerializeField]
        private FBPhotoView m_HeadImage;

        protected override void OnUIInit()
        {
            base.OnUIInit();

            m_BtnFBLogin.onClick.AddListener(OnClickLogin);
            m_BtnGuest.onClick.AddListener(OnClickGuest);
        }

        protected override void OnOpen()
        {
            base.OnOpen();

            RegisterEvent<SDKEventID>(SDKEventID.OnFBLoginEvent, OnFBLoginEvent);
        }

        protected override void OnClose()
        {
            base.OnClose();
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }

        void OnClickLogin()
        {
            UIMgr.S.OpenPanel<UIID>(UIID.WaittingPanel);
            FacebookSocialAdapter.S.PromptForLogin();
        }

        void RefeshLoginState()
        {
            if (FacebookSocialAdapter.S.isLoggedIn)
            {
                m_HeadImage.userBase = FacebookSocialAdapter.S.selfUserInfo;
            }
            else
            {
            }
        }

        void OnFBLoginEvent(int key, params object[] args)
        {
            UIMgr.S.ClosePanelAsUIID<UIID>(UIID.WaittingPanel);

            // The waiting panel is already closed at this point, so even an event with no
            // arguments removes it.
            if (args == null || args.Length <= 0)
            {
                return;
            }

            // args[0] must be a bool telling whether the login succeeded.
            bool b = (bool)args[0];

            if (b)
            {
                FloatMessage.S.ShowMsg("Login Success");
            }
            else
            {
                FloatMessage.S.ShowMsg("Login Failed");
            }
        }

        void OnClickGuest()
        {
            HideSelfWithAnim();
            // The hide animation starts before the guest event is sent.
            EventSystem.S.Send(EventID.OnLoginGuest);
        }
    }
}
