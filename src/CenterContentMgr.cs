/*
 * Builds and maintains the horizontal strip of game items in the centre of the gaming screen.
 * CreatItemToList recycles the current items and pulls one pooled prefab per content entry for an
 * area, keeping them in m_ListItemBase in data order. It then hides the strip behind a waiting
 * panel for a 0.3 delay before resetting the scroll and showing it again. ScrollRectCtrl drives
 * centring through HandleItemMove2Center, and GetCurPercent turns the item nearest the centre
 * marker into a normalised scroll target. Init must run first, because it caches the layout group
 * and canvas width that GetCurPercent reads.
 */
using Ixberex;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
	public class CenterContentMgr : TMonoSingleton<CenterContentMgr>
	{
		[SerializeField]
		ScrollRect m_ScrollRect;

		[Header ("MaxLieSum+Order")]
		[SerializeField]
		RectTransform m_RectTrsContent;
		/// <summary>
		/// Cached by Init from m_RectTrsContent; its padding and spacing go into the width sums in
		/// GetCurPercent.
		/// </summary>
		HorizontalLayoutGroup m_ContentHorizontalLayoutGroup;
		float m_CanvasResolutionX;

		[SerializeField]
		ScrollRectCtrl m_ScrollRectCtrl;

		[SerializeField]
		RectTransform m_RecTrsLayout;
		[SerializeField]
		RectTransform m_RecCenterPos;
		/// <summary>
		/// Live items in the same order as the area's content list; these indices are the ones
		/// centring uses.
		/// </summary>
		List<ListItemBase> m_ListItemBase = new List<ListItemBase> ();
		ListItemBase listItemBese;
		/// <summary>
		/// Index into m_ListItemBase of the item nearest m_RecCenterPos, set by
		/// CalcuCurcenterIndex.
		/// </summary>
		int m_CurCenterIndex;

		public void Init ()
		{
			m_ContentHorizontalLayoutGroup = m_RectTrsContent.GetComponent<HorizontalLayoutGroup> ();
			m_CanvasResolutionX = TMonoSingleton<UIMgr>.S.uiRoot.rootCanvas.transform.GetComponent<CanvasScaler> ().referenceResolution.x;
			CreatItemToList (ItemAreaType.ScratchArea);
			m_ScrollRectCtrl.OnInit ();
		}

		public void SetVisable (bool visable)
		{
			m_ScrollRectCtrl.transform.SetLocalX (visable ? 0 : -10000);
		}

		void LoadContent (bool isLoad)
		{
			if (isLoad) {
				TMonoSingleton<UIMgr>.S.OpenPanel (UIID.WaittingPanel);
				SetVisable (false);
			} else {
				TMonoSingleton<UIMgr>.S.ClosePanelAsUIID (UIID.WaittingPanel);
				// Reveal order: reset the scroll to the start, recompute the centred target, then
				// move the strip back on screen.
				SetInitScrollNormalPos ();
				HandleItemMove2Center ();
				SetVisable (true);
			}
		}

		public void CreatItemToList (ItemAreaType itemAreaType)
		{
			// Old items go back to the pool first, so the new list starts empty and the Insert
			// indices line up with the data.
			SingleRecycleObj ();
			List<ItemCotentInfo> listItemContent =
				DataClassHandler<GameData>.data.m_ItemContentDate.GetListItemContent (itemAreaType);
			for (int i = 0; i <listItemContent.Count ; i++) {
				CreatItem2List (listItemContent [i].ItemId, (byte)itemAreaType, listItemContent[i].m_byteShowStyle,i);
			}
			HandleItemMove2Center ();
			LoadContent (true);
			// The strip stays hidden under the waiting panel until the delayed LoadContent(false)
			// call runs.
			GameExtensions.CallWithDelay (this, () => { LoadContent (false); }, 0.3f);
		}

		public void CreatItem2List (int itemId, byte itemAreaType, byte itemShowStyle, int curInListIndex)
		{
			TDItemScratch tDItemScratch = TDItemScratchTable.GetData (itemId);
			// The prefab comes from the requested style, not from the table's showStyle, so a
			// mismatch between them only logs below.
			string itemPrefab = GetobjbyType (itemShowStyle);
			GameObject go =TMonoSingleton<EntityControl>.S.GetObjByName (itemPrefab);
			// The pooled object is parented before the data check, so an unknown itemId sends it
			// back to the pool.
			go.transform.SetParent (GetParentTrs (itemAreaType));
			listItemBese = go.GetComponent<ListItemBase> ();
			if (tDItemScratch == null) {
				Log.e ("itemId  = " + itemId);
				TMonoSingleton<EntityControl>.S.Recycle (go);
				return;
			}
			if (tDItemScratch.showStyle != itemShowStyle) {
				Log.e ("ItemShowStyle枚举与itemScratch表中的duiying展示数据不一致  itemShowStyle= " + itemShowStyle + " tDItemScratch.showStyle= "
				+ tDItemScratch.showStyle);
			}
			// Insert at the data index keeps m_ListItemBase in the same order as the content list;
			// after a skipped row the data index lies beyond Count, so the item goes at the end.
			m_ListItemBase.Insert (Math.Min (curInListIndex, m_ListItemBase.Count), listItemBese);
			listItemBese.SetPro (tDItemScratch, itemAreaType, itemShowStyle, curInListIndex);
		}

		/// <summary>
		/// Maps a show style to the pooled prefab name, which equals the enum member name. An
		/// unlisted value logs and returns an empty string, so a new ItemShowStyle needs a case
		/// here.
		/// </summary>
		string GetobjbyType (byte itemShowStyle)
		{
			string result = string.Empty;
			switch ((ItemShowStyle)itemShowStyle) {
				case ItemShowStyle.ItemBannerSmall:
					result = "ItemBannerSmall";
					break;
				case ItemShowStyle.ItemBannerBig:
					result = "ItemBannerBig";
					break;
				case ItemShowStyle.ItemTicketOne:
					result = "ItemTicketOne";
					break;
				case ItemShowStyle.ItemTicketTwo:
					result = "ItemTicketTwo";
					break;
				case ItemShowStyle.ItemFreeToken:
					result = "ItemFreeToken";
					break;
				case ItemShowStyle.ItemLotteryTicket:
					result = "ItemLotteryTicket";
					break;
				case ItemShowStyle.ItemEveryDay:
					result = "ItemEveryDay";
					break;
				case ItemShowStyle.ItemSpread:
					result = "ItemSpread";
					break;
				case ItemShowStyle.ItemLuckySpin:
					result = "ItemLuckySpin";
					break;
				case ItemShowStyle.ItemAdBig:
					result = "ItemAdBig";
					break;
				case ItemShowStyle.ItemAdShowCD:
					result = "ItemAdShowCD";
					break;
				case ItemShowStyle.ItemGrandTotal:
					result = "ItemGrandTotal";
					break;
				case ItemShowStyle.ItemCommon:
					result = "ItemCommon";
					break;
				case ItemShowStyle.ItemFlopCard:
					result = "ItemFlopCard";
					break;
				default:
					Log.e ("ItemShowStyle = " + itemShowStyle);
					break;
			}
			return result;
		}

		/// <summary>
		/// Every area, unknown ones included, parents its items under m_RectTrsContent.
		/// </summary>
		RectTransform GetParentTrs (byte itemAreaType)
		{
			switch ((ItemAreaType)itemAreaType) {
				case ItemAreaType.ScratchArea:
					return m_RectTrsContent;
				case ItemAreaType.SmallGameArea:
					return m_RectTrsContent;
				case ItemAreaType.LuckySpinArea:
					return m_RectTrsContent;
				case ItemAreaType.LottoArea:
					return m_RectTrsContent;
				default:
					return m_RectTrsContent;
			}
		}

		/// <summary>
		/// Appends one item only at the end of a non-empty list: with 4 items, itemIndex 4 is
		/// added, while 3 or 5 only log a warning. The content table is indexed by area value minus
		/// one, so area value 1 reads row 0.
		/// </summary>
		public void AddScratchItem2List (ItemShowStyle itemShowStyle, ItemAreaType itemAreaType, int itemIndex)
		{
			if (m_ListItemBase.Count == 0 || m_ListItemBase.Count != itemIndex) {
				Log.w (" m_ListItemBase.Count  = " + m_ListItemBase.Count + "  itemIndex= " + itemIndex);
				return;
			}
			var itemId = DataClassHandler<GameData>.data.m_ItemContentDate.m_LstItemContent [(byte)itemAreaType - 1][itemIndex].ItemId;
			CreatItem2List (itemId, (byte)itemAreaType, (byte)itemShowStyle, itemIndex);
			RefrashLayout ();
		}

		public ListItemBase GetSizeCanChangeItem ()
		{
			return null;
		}

		void SingleRecycleObj ()
		{
			// Walking from the end keeps the earlier indices valid if RecycleSelf removes its item
			// from this list.
			for (int i = m_ListItemBase.Count - 1; i >= 0; i--) {
				m_ListItemBase [i].RecycleSelf ();
			}
			m_ListItemBase.Clear ();
		}

		public void RemoveListItem (ListItemBase listItemBase)
		{
			if (m_ListItemBase.Contains (listItemBase)) {
				m_ListItemBase.Remove (listItemBase);
			}
		}

		public void SetInitScrollNormalPos ()
		{
			m_ScrollRect.horizontalNormalizedPosition = 0;
		}

		public void RefrashLayout ()
		{
			StartCoroutine (IERefrashLayout ());
		}

		/// <summary>
		/// Waits for two frame ends before forcing the rebuild of m_RecTrsLayout, then recentres
		/// using the rebuilt sizes.
		/// </summary>
		IEnumerator IERefrashLayout ()
		{
			yield return new WaitForEndOfFrame ();
			yield return new WaitForEndOfFrame ();
			LayoutRebuilder.ForceRebuildLayoutImmediate (m_RecTrsLayout);
			HandleItemMove2Center ();
		}

		public void HandleItemMove2Center ()
		{
			m_ScrollRectCtrl.CalTargetPrecent ();
		}

		public void TriggerCenterEvent ()
		{
			if (m_ListItemBase.Count > m_CurCenterIndex && m_ListItemBase [m_CurCenterIndex] != null) {
				m_ListItemBase [m_CurCenterIndex].TriggerCurItemBtnEvent ();
			}
		}

		/// <summary>
		/// Scroll range is content width minus viewport width, and the target is the centre item's
		/// midpoint minus half a viewport. Example: viewport 1080, no padding, spacing 20, three
		/// items 600 wide gives a range of 760. Index 1 gives -540+300+300+300+20 = 380, so 0.5;
		/// index 2 gives 1000, clamped to 760, so 1; index 0 gives -240, so 0.
		/// </summary>
		public float GetCurPercent ()
		{
			if (m_ListItemBase.Count == 0) {
				return 0f;
			}
			float totalWidth = -m_CanvasResolutionX;
			totalWidth += m_ContentHorizontalLayoutGroup.padding.left;
			totalWidth += m_ContentHorizontalLayoutGroup.padding.right;
			totalWidth += (m_ListItemBase.Count - 1) * m_ContentHorizontalLayoutGroup.spacing;
			for (int i = 0; i < m_ListItemBase.Count; i++) {
				totalWidth += m_ListItemBase [i].RectAnchorXSize;
			}
			CalcuCurcenterIndex ();
			float value = -m_CanvasResolutionX * 0.5f + (m_ListItemBase [0].RectAnchorXSize * 0.5f);
			value += m_ContentHorizontalLayoutGroup.padding.left;
			if (m_CurCenterIndex > 0) {
				for (int i = 1; i <= m_CurCenterIndex; i++) {
					value += m_ListItemBase [i - 1].RectAnchorXSize * 0.5f;
					value += m_ListItemBase [i].RectAnchorXSize * 0.5f;
					value += m_ContentHorizontalLayoutGroup.spacing;
				}

				if (totalWidth > 0) {
					value = Mathf.Clamp (value, 0, totalWidth);
				}
			}
			if (totalWidth <= 0)
				return 0;
			if (value < 0)
				return 0;
			return value / totalWidth;
		}

		public void CalcuCurcenterIndex ()
		{
			int curCenterIndex = 0;
			// Items farther than 10000 world units from the marker are never picked, and the <=
			// test gives ties to the later index.
			float minDis = 10000;
			{
				float tempD;
				for (int i = 0; i < m_ListItemBase.Count; i++) {
					tempD = Vector3.Distance (m_RecCenterPos.position, m_ListItemBase[i].transform.position);
					if (tempD <= minDis) {
						minDis = tempD;
						curCenterIndex = i;
					}
				}
			}
			m_CurCenterIndex = curCenterIndex;
			// Broadcasts a 1-based centre position and the item count, for example 3 and 5 for
			// index 2 of five items, or 0 when the list is empty.
			TSingleton<EventSystem>.S.Send<EventID> (EventID.OnCenterItemChange, m_ListItemBase.Count == 0 ? 0 : m_CurCenterIndex + 1, m_ListItemBase.Count);
		}
	}
}
