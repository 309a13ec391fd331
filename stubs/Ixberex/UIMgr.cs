// Stand-in for the app framework (Ixberex): UIMgr, the UI root, the panel registry (UIDataTable) and the UI ids.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.UI;

namespace Ixberex
{
    public enum EngineUI
    {
        FloatMessagePanel = 1000,
        MsgBoxPanel,
        MaskPanel,
        ColorFadeTransition,
        HighlightMaskPanel,
        GuideHandPanel,
    }

    public enum SDKUI
    {
        AdDisplayer = 2000,
        OfficialVersionAdPanel,
    }

    public enum PanelHideMask
    {
        None,
        UnInteractive,
    }

    /// <summary>What a panel did with the back key: NOT_PROCESS passes it to the panel below.</summary>
    public enum BackKeyCodeResult
    {
        NOT_PROCESS,
        PROCESS_AND_BLOCK,
    }

    public class PanelData
    {
        /// <summary>"{0}" takes the registered path; a leading "Resources/" is stripped by the loader.</summary>
        public static string PREFIX_PATH = "Resources/UI/Panels/{0}";

        public string path;
    }

    public class PageData
    {
        public static string PREFIX_PATH = "Resources/UI/Panels/{0}";
    }

    /// <summary>Panel ids (of any enum) to prefab paths.</summary>
    public static class UIDataTable
    {
        private static readonly Dictionary<object, PanelData> s_Panels = new Dictionary<object, PanelData>();

        public static void SetABMode(bool abMode)
        {
        }

        public static void AddPanelData<T>(T uiID, Type panelClass, string path, bool keepCache = true, int cacheCount = 0)
        {
            PanelData data = new PanelData();
            data.path = path;
            s_Panels[uiID] = data;
        }

        public static PanelData Get(object uiID)
        {
            PanelData data;
            s_Panels.TryGetValue(uiID, out data);
            return data;
        }
    }

    /// <summary>The UI root: a Canvas (with scaler and raycaster) and the UI camera as a child.</summary>
    public class UIRoot : MonoBehaviour
    {
        public Camera uiCamera;
        public Canvas rootCanvas;

        internal void InitParts()
        {
            rootCanvas = gameObject.AddComponent<Canvas>();
            CanvasScaler scaler = gameObject.AddComponent<CanvasScaler>();
            scaler.referenceResolution = new Vector2(1080, 1920);
            gameObject.AddComponent<GraphicRaycaster>();
            GameObject cam = new GameObject("UICamera");
            cam.transform.SetParent(transform, false);
            uiCamera = cam.AddComponent<Camera>();
            rootCanvas.worldCamera = uiCamera;
        }
    }

    /// <summary>
    /// Opens registered panels from their prefabs under the UI root and runs their life cycle.
    /// Hierarchy order under the root is display order (later is on top).
    /// </summary>
    public class UIMgr : TMonoSingleton<UIMgr>
    {
        private UIRoot m_UIRoot;
        private readonly List<AbstractPanel> m_Panels = new List<AbstractPanel>();
        private readonly Dictionary<object, int> m_DependCount = new Dictionary<object, int>();
        private PanelHideMask m_TopPanelHideMask = PanelHideMask.None;

        public UIRoot uiRoot
        {
            get
            {
                if (m_UIRoot == null)
                {
                    GameObject go = new GameObject("UIRoot");
                    Object.DontDestroyOnLoad(go);
                    m_UIRoot = go.AddComponent<UIRoot>();
                    m_UIRoot.InitParts();
                }
                return m_UIRoot;
            }
        }

        /// <summary>UnInteractive turns the root's raycaster off, so UI clicks reach nothing.</summary>
        public PanelHideMask topPanelHideMask
        {
            get { return m_TopPanelHideMask; }
            set
            {
                m_TopPanelHideMask = value;
                uiRoot.GetComponent<GraphicRaycaster>().enabled = value != PanelHideMask.UnInteractive;
            }
        }

        public void OpenPanel<T>(T uiID, params object[] args)
        {
            Open(uiID, null, args, 0);
        }

        public void OpenPanel<T>(T uiID, Action<AbstractPanel> listener, params object[] args)
        {
            Open(uiID, listener, args, 0);
        }

        public void OpenTopPanel<T>(T uiID, params object[] args)
        {
            Open(uiID, null, args, 1);
        }

