/*
 * Main gaming screen with four bottom tabs, each loading one item area into CenterContentMgr. UI
 * init sets up CenterContentMgr and binds each tab by name. On open, the panel plays the main
 * music and shows the scratch tab; three seconds later it picks a login, sign or rate pop and, for
 * non-organic players, creates the win table. EasyTouch touch start and end control a delayed bob
 * effect on one item, with handlers added on open and removed on close.
 */
using Ixberex;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using HedgehogTeam.EasyTouch;

namespace SydaTia.Game
{
    public class GamingPanel : AbstractAnimPanel
    {
        /// <summary>
        /// Order must match m_BtnBottoms, since ShowPage selects the button whose index equals the
        /// enum value.
        /// </summary>
        enum GamingShowType
        {
            Scratch,
            Lotto,
            Game,
            Spin,
        }

        [SerializeField]
        Button m_BtnMainMenu;

        [SerializeField]
        Button m_BtnAccount;

        [SerializeField]
        Transform m_TrsWinTableParent;

        [SerializeField]
        GamingBottomBtn[] m_BtnBottoms;

        GamingShowType m_ShowType;

        /// <summary>
        /// Pending delayed call from On_TouchUp, stopped by the next touch start.
        /// </summary>
        Coroutine coroutine;

        /// <summary>
        /// Item currently bobbing, if any.
        /// </summary>
        ListItemBase m_ListItemBase;

        static UnityAction lm;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            // CenterContentMgr.Init runs here so its cached layout data exists before any tab
            // loads.
            TMonoSingleton<CenterContentMgr>.S.Init();
            m_BtnMainMenu.onClick.AddListener(() => { CloseSelfPanel(); });
            m_BtnAccount.onClick.AddListener(() => { TMonoSingleton<UIMgr>.S.OpenPanel(UIID.RankPanel); });
            for (int i = 0; i < m_BtnBottoms.Length; i++)
            {
                // Each tab calls the public method named OnClick plus its GameObject name; for
                // example, Scratch calls OnClickScratch.
                var method = GetType().GetMethod(string.Format("OnClick{0}", m_BtnBottoms[i].name));
                if (method != null)
                {
                    m_BtnBottoms[i].Btn.onClick.AddListener(() =>
                    {
                        method.Invoke(this, null);
                    });
                }
            }
            // Needs at least four entries; only the first tab stays visible.
            m_BtnBottoms[1].gameObject.SetActive(false);
            m_BtnBottoms[2].gameObject.SetActive(false);
            m_BtnBottoms[3].gameObject.SetActive(false);
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            TMonoSingleton<UIMgr>.S.ClosePanelAsUIID(UIID.SigninPanel);
            TMonoSingleton<AudioMgr>.S.PlayBg("bg_main");
            OpenDependPanel(UIID.UIActivityIcon);
            StartCoroutine (OnOpenPanel ());
            OnEasyTouchAdd();
            // Set to a different tab first so that the same-tab guard in ShowPage does not skip
            // loading Scratch on each open.
            m_ShowType = GamingShowType.Spin;
            ShowPage(GamingShowType.Scratch);
        }

        IEnumerator OnOpenPanel ()
        {
            // Three seconds after opening, the pop check runs; non-organic players also get the
            // win table under m_TrsWinTableParent.
            yield return new WaitForSeconds (3f);
            OnOpenHandler ();
            if(!TMonoSingleton<GameplayMgr>.S.m_IsOrganic)
            TMonoSingleton<EntityControl>.S.CreatWinTable (m_TrsWinTableParent);
        }

        protected override void OnPanelShowComplete()
        {
            base.OnPanelShowComplete();
        }

        protected override void OnClose()
        {
            base.OnClose();
            // Removing the handlers pairs with OnEasyTouchAdd in OnOpen; without it they stay on
            // the EasyTouch events after the panel closes.
            OnEasyTouchRemove();

        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }

