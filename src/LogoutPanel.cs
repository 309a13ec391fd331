/*
 * Logout confirmation dialog. When a Facebook session exists, the logout button signs out and
 * broadcasts the logout-refresh event so open menus update. Both buttons close the dialog.
 */
using Ixberex;

namespace SydaTia.Game
{
    using DG.Tweening;
    using UnityEngine;
    using UnityEngine.UI;
    
    public class LogoutPanel : AbstractAnimPanel
    {
        [SerializeField] Button m_logoutButton;
        [SerializeField] Button m_cancelButton;

        protected override void OnUIInit()
        {
            m_logoutButton.onClick.AddListener(OnClickLogoutButton);
            m_cancelButton.onClick.AddListener(CloseSelfPanel);
        }
        
        private void OnClickLogoutButton()
        {
            if (TSingleton<FacebookSocialAdapter>.S.isLoggedIn)
            {
                TSingleton<FacebookSocialAdapter>.S.LogOutSocialPlatform();
                // The event is sent after signing out, so its listeners read the logged-out state.
                TSingleton<EventSystem>.S.Send(EventID.OnRefreshLogout);
            }
            CloseSelfPanel();
        }

    }
}