        public void OpenTopPanel<T>(T uiID, Action<AbstractPanel> listener, params object[] args)
        {
            Open(uiID, listener, args, 1);
        }

        public void OpenBottomPanel<T>(T uiID, Action<AbstractPanel> listener, params object[] args)
        {
            Open(uiID, listener, args, 2);
        }

        public AbstractPanel FindPanel<T>(T uiID)
        {
            return Find(uiID);
        }

        public void ClosePanelAsUIID<T>(T uiID)
        {
            ClosePanel(Find(uiID));
        }

        public void ClosePanel(AbstractPanel panel)
        {
            if (panel == null || !m_Panels.Contains(panel))
            {
                return;
            }
            m_Panels.Remove(panel);
            panel.CloseByMgr();
            Object.Destroy(panel.gameObject);
        }

        /// <summary>Open panels, bottom first.</summary>
        public List<AbstractPanel> GetOpenPanels()
        {
            m_Panels.RemoveAll(p => p == null);
            List<AbstractPanel> list = new List<AbstractPanel>(m_Panels);
            list.Sort((a, b) => a.transform.GetSiblingIndex().CompareTo(b.transform.GetSiblingIndex()));
            return list;
        }

        /// <summary>The back key goes to the shown panels from the top until one blocks it.</summary>
        public void OnBackKeyDown()
        {
            List<AbstractPanel> list = GetOpenPanels();
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (!list[i].isShowing)
                {
                    continue;
                }
                if (list[i].OnBackKeyDown() == BackKeyCodeResult.PROCESS_AND_BLOCK)
                {
                    return;
                }
            }
        }

        internal void OpenDependPanel(object uiID)
        {
            int count;
            m_DependCount.TryGetValue(uiID, out count);
            m_DependCount[uiID] = count + 1;
            Open(uiID, null, null, 0);
        }

        /// <summary>A depend panel shared by several panels closes with the last of them.</summary>
        internal void ReleaseDependPanel(object uiID)
        {
            int count;
            m_DependCount.TryGetValue(uiID, out count);
            count--;
            if (count > 0)
            {
                m_DependCount[uiID] = count;
                return;
            }
            m_DependCount.Remove(uiID);
            ClosePanel(Find(uiID));
        }

        private AbstractPanel Find(object uiID)
        {
            m_Panels.RemoveAll(p => p == null);
            foreach (AbstractPanel panel in m_Panels)
            {
                if (Equals(panel.uiID, uiID))
                {
                    return panel;
                }
            }
            return null;
        }

        private void Open(object uiID, Action<AbstractPanel> listener, object[] args, int place)
        {
            AbstractPanel panel = Find(uiID);
            if (panel != null)
            {
                Place(panel, place);
                // Its depend panels come up with it.
                foreach (object dependID in panel.dependPanels)
                {
                    AbstractPanel depend = Find(dependID);
                    if (depend != null)
                    {
                        depend.transform.SetAsLastSibling();
                    }
                }
                panel.ReOpenByMgr(args);
                if (listener != null)
                {
                    listener(panel);
                }
                return;
            }
            PanelData data = UIDataTable.Get(uiID);
            if (data == null)
            {
                Log.w("[UIMgr] no panel registered for " + uiID);
                return;
            }
            string path = string.Format(PanelData.PREFIX_PATH, data.path);
            GameObject prefab = Resources.Load<GameObject>(path);
            if (prefab == null)
            {
                Log.e("[UIMgr] no prefab for " + uiID + " at " + path);
                return;
            }
            GameObject go = Object.Instantiate(prefab, uiRoot.transform);
            go.name = prefab.name;
            go.SetActive(true);
            panel = go.GetComponent<AbstractPanel>();
            if (panel == null)
            {
                Log.e("[UIMgr] prefab " + path + " has no panel component");
                Object.Destroy(go);
                return;
            }
            m_Panels.Add(panel);
            Place(panel, place);
            panel.OpenByMgr(uiID, args);
            if (listener != null)
            {
                listener(panel);
            }
        }

        private void Place(AbstractPanel panel, int place)
        {
            if (place == 2)
            {
                panel.transform.SetAsFirstSibling();
            }
            else
            {
                panel.transform.SetAsLastSibling();
            }
        }
    }
}
