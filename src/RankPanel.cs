/*
 * Shows a 100-row ranking. OnOpen reads the saved name and score column choices. Each show empties
 * the list, hides the player's row and opens the waiting panel. A coroutine then waits a random
 * 1.1 to 3 seconds, sets 100 rows, fills the player's row with "You" and their tokens, and closes
 * the waiting panel. Hiding with animation closes the panel once the hide finishes.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class RankPanel : AbstractAnimPanel
    {
        [SerializeField]
        private Button m_BtnBack;
        [SerializeField]
        private IUListView m_ListView;
        [SerializeField]
        private RankPrefeb m_RankPrefeb;
        [SerializeField]
        private Text m_TxtWin;

        /// <summary>
        /// Column choices passed to every row; RankPrefeb maps values 0 to 4 onto name and asset
        /// columns.
        /// </summary>
        private int m_NameIndex;
        private int m_ScoreIndex;
        private ResLoader m_Loader;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_TxtWin.text = GameplayMgr.S.m_IsOrganic ? "Win 10" : "Win $10";
            m_ListView.SetCellRenderer(OnCellRenderer);
            m_BtnBack.onClick.AddListener(OnClickBack);
            m_Loader = ResLoader.Allocate();
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            m_NameIndex = DataClassHandler<GameData>.data.m_RecordDate.m_RankName;
            m_ScoreIndex = DataClassHandler<GameData>.data.m_RecordDate.m_RankScore;
        }

        protected override void OnPanelShowComplete()
        {
            base.OnPanelShowComplete();
            m_ListView.SetDataCount(0);
            m_RankPrefeb.gameObject.SetActive(false);
            UIMgr.S.OpenPanel(UIID.WaittingPanel); 
            StartCoroutine(GetData());
        }

        System.Collections.IEnumerator GetData()
        {
            // This is UnityEngine.Random, whose float Range includes both ends.
            yield return new WaitForSeconds(Random.Range(1.1f, 3f));
            m_ListView.SetDataCount(100);
            m_RankPrefeb.gameObject.SetActive(true);
            m_RankPrefeb.SetData("15....", "You", DataClassHandler<GameData>.data.GetTokens());
            UIMgr.S.ClosePanelAsUIID(UIID.WaittingPanel);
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

        private void OnClickBack()
        {
            HideSelfWithAnim();
        }

        private void OnCellRenderer(Transform root, int index)
        {
            root.GetComponent<RankPrefeb>().SetData(m_Loader, index, m_NameIndex, m_ScoreIndex);
        }
    }
}
