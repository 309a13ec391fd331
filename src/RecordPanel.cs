/*
 * Shows either the player's account statements or a gift view, chosen by a RecordShowType passed
 * when the panel opens. In Record mode the list gets one cell per statement and shows them from
 * the end of the list backwards; Gift mode only swaps the visible root. The close button and back
 * key hide the panel with animation, and it closes once the hide finishes.
 */
using Ixberex;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class RecordPanel : AbstractAnimPanel
    {
        public enum RecordShowType
        {
            Record,
            Gift
        }

        [SerializeField]
        private Button m_BtnClose;
        [SerializeField]
        private IUListView m_ListView;

        private List<StatementInfo> m_StateInfo;
        [SerializeField]
        private GameObject m_RecordRoot;
        [SerializeField]
        private GameObject m_GiftRoot;
        [SerializeField]
        private Text m_TxtCash;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_TxtCash.text = GameplayMgr.S.m_IsOrganic ? TDLanguageTable.Get("Record_Daimond") : TDLanguageTable.Get("Record_Cash");
            m_BtnClose.onClick.AddListener(OnClickClose);
            m_ListView.SetCellRenderer(OnCellRenderer);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen();
            // With no argument neither root is toggled, so the panel keeps whichever mode it last
            // showed.
            if (args == null||args.Length <= 0)
            {
                return;
            }
            // The argument must be a boxed RecordShowType; MainGamePanel passes
            // RecordShowType.Record.
            var type = (RecordShowType)args[0];
            if (type == RecordShowType.Record)
            {
                m_RecordRoot.SetActive(true);
                m_GiftRoot.SetActive(false);
                m_StateInfo = DataClassHandler<GameData>.data.m_AccountData.m_Statement;
                m_ListView.SetDataCount(m_StateInfo.Count);
            }
            else
            {
                m_RecordRoot.SetActive(false);
                m_GiftRoot.SetActive(true);
            }
        }

        protected override void OnClose()
        {
            base.OnClose();
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }

        private void OnClickClose()
        {
            AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
            HideSelfWithAnim();
        }

        private void OnCellRenderer(Transform root, int index)
        {
            // Reversed index: with 5 statements, cell 0 shows element 4 and cell 4 shows element
            // 0.
            root.GetComponent<StatementPrefeb>().SetData(m_StateInfo[m_StateInfo.Count - 1 - index]);
        }

        public override BackKeyCodeResult OnBackKeyDown()
        {
            this.HideSelfWithAnim();
            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }
    }
}
