// Stand-in for Unity's engine (UnityEngine.UI): graphics, buttons, toggles, scroll rect, layout groups, canvas parts.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
    }
}

namespace UnityEngine
{
    public class RectOffset
    {
        public int left { get; set; }
        public int right { get; set; }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        private Color m_Color = Color.white;

        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Image : Graphic
    {
        private Sprite m_Sprite;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        /// <summary>
        /// Unity divides the sprite's width by the image's pixels-per-unit ratio; this stub returns
        /// the sprite's width in pixels unchanged.
        /// </summary>
        public float preferredWidth { get { return m_Sprite == null ? 0f : m_Sprite.rect.width; } }

        /// <summary>Sizes the rect to the sprite's size.</summary>
        public void SetNativeSize()
        {
            if (m_Sprite != null) rectTransform.sizeDelta = new Vector2(m_Sprite.rect.width, m_Sprite.rect.height);
        }
    }

    public class RawImage : Graphic
    {
    }

    public class Text : Graphic
    {
        private string m_Text = "";
        private int m_FontSize = 14;
        private TextAnchor m_Alignment;

        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
        public TextAnchor alignment { get { return m_Alignment; } set { m_Alignment = value; } }

        /// <summary>Estimated: half the font size per character.</summary>
        public float preferredWidth { get { return m_Text.Length * m_FontSize * 0.5f; } }
    }

    public class Selectable : UIBehaviour, IPointerDownHandler
    {
        private bool m_Interactable = true;

        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }

        /// <summary>
        /// Does nothing in this stub; Unity's Selectable, on a left-button press, selects the
        /// object in the event system and shows its pressed state.
        /// </summary>
        public virtual void OnPointerDown(PointerEventData eventData) { }
    }

    /// <summary>A click (pointer click event) invokes onClick when the button is active, enabled and interactable.</summary>
    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

