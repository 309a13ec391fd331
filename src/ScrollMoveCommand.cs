/*
 * Guide step that locates a ScrollRect through a node finder and calls DoScrollVertical on it with
 * a configured value and 0.5f; OnFinish does nothing.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Ixberex;

namespace SydaTia.Game
{
    public class ScrollMoveCommand : AbstractGuideCommand
    {
        public ScrollMoveCommand()
        {
        }

        private IUINodeFinder m_Finder;
        private float m_Val;

        public override void SetParam(object[] pv)
        {
            if (pv != null && pv.Length > 0)
            {
                m_Finder = pv[0] as IUINodeFinder;
                // pv[1] is optional and parsed from its string form; when it is absent, m_Val
                // stays 0.
                if (pv.Length > 1)
                {
                    m_Val = pv[1].ToString().String2Float();
                }
            }
        }

        protected override void OnStart()
        {
            var ui = m_Finder.FindNode(false) as RectTransform;
            // Returns quietly if the node is missing, is not a RectTransform, or lacks a
            // ScrollRect.
            if (ui == null)
            {
                return;
            }

            var scroll = ui.GetComponent<ScrollRect>();
            if (scroll == null)
            {
                return;
            }

            scroll.DoScrollVertical(m_Val, 0.5f);
        }

        protected override void OnFinish(bool forceClean)
        {
        }
    }
}
