// Stand-in for Unity's engine (UnityEngine.EventSystems): pointer events, handler interfaces, ExecuteEvents, and the pointer-to-UI dispatch.
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public class BaseEventData
    {
        /// <summary>
        /// The event system passed in is dropped, while Unity's BaseEventData keeps it and exposes
        /// its selection and input module.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static EventFunction<IPointerDownHandler> pointerDownHandler { get { return (h, d) => h.OnPointerDown((PointerEventData)d); } }
        public static EventFunction<IPointerClickHandler> pointerClickHandler { get { return (h, d) => h.OnPointerClick((PointerEventData)d); } }
        public static EventFunction<IBeginDragHandler> beginDragHandler { get { return (h, d) => h.OnBeginDrag((PointerEventData)d); } }
        public static EventFunction<IDragHandler> dragHandler { get { return (h, d) => h.OnDrag((PointerEventData)d); } }
        public static EventFunction<IEndDragHandler> endDragHandler { get { return (h, d) => h.OnEndDrag((PointerEventData)d); } }

        /// <summary>Calls the handler on every active component of the object that implements T.</summary>
        public static void Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            foreach (Component c in target.m_Components.ToArray())
            {
                if (!(c is T h) || c.m_Destroyed) continue;
                if (c is Behaviour b && !b.isActiveAndEnabled) continue;
                try
                {
                    functor(h, eventData);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        /// <summary>The first object from go upwards that has an active T handler.</summary>
        public static GameObject GetEventHandler<T>(GameObject go) where T : IEventSystemHandler
        {
            for (Transform t = go == null ? null : go.transform; t != null; t = t.parent)
            {
                foreach (Component c in t.gameObject.m_Components)
                {
                    if (c is T && !c.m_Destroyed && (!(c is Behaviour b) || b.isActiveAndEnabled)) return t.gameObject;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Turns the host's pointer into UI events each frame: the top-most raycast-target Graphic under the
    /// pointer gets pointer down; release over the same handler clicks; movement while pressed drags
    /// (IBeginDragHandler/IDragHandler/IEndDragHandler, no click after a drag).
    /// </summary>
    public class EventSystem : MonoBehaviour
    {
        /// <summary>
        /// This is never assigned, so it is always null here and event data gets a null system.
        /// Unity sets it to the active EventSystem in the scene.
        /// </summary>
        public static EventSystem current { get; }

        private static GameObject s_Click, s_Drag;
        private static bool s_Dragging;
        private static Vector2 s_PressPos, s_LastPos;

        private static GameObject RaycastTop(Vector2 pos)
        {
            List<GameObject> all = EngineLoop.AllSceneObjects();
            for (int i = all.Count - 1; i >= 0; i--)
            {
                GameObject go = all[i];
                if (!go.activeInHierarchy) continue;
                Graphic g = go.GetComponent<Graphic>();
                if (g == null || !g.isActiveAndEnabled || !EngineHost.Reachable(go, true)) continue;
                if (((RectTransform)go.transform).ContainsScreenPoint(pos)) return go;
            }
            return null;
        }

        internal static void ProcessPointer()
        {
            Vector2 pos = Input.mousePosition;
            PointerEventData data = new PointerEventData(current) { position = pos, delta = pos - s_LastPos };
            // No OnPointerDown is sent to the hit object here, although Unity's input module calls
            // IPointerDownHandler on press before any click or drag.
            if (Input.GetMouseButtonDown(0))
            {
                s_PressPos = pos;
                GameObject hit = RaycastTop(pos);
                s_Click = ExecuteEvents.GetEventHandler<IPointerClickHandler>(hit);
                s_Drag = ExecuteEvents.GetEventHandler<IDragHandler>(hit) ?? ExecuteEvents.GetEventHandler<IBeginDragHandler>(hit);
                s_Dragging = false;
            }
            else if (Input.GetMouseButton(0))
            {
                if (s_Drag != null && !s_Dragging && (pos - s_PressPos).magnitude > 10f)
                {
                    s_Dragging = true;
                    ExecuteEvents.Execute(s_Drag, data, ExecuteEvents.beginDragHandler);
                }
                if (s_Dragging && data.delta.magnitude > 0f) ExecuteEvents.Execute(s_Drag, data, ExecuteEvents.dragHandler);
            }
            else if (Input.GetMouseButtonUp(0))
            {
                if (s_Dragging)
                {
                    ExecuteEvents.Execute(s_Drag, data, ExecuteEvents.endDragHandler);
                }
                else if (s_Click != null && s_Click == ExecuteEvents.GetEventHandler<IPointerClickHandler>(RaycastTop(pos)))
                {
                    ExecuteEvents.Execute(s_Click, data, ExecuteEvents.pointerClickHandler);
                }
                s_Click = s_Drag = null;
                s_Dragging = false;
            }
            s_LastPos = pos;
        }
    }
}
