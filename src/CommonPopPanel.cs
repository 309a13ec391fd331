/*
 * Hosts a set of pop-up pages inside one animated panel. On UI init it maps each PopType to its
 * serialized page and gives every page this panel and one shared ResLoader. Opening expects
 * args[0] to be the parent panel and args[1] the PopType, and the whole array goes on to the
 * chosen page, so later indices are page-specific. Only the matching page is active, the close
 * button calls that page's BtnClick, and those listeners are removed once the hide animation
 * completes.
 */
using Ixberex;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class CommonPopPanel : AbstractAnimPanel
    {
        [SerializeField] private Image m_ImgBgFrame;
        [SerializeField] private Image m_ImgBtnClose;
        [SerializeField] private Button m_BtnClose;
        [SerializeField] private PlayTipsPop m_PlayTipsPop;
        [SerializeField] private GetRewardPop m_GetRewardPop;
        [SerializeField] private DailyLoginPop m_DailyLoginPop;
        [SerializeField] private CommonPlayTipsPop m_CommonPlayTipsPop;
        [SerializeField] private CommonTipPop m_CommonTipPop;
        Dictionary<PopType, BasePop> m_DictPop;
        AbstractPanel m_ParentPanel;
        ResLoader m_Loader;
        private bool m_IsCloseParentPlane;
        public Image ImgBtnClose => m_ImgBtnClose;

        protected override void OnUIInit()
        {
            base.OnUIInit();

            m_Loader = ResLoader.Allocate("CommonPopPanel");
            m_DictPop = new Dictionary<PopType, BasePop>();

            m_DictPop.Add(PopType.Reward, m_GetRewardPop);
            m_DictPop.Add(PopType.PlayTips, m_PlayTipsPop);
            m_DictPop.Add(PopType.DailyLogin, m_DailyLoginPop);
            m_DictPop.Add(PopType.CommonPlayTips, m_CommonPlayTipsPop);
            m_DictPop.Add(PopType.CommonTip, m_CommonTipPop);
            foreach (var item in m_DictPop.Keys)
            {
                m_DictPop[item].Init(this, m_Loader);
            }
        }

        protected override void OnPanelOpen(params object[] args)
        {
            if (args == null || args.Length <= 0)
            {
                return;
            }

            m_ParentPanel = (AbstractPanel)args[0];
            PopType type = (PopType)args[1];
            // With fewer than six arguments, closing also closes the parent; for example, a
            // 5-element array leaves this true.
            m_IsCloseParentPlane = args.Length >= 6 ? (bool)args[5] : true;
            ShowPage(type, args);
            ShowSubElements("CommonPopPanel_sub");
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            m_BtnClose.onClick.RemoveAllListeners();
            CloseSelfPanel();
        }

        void ShowPage(PopType type, params object[] args)
        {
            // The close button is put back at (0, -166) on each open, because GetRewardPop's
            // HandleShowAd moves and resizes it.
            ImgBtnClose.GetComponent<RectTransform>().localPosition = new Vector3(0, -166, 0);
            foreach (var item in m_DictPop.Keys)
            {
                m_DictPop[item].gameObject.SetActive(item == type);
                if (item == type)
                {
                    m_DictPop[item].Show(args);
                    // BtnClick is found by reflection on the page's runtime type, so invoking it
                    // from the listener reaches the subclass override.
                    var mi = m_DictPop[item].GetType().GetMethod("BtnClick");
                    m_BtnClose.onClick.AddListener(() =>
                    {
                        mi.Invoke(m_DictPop[item], null);
                    });
                }
            }
        }

        public override BackKeyCodeResult OnBackKeyDown()
        {
            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }

        public void CloseParentAtSameTime()
        {
            if (m_IsCloseParentPlane)
            {
                m_ParentPanel.CloseSelfPanel();
            }
            CloseSelfPanel();
        }
    }
}
