/*
 * Shows a loading image that spins without end, used as a wait indicator by panels such as
 * SigninPanel.
 */
using DG.Tweening;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class WaittingPanel : AbstractPanel
    {
        [SerializeField]
        private Image m_ImgLoading;

        protected override void OnUIInit()
        {
            base.OnUIInit();
    
            // One full turn every 5 seconds, repeated forever by SetLoops(-1); it starts once at
            // UI init, not on each open.
            m_ImgLoading.transform.DOLocalRotate(new Vector3(0, 0, 360), 5, RotateMode.FastBeyond360).SetLoops(-1);
        }

        protected override void OnOpen()
        {
            base.OnOpen();
        }

        protected override void OnClose()
        {
            base.OnClose();
        }

        void OnClickClose()
        {
        }
    }
}
