using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// The saved list items, one list per ItemAreaType (area N in row N-1), and the states of the
    /// raffle tickets and the lottery ticket.
    /// </summary>
    public class ItemContentDate
    {
        private const int AREA_SUM = 4;

        public List<List<ItemCotentInfo>> m_LstItemContent = new List<List<ItemCotentInfo>>();
        // False until the first list is made from the item table.
        public bool m_IsContentInit;
        // ItemTicketState of the 50 (ItemTicketOne) and 100 (ItemTicketTwo) tickets.
        public int m_50TicketState = (int)ItemTicketState.Normal;
        public int m_100TicketState = (int)ItemTicketState.Normal;
        public int m_ItemLotteryTicketState = (int)ItemLotteryTicketState.Normal;

        public ItemContentDate()
        {
            for (int i = 0; i < AREA_SUM; i++)
            {
                m_LstItemContent.Add(new List<ItemCotentInfo>());
            }
        }

        #region 列表
        /// <summary>
        /// A new player's scratch area holds one item of each show style: the first table row of
        /// that style, in table order. Tables load before the first caller.
        /// </summary>
        private void CheckContentInit()
        {
            if (m_IsContentInit)
            {
                return;
            }
            m_IsContentInit = true;
            var lst = m_LstItemContent[(int)ItemAreaType.ScratchArea - 1];
            foreach (var item in TDItemScratchTable.dataList)
            {
                if (lst.Find(i => i.m_byteShowStyle == item.showStyle) == null)
                {
                    lst.Add(new ItemCotentInfo { ItemId = item.id, m_byteShowStyle = (byte)item.showStyle });
                }
            }
            GameData.data.SetDataDirty();
        }

        public List<ItemCotentInfo> GetListItemContent(ItemAreaType itemAreaType)
        {
            CheckContentInit();
            return m_LstItemContent[(int)itemAreaType - 1];
        }

        /// <summary>
        /// Appends an item of the given style, picked at random among the table rows of that style,
        /// to the zero-based area, and returns its index there, or -1 when the table has no row of
        /// that style.
        /// </summary>
        public int AddItem2Cotent(int areaIndex, byte showStyle)
        {
            CheckContentInit();
            var lstId = new List<int>();
            foreach (var item in TDItemScratchTable.dataList)
            {
                if (item.showStyle == showStyle)
                {
                    lstId.Add(item.id);
                }
            }
            if (lstId.Count == 0)
            {
                return -1;
            }
            var lst = m_LstItemContent[areaIndex];
            lst.Add(new ItemCotentInfo { ItemId = lstId[RandomHelper.Range(0, lstId.Count)], m_byteShowStyle = showStyle });
            GameData.data.SetDataDirty();
            return lst.Count - 1;
        }

        /// <summary>
        /// Removes the first item with this id from the zero-based area.
        /// </summary>
        public void RemoveItemFromContent(int areaIndex, int itemId)
        {
            var lst = m_LstItemContent[areaIndex];
            int index = lst.FindIndex(i => i.ItemId == itemId);
            if (index != -1)
            {
                lst.RemoveAt(index);
                GameData.data.SetDataDirty();
            }
        }

        public int GetAreaStyleSumByType(ItemAreaType itemAreaType, ItemShowStyle itemShowStyle)
        {
            return GetListItemContent(itemAreaType).FindAll(i => i.m_byteShowStyle == (byte)itemShowStyle).Count;
        }

        /// <summary>
        /// The scratch cards left: the items that ScratchPanelOpenMgr opens as a card.
        /// </summary>
        public int GetCurCanUseScratchSum()
        {
            return GetListItemContent(ItemAreaType.ScratchArea).FindAll(i => IsScratchStyle((ItemShowStyle)i.m_byteShowStyle)).Count;
        }

        private bool IsScratchStyle(ItemShowStyle itemShowStyle)
        {
            switch (itemShowStyle)
            {
                case ItemShowStyle.ItemBannerBig:
                case ItemShowStyle.ItemBannerSmall:
                case ItemShowStyle.ItemEveryDay:
                case ItemShowStyle.ItemGrandTotal:
                case ItemShowStyle.ItemSpread:
                case ItemShowStyle.ItemAdBig:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Ticket items stay in their list through every state, so each area keeps at most one of
        /// each ticket style; later copies are removed.
        /// </summary>
        public void ClearTicketItemFromLst()
        {
            CheckContentInit();
            foreach (var lst in m_LstItemContent)
            {
                var lstStyle = new List<byte>();
                for (int i = 0; i < lst.Count; i++)
                {
                    var style = (ItemShowStyle)lst[i].m_byteShowStyle;
                    if (style != ItemShowStyle.ItemTicketOne && style != ItemShowStyle.ItemTicketTwo && style != ItemShowStyle.ItemLotteryTicket)
                    {
                        continue;
                    }
                    if (lstStyle.Contains(lst[i].m_byteShowStyle))
                    {
                        lst.RemoveAt(i);
                        i--;
                        GameData.data.SetDataDirty();
                    }
                    else
                    {
                        lstStyle.Add(lst[i].m_byteShowStyle);
                    }
                }
            }
        }
        #endregion

        #region 状态
        public void Change50TicketState(ItemTicketState itemTicketState)
        {
            m_50TicketState = (int)itemTicketState;
            GameData.data.SetDataDirty();
        }

        public void Change100TicketState(ItemTicketState itemTicketState)
        {
            m_100TicketState = (int)itemTicketState;
            GameData.data.SetDataDirty();
        }

        public void ChangeItemLotteryTicketState(ItemLotteryTicketState itemLotteryTicketState)
        {
            m_ItemLotteryTicketState = (int)itemLotteryTicketState;
            GameData.data.SetDataDirty();
        }
        #endregion
    }
}
