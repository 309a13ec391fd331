// Stand-in for Unity's engine (UnityEngine): the player loop (messages in Unity's order, coroutines, destroy), EngineHost, Time and Input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>What the host (example/, tests) calls to run the engine.</summary>
    public static class EngineHost
    {
        /// <summary>Runs one frame of 1/30 s.</summary>
        public static void Frame() { EngineLoop.Frame(); }

        /// <summary>Runs round(s * 30) frames.</summary>
        public static void RunSeconds(float s)
        {
            int n = (int)Math.Round(s / EngineLoop.kFrame);
            for (int i = 0; i < n; i++) EngineLoop.Frame();
        }

        /// <summary>
        /// False when a Canvas above the object (or on it) is disabled, which hides that tree; with
        /// forClick, also when a GraphicRaycaster above it is disabled, so no click reaches it.
        /// </summary>
        public static bool Reachable(GameObject go, bool forClick)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                Canvas canvas = t.GetComponent<Canvas>();
                if (canvas != null && !canvas.enabled) return false;
                UnityEngine.UI.GraphicRaycaster raycaster = t.GetComponent<UnityEngine.UI.GraphicRaycaster>();
                if (forClick && raycaster != null && !raycaster.enabled) return false;
            }
            return true;
        }

        /// <summary>Sets the pointer (mouse button 0 / one touch); takes effect at the next frame.</summary>
        public static void SetPointer(bool down, Vector2 screenPos)
        {
            EngineLoop.s_PendingDown = down;
            EngineLoop.s_PendingPos = new Vector3(screenPos.x, screenPos.y, 0f);
        }

        /// <summary>Input.GetKeyDown(k) is true during the next frame.</summary>
        public static void PressKey(KeyCode k) { EngineLoop.s_PendingKeys.Add(k); }

        /// <summary>OnApplicationPause(paused), then OnApplicationFocus(!paused), to every active MonoBehaviour.</summary>
        public static void SendPause(bool paused)
        {
            EngineLoop.Broadcast("OnApplicationPause", paused, true);
            EngineLoop.Broadcast("OnApplicationFocus", !paused, true);
        }

        /// <summary>OnApplicationQuit to every MonoBehaviour, then PlayerPrefs.Save().</summary>
        public static void Quit()
        {
            EngineLoop.Broadcast("OnApplicationQuit", null, false);
            PlayerPrefs.Save();
        }

        /// <summary>True once game code called Application.Quit().</summary>
        public static bool quitRequested { get { return EngineLoop.s_QuitRequested; } }

        /// <summary>The scene's root objects in order (later = drawn on top).</summary>
        public static List<GameObject> GetRootObjects() { return new List<GameObject>(EngineLoop.s_Roots); }
    }

    internal static class EngineLoop
    {
        internal const float kFrame = 1f / 30f;
        internal static readonly List<GameObject> s_Roots = new List<GameObject>();
        internal static bool s_BuildingTemplate;
        internal static bool s_QuitRequested;
        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider> s_Colliders = new List<Collider>();
        internal static readonly List<Rigidbody> s_Bodies = new List<Rigidbody>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, double>> s_DestroyQueue = new List<KeyValuePair<Object, double>>();

        internal static int s_FrameCount;
        internal static double s_Time;
        internal static bool s_PendingDown, s_PointerDown, s_PrevDown;
        internal static Vector3 s_PendingPos, s_PointerPos;
        internal static HashSet<KeyCode> s_PendingKeys = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();
        private static bool s_InEndOfFrame;

        #region messages
        private sealed class Msgs
        {
            public MethodInfo Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy;
        }

        private static readonly Dictionary<Type, Msgs> s_Msgs = new Dictionary<Type, Msgs>();
        private static readonly Dictionary<string, MethodInfo> s_Other = new Dictionary<string, MethodInfo>();

        internal static MethodInfo FindMethod(Type t, string name, Type[] args)
        {
            for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args, null);
                if (m != null) return m;
            }
            return null;
        }

        private static Msgs Get(MonoBehaviour mb)
        {
            Type t = mb.GetType();
            if (!s_Msgs.TryGetValue(t, out Msgs m))
            {
                m = new Msgs
                {
                    Awake = FindMethod(t, "Awake", Type.EmptyTypes),
                    OnEnable = FindMethod(t, "OnEnable", Type.EmptyTypes),
                    Start = FindMethod(t, "Start", Type.EmptyTypes),
                    Update = FindMethod(t, "Update", Type.EmptyTypes),
                    LateUpdate = FindMethod(t, "LateUpdate", Type.EmptyTypes),
                    OnDisable = FindMethod(t, "OnDisable", Type.EmptyTypes),
                    OnDestroy = FindMethod(t, "OnDestroy", Type.EmptyTypes),
                };
                s_Msgs[t] = m;
            }
            return m;
        }

        /// <summary>Calls a message; an exception is printed as Unity does and the loop goes on.</summary>
        internal static object Call(MonoBehaviour mb, MethodInfo m, object[] args = null)
        {
            if (m == null) return null;
            try
            {
                return m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            return null;
        }

        /// <summary>Sends a message with one optional argument (bool or Collider) by name.</summary>
        internal static void Send(MonoBehaviour mb, string name, object arg)
        {
            Type at = arg == null ? null : (arg is bool ? typeof(bool) : typeof(Collider));
            string key = mb.GetType().AssemblyQualifiedName + "|" + name;
            if (!s_Other.TryGetValue(key, out MethodInfo m))
            {
                m = FindMethod(mb.GetType(), name, at == null ? Type.EmptyTypes : new[] { at });
                s_Other[key] = m;
            }
            Call(mb, m, arg == null ? null : new[] { arg });
        }

        internal static void Broadcast(string name, object arg, bool activeOnly)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Destroyed || (activeOnly && !mb.isActiveAndEnabled) || mb.transform.root.gameObject.m_Template) continue;
                Send(mb, name, arg);
            }
        }
        #endregion

        #region lifecycle
        internal static void Register(Component c)
        {
            if (c is MonoBehaviour mb) s_Behaviours.Add(mb);
            else if (c is Collider col) s_Colliders.Add(col);
            else if (c is Rigidbody rb) s_Bodies.Add(rb);
        }

        private static void Unregister(Component c)
        {
            if (c is MonoBehaviour mb) s_Behaviours.Remove(mb);
            else if (c is Collider col) s_Colliders.Remove(col);
            else if (c is Rigidbody rb) s_Bodies.Remove(rb);
        }

        internal static void AwakeAndEnable(MonoBehaviour mb)
        {
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Call(mb, Get(mb).Awake);
            }
            if (mb.m_Enabled && !mb.m_OnEnableCalled && !mb.m_Destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.m_OnEnableCalled = true;
                Call(mb, Get(mb).OnEnable);
            }
        }

        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.m_Destroyed) AwakeAndEnable(mb);
                if (!go.activeInHierarchy) return;
            }
            foreach (Transform ch in go.transform.m_Children.ToArray())
            {
                if (ch.gameObject.activeInHierarchy) Activate(ch.gameObject);
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!(c is MonoBehaviour mb)) continue;
                StopCoroutines(mb);
                if (mb.m_OnEnableCalled)
                {
                    mb.m_OnEnableCalled = false;
                    Call(mb, Get(mb).OnDisable);
                }
            }
            foreach (Transform ch in go.transform.m_Children.ToArray())
            {
                if (ch.gameObject.m_ActiveSelf) Deactivate(ch.gameObject);
            }
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (mb.m_Enabled)
            {
                if (mb.m_Awoken && mb.gameObject.activeInHierarchy) AwakeAndEnable(mb);
            }
            else if (mb.m_OnEnableCalled)
            {
                mb.m_OnEnableCalled = false;
                Call(mb, Get(mb).OnDisable);
            }
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            s_DestroyQueue.Add(new KeyValuePair<Object, double>(obj, s_Time + Math.Max(0f, t)));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                DestroyTree(go);
                Transform p = go.transform.m_Parent;
                if (p != null) p.m_Children.Remove(go.transform);
                else s_Roots.Remove(go);
            }
            else if (obj is Transform tr)
            {
                // Destroying a Transform here destroys its whole GameObject. Unity refuses to
                // destroy a Transform component, logs an error and leaves the object in place.
                DestroyNow(tr.gameObject);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    StopCoroutines(mb);
                    if (mb.m_OnEnableCalled)
                    {
                        mb.m_OnEnableCalled = false;
                        Call(mb, Get(mb).OnDisable);
                    }
                    if (mb.m_Awoken) Call(mb, Get(mb).OnDestroy);
                }
                c.gameObject.m_Components.Remove(c);
                c.m_Destroyed = true;
                Unregister(c);
            }
            else
            {
                obj.m_Destroyed = true;
            }
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    StopCoroutines(mb);
                    if (mb.m_Awoken) Call(mb, Get(mb).OnDestroy);
                }
            }
            foreach (Transform ch in go.transform.m_Children.ToArray()) DestroyTree(ch.gameObject);
            foreach (Component c in go.m_Components)
            {
                c.m_Destroyed = true;
                Unregister(c);
            }
            go.m_Destroyed = true;
        }

        /// <summary>Scene objects depth-first in sibling order (display order).</summary>
        internal static List<GameObject> AllSceneObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject root in s_Roots.ToArray()) AddTree(root, list);
            return list;
        }

        private static void AddTree(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform ch in go.transform.m_Children) AddTree(ch.gameObject, list);
        }
        #endregion

        #region coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            Coroutine co = new Coroutine { m_Owner = mb };
            co.m_Stack.Push(routine);
            s_Coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine c in s_Coroutines)
            {
                if (c.m_Owner == (object)mb) c.m_Done = true;
            }
        }

        private static void Step(Coroutine co)
        {
            while (!co.m_Done)
            {
                IEnumerator top = co.m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.m_Done = true;
                    return;
                }
                if (co.m_Done) return;
                if (!moved)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0) co.m_Done = true;
                    continue;
                }
                object cur = top.Current;
                if (cur is IEnumerator inner)
                {
                    co.m_Stack.Push(inner);
                    continue;
                }
                co.m_Wait = cur;
                co.m_Frame = s_FrameCount + (cur is WaitForEndOfFrame && s_InEndOfFrame ? 1 : 0);
                if (cur is WaitForSeconds w) co.m_Until = (float)(s_Time + w.m_Seconds);
                else if (cur is WaitForSecondsRealtime r) co.m_Until = (float)(s_Time + r.m_Seconds);
                return;
            }
        }

        private static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Done) continue;
                if (co.m_Owner.m_Destroyed || !co.m_Owner.gameObject.activeInHierarchy)
                {
                    co.m_Done = true;
                    continue;
                }
                object w = co.m_Wait;
                bool ready;
                if (w is WaitForEndOfFrame) ready = endOfFrame && s_FrameCount >= co.m_Frame;
                else if (endOfFrame) ready = false;
                else if (w is WaitForSeconds || w is WaitForSecondsRealtime) ready = s_FrameCount > co.m_Frame && s_Time + 1e-4 >= co.m_Until;
                else if (w is Coroutine other) ready = other.m_Done;
                else ready = s_FrameCount > co.m_Frame;
                if (ready) Step(co);
            }
            s_Coroutines.RemoveAll(c => c.m_Done);
        }
        #endregion

        #region frame
        internal static void Frame()
        {
            s_FrameCount++;
            s_Time += kFrame;
            s_PrevDown = s_PointerDown;
            s_PointerDown = s_PendingDown;
            s_PointerPos = s_PendingPos;
            s_Keys = s_PendingKeys;
            s_PendingKeys = new HashSet<KeyCode>();

            Physics.Step(kFrame);
            EventSystems.EventSystem.ProcessPointer();

            bool any = true;
            for (int pass = 0; any && pass < 8; pass++)
            {
                any = false;
                foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                {
                    if (mb.m_Started || !mb.m_Awoken || !mb.isActiveAndEnabled) continue;
                    mb.m_Started = true;
                    any = true;
                    object r = Call(mb, Get(mb).Start);
                    if (r is IEnumerator e && mb.isActiveAndEnabled) mb.StartCoroutine(e);
                }
            }
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Started && mb.isActiveAndEnabled) Call(mb, Get(mb).Update);
            }
            ResumeCoroutines(false);
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Started && mb.isActiveAndEnabled) Call(mb, Get(mb).LateUpdate);
            }
            s_InEndOfFrame = true;
            ResumeCoroutines(true);
            s_InEndOfFrame = false;

            KeyValuePair<Object, double>[] due = s_DestroyQueue.FindAll(d => d.Value <= s_Time + 1e-4).ToArray();
            s_DestroyQueue.RemoveAll(d => d.Value <= s_Time + 1e-4);
            foreach (KeyValuePair<Object, double> d in due) DestroyNow(d.Key);
        }
        #endregion
    }

    public static class Time
    {
        /// <summary>
        /// This is always one fixed step of 1/30 s, because each Frame advances time by exactly
        /// that much. In Unity, deltaTime is the measured length of the last frame, scaled by
        /// Time.timeScale.
        /// </summary>
        public static float deltaTime { get { return EngineLoop.kFrame; } }
        /// <summary>
        /// This is also a fixed 1/30 s, whereas Unity returns the real measured frame time,
        /// unaffected by timeScale.
        /// </summary>
        public static float unscaledDeltaTime { get { return EngineLoop.kFrame; } }
    }

    public static class Input
    {
        /// <summary>
        /// The value is only stored and nothing here reads it, so the pointer stays a single
        /// button-0 touch whatever it is set to. Unity uses this setting to turn multi-touch input
        /// on or off.
        /// </summary>
        public static bool multiTouchEnabled { get; set; } = true;
        public static Vector3 mousePosition { get { return EngineLoop.s_PointerPos; } }
        /// <summary>
        /// Only button 0 is ever pressed here, so buttons 1 and 2 always read false in this and the
        /// two methods below. Unity reports the right and middle mouse buttons too.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && EngineLoop.s_PointerDown; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && EngineLoop.s_PointerDown && !EngineLoop.s_PrevDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !EngineLoop.s_PointerDown && EngineLoop.s_PrevDown; }
        public static bool GetKeyDown(KeyCode key) { return EngineLoop.s_Keys.Contains(key); }
    }

    /// <summary>
    /// Only Escape is defined, with Unity's value of 27. Unity's KeyCode names every key and mouse
    /// button.
    /// </summary>
    public enum KeyCode
    {
        Escape = 27,
    }
}
