/*
 * Login entry panel. On open it subscribes to the Facebook-login and guest-login events, then
 * either starts the game at once when a Facebook session exists or opens the logo panel. Every
 * login outcome, success or failure, and every guest login ends in the same start step. That step
 * needs a network connection, shows the loading panel and logs the login type. Half a second later
 * it opens the gaming panel as the bottom panel.
 */
using Ixberex;

namespace SydaTia.Game
{
    using DG.Tweening;
    using System.Collections;
    using UnityEngine;
    using UnityEngine.UI;

    public class LogInPanel : AbstractPanel
    {
        protected override void OnUIInit()
        {
            
        }

        protected override void OnOpen()
        {
            RegisterEvent<SDKEventID>(SDKEventID.OnFBLoginEvent, OnFBLoginEvent);
            RegisterEvent(EventID.OnLoginGuest, OnLoginGuest);

            if (TSingleton<FacebookSocialAdapter>.S.isLoggedIn)
            {
                OnClickStart();
            }
            else
            {
                TMonoSingleton<UIMgr>.S.OpenPanel(UIID.LogoPanel);
            }
        }

        #region start button

        void OnClickStart()
        {
            // When offline, the start is refused with a message and no loading panel opens;
            // nothing here retries, so only a later login event or a reopen tries again.
            if(!TMonoSingleton<GameplayMgr>.S.CheckisOnline())
            {
                TSingleton<FloatMessage>.S.ShowMsg("Please connect to the network first");
                return;
            }
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.LoadingPanel);
            StartCoroutine(StartGame());
        }

        #endregion

        #region event networking

        void OnFBLoginEvent(int key, params object[] args)
        {
            TMonoSingleton<UIMgr>.S.ClosePanelAsUIID(UIID.WaittingPanel);

            // An event with no arguments only closes the waiting panel; otherwise the first
            // argument must be a bool, or the cast throws.
            if (args == null || args.Length <= 0)
                return;

            bool success = (bool)args[0];
            if (success)
            {
                TSingleton<FloatMessage>.S.ShowMsg("Login Success");
                OnClickStart();
            }
            else
            {
                TSingleton<FloatMessage>.S.ShowMsg("Login Failed");
                // A failed login still starts the game, and StartGame then logs the login type
                // from the adapter's current session state.
                OnClickStart();
            }
        }

        void OnLoginGuest(int key, params object[] args)
        {
            TMonoSingleton<UIMgr>.S.ClosePanelAsUIID(UIID.WaittingPanel);
            OnClickStart();
        }

        #endregion

        #region start game

        IEnumerator StartGame()
        {
            if (TSingleton<FacebookSocialAdapter>.S.isLoggedIn)
            {
                TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("LoginType", "Facebook");
            }
            else
            {
                TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("LoginType", "Guest");
            }
            // The wait comes after the analytics event, giving the loading panel half a second on
            // screen before the gaming panel opens.
            yield return new WaitForSeconds(0.5f);
            TMonoSingleton<UIMgr>.S.OpenBottomPanel(UIID.GamingPanel, null);
        }

        #endregion

    }
}
