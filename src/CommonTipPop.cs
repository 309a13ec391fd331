/*
 * Generic message pop-up: args[2] and args[3] become title and body text, and args[4] an optional
 * callback. A click closes the host panel if UIMgr still finds CommonPopPanel, then runs the
 * callback.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class CommonTipPop : BasePop
    {
        [SerializeField] private Text m_TxtTitle;
        [SerializeField] private Text m_TxtTip;
        private CallBack m_Action;

        public override void Show(params object[] args)
        {
            if (args == null || args.Length <= 0)
            {
                return;
            }
            m_TxtTitle.text = args[2].ToString();
            m_TxtTip.text = args[3].ToString();
            m_Action = (CallBack)args[4];
        }
        public override void BtnClick()
        {
            var tipPanel=TMonoSingleton<UIMgr>.S.FindPanel(UIID.CommonPopPanel);
            if(tipPanel != null )
            {
                m_Panel.CloseSelfPanel();
            }
            if (m_Action!=null)
            {
                m_Action();
            }
            
        }

        /// <summary>
        /// Parameterless callback type expected in args[4]; null is accepted, and a different
        /// delegate type fails the cast.
        /// </summary>
        public delegate void CallBack();
    }
}
