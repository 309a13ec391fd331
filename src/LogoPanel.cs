/*
 * Splash panel. Opening it subscribes to the login events, arms a timer that later calls an
 * optional listener passed in, and starts a two-second wait. After the wait it either starts the
 * game when a Facebook session exists or opens the sign-in panel. Starting shows the loading panel
 * and logs the login type. After 1.2 seconds it closes this panel, opens the main game panel
 * underneath and fades the loading panel out over half a second. Login events from the sign-in
 * flow lead back into the same start step whatever their outcome.
 */
using System.Collections;

namespace SydaTia.Game
{
    using DG.Tweening;
    using System;
    using UnityEngine;
    using UnityEngine.UI;
    using Ixberex;

    public class LogoPanel : AbstractPanel
    {
        [SerializeField]
        float m_ShowTime = 1f;

        System.Action m_Listener;
        int m_TimeID;

        protected override void OnPanelOpen(params object[] args)
        {
            RegisterEvent<SDKEventID>(SDKEventID.OnFBLoginEvent, OnFBLoginEvent);
            RegisterEvent(EventID.OnLoginGuest, OnLoginGuest);
            // An argument that is not an Action sets the listener to null; with no arguments, the
            // listener from an earlier open is kept.
            if (args != null && args.Length > 0)
            { m_Listener = args[0] as Action; }
            // Reopening cancels a timer that has not fired yet, so only the latest timer can call
            // the listener; OnTimeReach sets the id to -1 once it fires.
            if (m_TimeID > 0)
            { TMonoSingleton<Timer>.S.Cancel(m_TimeID); }
            m_TimeID = TMonoSingleton<Timer>.S.Post2Really(OnTimeReach, m_ShowTime);
            StartCoroutine(ToNext());
        }
        void OnTimeReach(int count)
        {
            m_TimeID = -1;
            if (m_Listener != null)
            {
                m_Listener();
                // The listener is cleared after it runs, so it fires at most once per open.
                m_Listener = null;
            }
        }

        IEnumerator ToNext()
        {
            //2秒后切入login或登陆界面
            yield return new WaitForSeconds(2f);
            // With a Facebook session the login panel is skipped. Otherwise SigninPanel takes over.
            if (TSingleton<FacebookSocialAdapter>.S.isLoggedIn)
            {
                TSingleton<FacebookSocialAdapter>.S.RefreshSelfPlayerInfo();
                OnClickStart();
            }
            else
            {
                TMonoSingleton<UIMgr>.S.OpenPanel(UIID.SigninPanel);
            }
        }

        #region start button

        void OnClickStart()
        {
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.LoadingPanel);
            StartCoroutine(StartGame());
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

            yield return new WaitForSeconds(1.2f);
            CloseSelfPanel();
            // The main game panel opens as the bottom panel before the loading panel fades out
            // over 0.5 seconds and hides itself.
            TMonoSingleton<UIMgr>.S.OpenBottomPanel(UIID.MainGamePanel, null);
            (TMonoSingleton<UIMgr>.S.FindPanel(UIID.LoadingPanel) as LoadingPanel).CloseSelf(0.5f);
        }

        #endregion

        private void OnFBLoginEvent(int key, params object[] args)
        {
            TMonoSingleton<UIMgr>.S.ClosePanelAsUIID(UIID.WaittingPanel);

            // An event without arguments still starts the game, and success and failure lead to
            // the same start, so every login event moves on past the splash.
            if (args == null || args.Length <= 0)
            {
                OnClickStart();
                return;
            }

            bool success = (bool)args[0];

            if (success)
            {
                OnClickStart();
            }
            else
            {
                OnClickStart();
            }
        }

        void OnLoginGuest(int key, params object[] args)
        {
            TMonoSingleton<UIMgr>.S.ClosePanelAsUIID(UIID.WaittingPanel);
            OnClickStart();
        }
    }
}
