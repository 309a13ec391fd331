/*
 * Guide step that lets the player press one UI button and drag to another while other taps are
 * held back. OnStart looks up the press and release buttons, makes the top panel uninteractive and
 * hooks Update into the app loop; OnFinish restores the panel and unhooks. Update forwards a press
 * inside the first button as a pointer-down, then while the press is held lifts the mask only when
 * the pointer is over the end button. Hit tests raycast through the button's parent
 * GraphicRaycaster and accept any hit on the button or its children.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using SydaTia.Game;

namespace Ixberex
{
    public class MyButtonHackCommand : AbstractGuideCommand
    {
        public MyButtonHackCommand()
        {
        }

        public override void SetParam(object[] param)
        {
            // param[0] locates the button to press, param[1] the button where the drag should end.
            m_Finder = param[0] as IUINodeFinder;
            m_EndFinder = param[1] as IUINodeFinder;
        }

        private IUINodeFinder m_Finder;
        private IUINodeFinder m_EndFinder;
        private Transform m_TargetButton;
        private Transform m_EndButton;
        protected override void OnStart()
        {
            m_TargetButton = m_Finder.FindNode(false);
            m_EndButton = m_EndFinder.FindNode(false);
            // If either button is missing, the step hooks nothing and leaves the panel mask as it
            // was.
            if( m_TargetButton == null || m_EndButton == null)
            {
                return;
            }
            UIMgr.S.topPanelHideMask = PanelHideMask.UnInteractive;
            AppLoopMgr.S.onUpdate += Update;
        }

        protected override void OnFinish(bool forceClean)
        {
            UIMgr.S.topPanelHideMask = PanelHideMask.None;
            AppLoopMgr.S.onUpdate -= Update;
        }

        private void OnClickUpOnTarget()
        {
            ExecuteEvents.Execute(m_TargetButton.gameObject,
                new PointerEventData(UnityEngine.EventSystems.EventSystem.current),
                ExecuteEvents.pointerClickHandler);
        }

        private void OnClickDownOnTarget()
        {
            ExecuteEvents.Execute(m_TargetButton.gameObject,
                new PointerEventData(UnityEngine.EventSystems.EventSystem.current),
                ExecuteEvents.pointerDownHandler);
        }

        private bool m_HasDown = false;
        private void Update()
        {
            // A destroyed target compares equal to null in Unity, so the loop unhooks itself.
            if (m_TargetButton == null)
            {
                AppLoopMgr.S.onUpdate -= Update;
                return;
            }

            // A press counts only if it begins over the target; the pointer-down is then sent
            // straight to that button.
            if (Input.GetMouseButtonDown(0) && CheckIsTouchInTarget(m_TargetButton))
            {
                UIMgr.S.topPanelHideMask = PanelHideMask.None;
                m_HasDown = true;
                OnClickDownOnTarget();
            }

            if (!m_HasDown)
            {
                return;
            }
            // While held, the mask is lifted only when the pointer is over the end button.
            if(CheckIsTouchInTarget(m_EndButton))
            {
                UIMgr.S.topPanelHideMask = PanelHideMask.None;
            }
            else
            {
                UIMgr.S.topPanelHideMask = PanelHideMask.UnInteractive;
            }
            
            // On release the mask goes back to uninteractive unless the pointer is over the end
            // button.
            if (Input.GetMouseButtonUp(0))
            {
                m_HasDown = false;
                UIMgr.S.topPanelHideMask = PanelHideMask.UnInteractive;
                if (CheckIsTouchInTarget(m_EndButton))
                {
                    UIMgr.S.topPanelHideMask = PanelHideMask.None;
                }
            }
        }

        private bool CheckIsTouchInTarget(Transform target)
        {
            PointerEventData pointerData = new PointerEventData(UnityEngine.EventSystems.EventSystem.current);
            pointerData.position = Input.mousePosition;
            var graphicRaycaster = target.GetComponentInParent<GraphicRaycaster>();
            if (graphicRaycaster == null)
            {
                return false;
            }
            // Results go into the shared static list, which is cleared before returning so the
            // next test starts empty.
            graphicRaycaster.Raycast(pointerData, m_Result);
            if (m_Result.Count == 0)
            {
                return false;
            }

            if (IsHitWhiteObject(m_Result, target.gameObject))
            {
                m_Result.Clear();
                return true;
            }
            m_Result.Clear();
            return false;
        }

        private bool IsHitWhiteObject(List<RaycastResult> result, GameObject target)
        {
            if (result == null || result.Count == 0)
            {
                return false;
            }
            for (int i = result.Count - 1; i >= 0; i--)
            {
                GameObject go = result[i].gameObject;
                if (go != null)
                {
                    if (IsHitWhiteObject(go.transform, target))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private bool IsHitWhiteObject(Transform tr, GameObject go)
        {
            // IsChildOf also returns true when tr is the target itself.
            if (tr.IsChildOf(go.transform))
            {
                return true;
            }
            return false;
        }

        private static List<RaycastResult> m_Result = new List<RaycastResult>();
    }
}
