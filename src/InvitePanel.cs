/*
 * Invite panel that shares the app link to social apps. OnUIInit sets the tip text and binds each
 * invite button by reflection to the public method named "OnClick" plus the button's GameObject
 * name. The Facebook, Instagram and Twitter handlers first call GetReward, which adds 10 through
 * AddClick only once per device. OnClickOther shares without a target package and without a
 * reward.
 */
using ICSharpCode.SharpZipLib.Zip;
using Ixberex;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class InvitePanel : AbstractAnimPanel
    {
        [SerializeField] private Button[] m_BtnInvites;
        [SerializeField] private Text              m_TxtTip;
        [SerializeField] private Button            m_BtnClose;

        private int m_AddTokens;

        protected override void OnUIInit()
        {
            base.OnUIInit();

            // This amount is used only to build the tip text below.
            m_AddTokens = 10000;
            
            m_TxtTip.text = string.Format("Get {0} tokens for each friends that joins!", BigIntHelper.Convert2CurrencyFormat(m_AddTokens.ToString(), 3));
            
            m_BtnClose.onClick.AddListener(OnClickClose);

            foreach (Button button in m_BtnInvites)
            {
                // For example, a button named "Twitter" is bound to OnClickTwitter. GetMethod
                // without binding flags finds only public methods, so a button whose name has no
                // public match gets no listener.
                MethodInfo method = GetType().GetMethod(string.Format("OnClick{0}", button.gameObject.name));
                if (method != null)
                {
                    button.onClick.AddListener(() =>
                    {
                        method.Invoke(this,null);
                    });
                }
            }
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            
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

        private void OnClickClose()
        {
            HideSelfWithAnim();
        }

        public void OnClickFaceBook()
        {
            GetReward();
            // The reward is granted before the share call, whatever the share outcome.
            TSingleton<SocialMgr>.S.ShareTextWithURLByPackage(string.Empty, string.Empty, SDKConfig.S.socialConfig.fbConfig.appLinkAndroid, "com.facebook.katana");
        }

        public void OnClickIns()
        {
            GetReward();
            TSingleton<SocialMgr>.S.ShareTextWithURLByPackage(string.Empty, string.Empty, SDKConfig.S.socialConfig.fbConfig.appLinkAndroid, "com.instagram.android");
        }

        public void OnClickTwitter()
        {
            GetReward();
            TSingleton<SocialMgr>.S.ShareTextWithURLByPackage(string.Empty, string.Empty, SDKConfig.S.socialConfig.fbConfig.appLinkAndroid, "com.twitter.android");
        }

        public void OnClickOther()
        {
            TSingleton<SocialMgr>.S.ShareTextWithURL(string.Empty, string.Empty, SDKConfig.S.socialConfig.fbConfig.appLinkAndroid);
        }

        private void GetReward()
        {
            // The PlayerPrefs flag makes the reward one-time. The first rewarded share sets the
            // flag to 1 and adds 10, and later shares skip the addition.
            if (PlayerPrefs.GetInt("inviteCOunt12s", 0) == 0)
            {
                PlayerPrefs.SetInt("inviteCOunt12s", 1);
                PlayerInfoMgr.AddClick(10);
            }
        }
        
        public override BackKeyCodeResult OnBackKeyDown()
        {
            HideSelfWithAnim();
            // The back key closes the panel with its animation and blocks further back-key
            // handling.
            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }

    }
}