        /// <summary>
        /// Any pointer button clicks here; Unity's Button ignores clicks made with other than the
        /// left button.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (!isActiveAndEnabled || !interactable) return;
            m_OnClick.Invoke();
        }
    }

    /// <summary>A click flips isOn; changes fire onValueChanged.</summary>
    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }

        private bool m_IsOn;
        private ToggleEvent m_OnValueChanged = new ToggleEvent();

        public ToggleEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                m_OnValueChanged.Invoke(value);
            }
        }

        public void SetIsOnWithoutNotify(bool value)
        {
            m_IsOn = value;
        }

        /// <summary>
        /// Any pointer button flips the toggle here as well, while Unity's Toggle reacts only to
        /// the left button.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (!isActiveAndEnabled || !interactable) return;
            isOn = !isOn;
        }
    }

    /// <summary>
    /// Scrolls its content: content's left/top edge sits at the view's left/top edge at position 0, and moves
    /// by (content size - view size) over 0..1. Drags move it and leave a velocity that decays (Unity's
    /// deceleration 0.135) after release; every change fires onValueChanged.
    /// </summary>
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        private RectTransform m_Content;
        private bool m_Vertical = true, m_Dragging;
        private Vector2 m_Normalized = new Vector2(0f, 1f);
        private Vector2 m_Velocity;
        private ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

        public RectTransform content { get { return m_Content; } set { m_Content = value; } }
        public bool vertical { get { return m_Vertical; } set { m_Vertical = value; } }
        public Vector2 velocity { get { return m_Velocity; } set { m_Velocity = value; } }
        public ScrollRectEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
        public float horizontalNormalizedPosition { get { return m_Normalized.x; } set { SetNormalized(new Vector2(value, m_Normalized.y)); } }
        public float verticalNormalizedPosition { get { return m_Normalized.y; } set { SetNormalized(new Vector2(m_Normalized.x, value)); } }

        private Vector2 Scrollable
        {
            get
            {
                Vector2 view = ((RectTransform)transform).sizeDelta;
                Vector2 c = m_Content == null ? view : m_Content.sizeDelta;
                return new Vector2(Math.Max(0f, c.x - view.x), Math.Max(0f, c.y - view.y));
            }
        }

        private void SetNormalized(Vector2 v)
        {
            v = new Vector2(Mathf.Clamp01(v.x), Mathf.Clamp01(v.y));
            bool changed = v.x != m_Normalized.x || v.y != m_Normalized.y;
            m_Normalized = v;
            if (m_Content != null)
            {
                Vector2 view = ((RectTransform)transform).sizeDelta, c = m_Content.sizeDelta, s = Scrollable;
                Vector3 p = m_Content.localPosition;
                float x = -view.x / 2f + c.x / 2f - v.x * s.x;
                float y = m_Vertical ? view.y / 2f - c.y / 2f + (1f - v.y) * s.y : p.y;
                m_Content.localPosition = new Vector3(x, y, p.z);
            }
            if (changed) m_OnValueChanged.Invoke(v);
        }

        private void MoveBy(Vector2 delta)
        {
            Vector2 s = Scrollable;
            Vector2 n = m_Normalized;
            if (s.x > 0f) n.x -= delta.x / s.x;
            if (m_Vertical && s.y > 0f) n.y -= delta.y / s.y;
            SetNormalized(n);
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            m_Dragging = true;
            m_Velocity = Vector2.zero;
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            Vector2 d = eventData.delta;
            m_Velocity = new Vector2(d.x, m_Vertical ? d.y : 0f) / Time.unscaledDeltaTime;
            MoveBy(d);
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            m_Dragging = false;
        }

        private void LateUpdate()
        {
            if (m_Dragging || m_Velocity.magnitude < 1f) return;
            float dt = Time.unscaledDeltaTime;
            m_Velocity = m_Velocity * (float)Math.Pow(0.135, dt);
            if (m_Velocity.magnitude < 1f) m_Velocity = Vector2.zero;
            MoveBy(m_Velocity * dt);
        }
    }

    public class Outline : UIBehaviour
    {
    }

    /// <summary>
    /// Places the active children in a row (left to right) from the rect's left edge after padding, and
    /// sizes its width to fit them. Runs every LateUpdate and on LayoutRebuilder.ForceRebuildLayoutImmediate.
    /// </summary>
    public class HorizontalLayoutGroup : UIBehaviour
    {
        private RectOffset m_Padding = new RectOffset();
        private float m_Spacing;

        public RectOffset padding { get { return m_Padding; } set { m_Padding = value; } }
        public float spacing { get { return m_Spacing; } set { m_Spacing = value; } }

        internal void Arrange()
        {
            RectTransform self = (RectTransform)transform;
            List<RectTransform> kids = new List<RectTransform>();
            foreach (Transform t in self.m_Children)
            {
                if (t.gameObject.activeSelf) kids.Add((RectTransform)t);
            }
            float total = m_Padding.left + m_Padding.right;
            foreach (RectTransform k in kids) total += k.sizeDelta.x * k.localScale.x;
            total += Math.Max(0, kids.Count - 1) * m_Spacing;
            // Unity's HorizontalLayoutGroup does not write its own width (a ContentSizeFitter does
            // that); here the group sets it directly.
            self.sizeDelta = new Vector2(total, self.sizeDelta.y);
            float cursor = -total / 2f + m_Padding.left;
            foreach (RectTransform k in kids)
            {
                Vector3 p = k.localPosition;
                float w = k.sizeDelta.x * k.localScale.x;
                k.localPosition = new Vector3(cursor + w / 2f, p.y, p.z);
                cursor += w + m_Spacing;
            }
        }

        private void LateUpdate()
        {
            Arrange();
        }
    }

    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
            if (layoutRoot == null) return;
            foreach (HorizontalLayoutGroup g in layoutRoot.GetComponentsInChildren<HorizontalLayoutGroup>())
            {
                g.Arrange();
            }
        }
    }

    public class CanvasScaler : UIBehaviour
    {
        /// <summary>
        /// Unity's CanvasScaler defaults to a reference resolution of 800 by 600; this stub starts
        /// at 1080 by 1920.
        /// </summary>
        private Vector2 m_ReferenceResolution = new Vector2(1080f, 1920f);

        public Vector2 referenceResolution { get { return m_ReferenceResolution; } set { m_ReferenceResolution = value; } }
    }

    public class GraphicRaycaster : UIBehaviour
    {
        /// <summary>Appends the active raycast-target Graphics below this object that contain the pointer, top-most first.</summary>
        public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            List<GameObject> all = EngineLoop.AllSceneObjects();
            for (int i = all.Count - 1; i >= 0; i--)
            {
                GameObject go = all[i];
                if (!go.activeInHierarchy || !go.transform.IsChildOf(transform)) continue;
                Graphic g = go.GetComponent<Graphic>();
                // Any active, enabled Graphic under the pointer is a hit here; Unity also skips
                // Graphics whose raycastTarget is off and orders hits by depth, not by scene list
                // order.
                if (g != null && g.isActiveAndEnabled && ((RectTransform)go.transform).ContainsScreenPoint(eventData.position))
                {
                    resultAppendList.Add(new RaycastResult { gameObject = go });
                }
            }
        }
    }
}
