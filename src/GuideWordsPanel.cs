/*
 * Shows a guide text box whose title, body and slide-to position come from the open arguments.
 * Title and body are looked up as keys in TDLanguageTable. A string is parsed into the frame's
 * local target, and an optional flag shows or hides the click mask. Update slides the frame there
 * over 0.3 seconds. When the hide animation finishes, the panel closes itself.
 */
using DG.Tweening;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class GuideWordsPanel : AbstractAnimPanel
    {
        [SerializeField]
        private Button m_BtnMask;
        [SerializeField]
        private Text m_TxtTitle;
        [SerializeField]
        private Text m_TxtWords;
        [SerializeField]
        protected Transform m_TrsWordsFrame;

        /// <summary>
        /// 文字框移动到的坐标
        /// </summary>
        [SerializeField]
        protected Vector3 m_TarPos;

        protected Vector3 m_OldPos = Vector3.zero;

        protected override void OnPanelOpen(params object[] args)
        {
            // At least four arguments are needed. args[0] is never read; args[1] and args[2] are
            // language keys, and args[3] is the position text.
            if (args == null || args.Length < 4)
            {
                return;
            }
            m_TxtTitle.text = TDLanguageTable.Get(args[1].ToString());
            m_TxtWords.text = TDLanguageTable.Get(args[2].ToString());

            // The position text is split on '|' by Helper.String2Vector2, and the cast to Vector3
            // leaves the frame at that x and y.
            m_TarPos = (Vector3)Helper.String2Vector2(args[3].ToString(), '|');
            m_BtnMask.gameObject.SetActive(true);

            if (args.Length > 4)
            {
                // bool.Parse accepts only "True" or "False" in any letter case; any other text
                // throws FormatException.
                bool isHasMask = bool.Parse(args[4].ToString());
                m_BtnMask.gameObject.SetActive(isHasMask);
            }
            Update();
        }

        private void Update()
        {
            // m_OldPos starts at zero, so a target of (0,0) on the first open does not move the
            // frame. Only x and y are compared.
            if (m_TarPos.x != m_OldPos.x || m_TarPos.y != m_OldPos.y)
            {
                // Killing the old tween first stops an unfinished slide from fighting the new one.
                m_TrsWordsFrame.DOKill();
                m_TrsWordsFrame.DOLocalMove(m_TarPos, 0.3f);

                m_OldPos = m_TarPos;
            }
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }
    }
}
