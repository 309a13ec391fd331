// Stand-in for the app framework (Ixberex): AbstractPanel and AbstractAnimPanel, the panel life cycle.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Ixberex
{
    /// <summary>
    /// A panel opened by UIMgr: OnUIInit once, then OnOpen and OnPanelOpen(args) on open;
    /// OnPanelOpen(args) again when opened while open. Closing runs OnClose and BeforDestroy,
    /// removes its events and depend panels, and destroys the object.
    /// </summary>
    public class AbstractPanel : MonoBehaviour
    {
        private object m_UIID;
        private bool m_Inited;
        private Canvas m_Canvas;
        private readonly List<KeyValuePair<object, OnEvent>> m_Events = new List<KeyValuePair<object, OnEvent>>();
        private readonly List<object> m_DependPanels = new List<object>();

        public object uiID
        {
            get { return m_UIID; }
        }

        internal List<object> dependPanels
        {
            get { return m_DependPanels; }
        }

        /// <summary>False while hidden (its Canvas disabled).</summary>
        public bool isShowing
        {
            get { return m_Canvas == null || m_Canvas.enabled; }
        }

        internal void OpenByMgr(object uiID, object[] args)
        {
            m_UIID = uiID;
            m_Canvas = gameObject.AddMissingComponent<Canvas>();
            m_Canvas.worldCamera = UIMgr.S.uiRoot.uiCamera;
            m_Canvas.enabled = true;
            if (!m_Inited)
            {
                m_Inited = true;
                OnUIInit();
            }
            OnOpen();
            OnPanelOpen(args);
            OnSortingLayerUpdate();
            OnShowByMgr(false);
        }

        internal void ReOpenByMgr(object[] args)
        {
            bool wasHidden = !isShowing;
            ShowSelfPanel();
            OnPanelOpen(args);
            OnSortingLayerUpdate();
            OnShowByMgr(!wasHidden);
        }

        internal virtual void OnShowByMgr(bool stillShown)
        {
        }

        internal void CloseByMgr()
        {
            OnClose();
            BeforDestroy();
            foreach (KeyValuePair<object, OnEvent> pair in m_Events)
            {
                EventSystem.S.UnRegister(pair.Key, pair.Value);
            }
            m_Events.Clear();
            List<object> depends = new List<object>(m_DependPanels);
            m_DependPanels.Clear();
            foreach (object id in depends)
            {
                UIMgr.S.ReleaseDependPanel(id);
            }
        }

        protected virtual void OnUIInit()
        {
        }

        protected virtual void OnOpen()
        {
        }

        protected virtual void OnPanelOpen(params object[] args)
        {
        }

        protected virtual void OnClose()
        {
        }

        protected virtual void BeforDestroy()
        {
        }

        protected virtual void OnSortingLayerUpdate()
        {
        }

        public virtual BackKeyCodeResult OnBackKeyDown()
        {
            return BackKeyCodeResult.NOT_PROCESS;
        }

        public void CloseSelfPanel()
        {
            UIMgr.S.ClosePanel(this);
        }

        public void HideSelfPanel()
        {
            if (m_Canvas != null)
            {
                m_Canvas.enabled = false;
            }
        }

        public void ShowSelfPanel()
        {
            if (m_Canvas != null)
            {
                m_Canvas.enabled = true;
            }
        }

        /// <summary>The listener is removed again when the panel closes.</summary>
        protected void RegisterEvent<T>(T key, OnEvent fun)
        {
            if (EventSystem.S.Register(key, fun))
            {
                m_Events.Add(new KeyValuePair<object, OnEvent>(key, fun));
            }
        }

        /// <summary>Opens a panel that closes together with this one.</summary>
        protected void OpenDependPanel<T>(T uiID)
        {
            m_DependPanels.Add(uiID);
            UIMgr.S.OpenDependPanel(uiID);
        }

        protected void CloseDependPanel<T>(T uiID)
        {
            if (m_DependPanels.Remove(uiID))
            {
                UIMgr.S.ReleaseDependPanel(uiID);
            }
        }

        /// <summary>Sprites are blank placeholders.</summary>
        public Sprite FindSprite(string spriteName, bool global = false)
        {
            return GameExtensions.BlankSprite(spriteName);
        }

        /// <summary>Sub-element show animations are not played; the callback runs at once.</summary>
        protected void ShowSubElements(string groupName, Action callback = null)
        {
            if (callback != null)
            {
                callback();
            }
        }

        protected void HideSubElements(string groupName, Action callback = null)
        {
            if (callback != null)
            {
                callback();
            }
        }
    }

    /// <summary>
    /// A panel with a short show animation (a few frames, then OnPanelShowComplete) and
    /// HideSelfWithAnim (OnPanelHideBegin, a few frames, the panel hidden, OnPanelHideComplete).
    /// </summary>
    public class AbstractAnimPanel : AbstractPanel
    {
        private const int ANIM_FRAMES = 3;
        private Coroutine m_AnimRoutine;
        private bool m_IsHiding;

        internal override void OnShowByMgr(bool stillShown)
        {
            if (stillShown && !m_IsHiding)
            {
                return;
            }
            StopAnim();
            m_IsHiding = false;
            m_AnimRoutine = StartCoroutine(ShowAnim());
        }

        public void HideSelfWithAnim()
        {
            if (m_IsHiding)
            {
                return;
            }
            StopAnim();
            m_IsHiding = true;
            OnPanelHideBegin();
            m_AnimRoutine = StartCoroutine(HideAnim());
        }

        protected virtual void OnPanelShowComplete()
        {
        }

        protected virtual void OnPanelHideBegin()
        {
        }

        protected virtual void OnPanelHideComplete()
        {
        }

        private void StopAnim()
        {
            if (m_AnimRoutine != null)
            {
                StopCoroutine(m_AnimRoutine);
                m_AnimRoutine = null;
            }
        }

        private IEnumerator ShowAnim()
        {
            for (int i = 0; i < ANIM_FRAMES; i++)
            {
                yield return null;
            }
            m_AnimRoutine = null;
            OnPanelShowComplete();
        }

        private IEnumerator HideAnim()
        {
            for (int i = 0; i < ANIM_FRAMES; i++)
            {
                yield return null;
            }
            m_AnimRoutine = null;
            m_IsHiding = false;
            HideSelfPanel();
            OnPanelHideComplete();
        }
    }
}
