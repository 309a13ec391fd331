using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// A common list item (ItemShowStyle.ItemCommon) such as the catch game's entry; its prefab
    /// says which common screen it stands for, and ScratchPanelOpenMgr opens that screen on tap.
    /// </summary>
    public class ItemCommonBase : ListItemBase
    {
        [SerializeField]
        protected ItemCommonType m_CurItemCommonType;

        public ItemCommonType CurItemCommonType => m_CurItemCommonType;
    }
}
