/*
 * Snaps a horizontal ScrollRect to the percentage given by CenterContentMgr once a drag ends and
 * the scroll has slowed. OnInit must be called to hook value changes. After every scroll change,
 * the center index is recalculated.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class ScrollRectCtrl : MonoBehaviour, IBeginDragHandler, IEndDragHandler
    {
        [SerializeField]
        protected ScrollRect m_ScrollRect;
        private bool m_IsEndDrag;

        public void OnInit()
        {
            m_ScrollRect.onValueChanged.AddListener(OnValueChanged);
        }

        private void OnValueChanged(Vector2 pos)
        {
            if (m_IsEndDrag)
            {
                HandleTargetItem();
            }
            CenterContentMgr.S.CalcuCurcenterIndex();
        }

        private void HandleTargetItem()
        {
            // The snap waits until horizontal speed is below 500. A fast fling keeps the end-drag
            // flag set, so each later value change tries again until the speed falls.
            if (Mathf.Abs(m_ScrollRect.velocity.x) < 500)
            {
                CalTargetPrecent();
                // Clearing the flag means the 0.3 s snap's own value changes do not start another
                // snap.
                m_IsEndDrag = false;
            }
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            // A new drag clears the flag so snapping never fights the user's finger.
            m_IsEndDrag = false;
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            m_IsEndDrag = true;
            HandleTargetItem();
        }

        public void CalTargetPrecent()
        {
            float curPrecent = CenterContentMgr.S.GetCurPercent();
            Move2Target(curPrecent);
        }

        protected void Move2Target(float target)
        {
            m_ScrollRect.DoScrollHorizontal(target, 0.3f);
        }
    }
}