        protected override void OnSortingLayerUpdate()
        {
            base.OnSortingLayerUpdate();
        }

        public void OnOpenHandler ()
        {
            // The first call shows the daily-login pop; later calls open the sign-in calendar while
            // today is unsigned, else the rate prompt, which needs more than 7 scratches today and
            // no earlier rating.
            if(!TMonoSingleton <GameplayMgr>.S.isShowLogin)
            {
                 TMonoSingleton<GameplayMgr>.S.isShowLogin = true;
                 TMonoSingleton<UIMgr>.S.OpenPanel(UIID.CommonPopPanel, this, PopType.DailyLogin);
            }else if(TSingleton<SignSystem>.S.weekSignState.isSignAble)
            {
                TMonoSingleton<UIMgr>.S.OpenPanel(UIID.SignPanel);
            }else if(PlayerPrefs.GetInt("HasRate", 0) == 0 && DataClassHandler<GameData>.data.m_RecordDate.m_ScratchToday > 7)
            {
                TMonoSingleton<UIMgr>.S.OpenPanel(UIID.RatePanel);
            }
        }

        void OnEasyTouchAdd()
        {

            EasyTouch.On_TouchStart += On_TouchStart;
            EasyTouch.On_TouchUp += On_TouchUp;
        }

        void OnEasyTouchRemove()
        {
            EasyTouch.On_TouchStart -= On_TouchStart;

            EasyTouch.On_TouchUp -= On_TouchUp;
        }

        void On_TouchStart(Gesture gesture)
        {
            // A new touch cancels the pending bob start and stops any bobbing item.
            if (coroutine != null)
            {
                StopCoroutine(coroutine);
            }
            if (m_ListItemBase != null)
            {
                m_ListItemBase.SetSelfStopBob();
                m_ListItemBase = null;
            }
        }

        void On_TouchUp(Gesture gesture)
        {
            // After the delay of 5 given to CallWithDelay, asks CenterContentMgr for an item to
            // bob; a null result starts nothing.
            coroutine = GameExtensions.CallWithDelay(this, () =>
             {
                 m_ListItemBase = TMonoSingleton<CenterContentMgr>.S.GetSizeCanChangeItem();
                 if (m_ListItemBase != null)
                 {
                     m_ListItemBase.SetSelfStartBob();
                 }
             }, 5);
        }

        public void OnClickScratch()
        {
            ShowPage(GamingShowType.Scratch);
        }

        public void OnClickGame()
        {
            ShowPage(GamingShowType.Game);
        }

        public void OnClickLotto()
        {
            ShowPage(GamingShowType.Lotto);
        }

        public void OnClickSpin()
        {
            ShowPage(GamingShowType.Spin);
        }

        void ShowPage(GamingShowType type)
        {
            // Reselecting the current tab does nothing, so its list is not rebuilt.
            if (m_ShowType == type)
            {
                return;
            }
            m_ShowType = type;
            for (int i = 0; i < m_BtnBottoms.Length; i++)
            {
                // Example: Lotto has value 1, so only m_BtnBottoms[1] is drawn selected.
                m_BtnBottoms[i].SetSelect(i == (int)m_ShowType);
            }
            switch (type)
            {
                case GamingShowType.Scratch:
                    TMonoSingleton<CenterContentMgr>.S.CreatItemToList(ItemAreaType.ScratchArea);
                    break;
                case GamingShowType.Game:
                    TMonoSingleton<CenterContentMgr>.S.CreatItemToList(ItemAreaType.SmallGameArea);
                    break;
                case GamingShowType.Lotto:
                    TMonoSingleton<CenterContentMgr>.S.CreatItemToList(ItemAreaType.LottoArea);
                    break;
                case GamingShowType.Spin:
                    TMonoSingleton<CenterContentMgr>.S.CreatItemToList(ItemAreaType.LuckySpinArea);
                    break;
                default:
                    break;
            }
        }
    }
}
