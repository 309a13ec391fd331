/*
 * Fills a list of reward cards for one reward type. SetData looks up the type's TDClickReward
 * rows, titles the item from the first row's language key and sets the list's cell count. The list
 * then calls OnCellRenderer for each cell, handing each SingleCardsPrefeb its row plus the owning
 * panel. The renderer must be registered before any data arrives, so both Awake and SetData call
 * Init while isInit is still false.
 */
using Ixberex;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
	public class CardsRewardPrefeb : UListItemView {
        [SerializeField]
        private Image m_ImgCardIcon;
        [SerializeField]
        private Text m_TitleName;

        private int m_type;
        [SerializeField]
        private USimpleListView m_USimpleListView;
        private AbstractPanel m_panel;
        // 是否已经初始化
        private bool isInit = false;
        List<TDClickReward> m_LstTDClickReward = new List<TDClickReward>();

        void Awake()
        {
            if (!isInit)
            {
                Init();
            }
        }
        public void Init()
        {
            m_USimpleListView.SetCellRenderer(OnCellRenderer);
            isInit = true;
        }
        public void SetData(int type, AbstractPanel panel)
        {
            if (!isInit)
            {
                Init();
            }
            m_type = type;
            m_panel = panel;
            m_LstTDClickReward.Clear();
            // OnCellRenderer indexes this list, so the count from GetSumByType below must not
            // exceed its length.
            m_LstTDClickReward = TDClickRewardTable.GetTDClickReward(type);
            if (m_LstTDClickReward.Count <=0)
            {
                Log.e("m_LstTDClickReward.count  = 0 "+ type);
                return;
            }
            m_TitleName.text = TDLanguageTable.Get(m_LstTDClickReward[0].titleName); // 标题修改
            m_USimpleListView.SetDataCount(TDClickRewardTable.GetSumByType(type));
        }

        private void OnCellRenderer(Transform root, int index)
        {
            root.GetComponent<SingleCardsPrefeb>().SetData(m_LstTDClickReward[index],m_panel);
        }
    }
}
