/*
 * Base for pooled list entries. It handles lazy setup, placement in the list, the click path to
 * ScratchPanelOpenMgr, removal and recycling, and a looping scale bob. Init runs from Awake or
 * from the first SetPro, whichever comes first, and caches the RectTransform. SetPro resets the
 * transform and the sibling index each time an entry is reused. HandleEventEnd removes the entry's
 * data, refreshes the layout and recycles the object, and RecycleSelf also sends OnGetScratch.
 */
using DG.Tweening;
using Ixberex;

using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public abstract class ListItemBase : MonoBehaviour
    {
        protected TDItemScratch m_TDItemScratch;
        private RectTransform m_RectTrsSelf;

        [SerializeField]
        protected Image m_ImgItemIcon;

        protected ItemShowStyle m_ItemShowStyle;
        protected ItemAreaType m_ItemAreaType;

        protected int m_CurInListIndex;
        private Button m_BtnNormal;

        /// <summary>
        /// Subclasses swap this to point at whichever button should take clicks. OnDestroy clears
        /// the listeners of the current one.
        /// </summary>
        protected Button BtnNormal { get { return m_BtnNormal; } set { m_BtnNormal = value; } }
        public ItemShowStyle ItemShowStyle => m_ItemShowStyle;
        protected RectTransform RectTrsSelf => m_RectTrsSelf;

        public TDItemScratch TDItemScratch { get => m_TDItemScratch; }
        public float RectAnchorXSize => RectTrsSelf.sizeDelta.x;

        private Sequence m_Sequence;

        protected virtual void Awake()
        {
            // A null RectTransform means Init has not run yet; SetPro makes the same check because
            // it can run before Awake.
            if (m_RectTrsSelf == null)
            {
                Init();
            }
        }

        protected virtual void Start()
        {
        }

        protected virtual void Init()
        {
            m_RectTrsSelf = GetComponent<RectTransform>();
            if (m_ImgItemIcon == null)
            {
                // With no icon assigned in the Inspector, the Image on the same object is used.
                m_ImgItemIcon = GetComponent<Image>();
            }
            HandleBtnEvent();
        }

        protected virtual void HandleBtnEvent()
        {
            m_BtnNormal = null;
            // Uses the Button on the item's own object, if there is one. Its old listeners are
            // removed so a repeat Init does not fire twice.
            m_BtnNormal = m_RectTrsSelf.GetComponent<Button>();
            if (m_BtnNormal != null)
            {
                m_BtnNormal.onClick.RemoveAllListeners();
                m_BtnNormal.onClick.AddListener(() =>
                {
                    AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
                    HandleItemEvent();
                });
            }
        }

        public virtual void TriggerCurItemBtnEvent()
        {
            HandleItemEvent();
        }

        protected virtual void HandleItemEvent()
        {
            TSingleton<ScratchPanelOpenMgr>.S.HandleScratchEvent(this);
        }

        public virtual void SetPro(TDItemScratch tDItemScratch)
        {
            if (m_RectTrsSelf == null)
            {
                Init();
            }
            m_TDItemScratch = tDItemScratch;
            // Pooled objects may come back rotated, moved or scaled, so the pose is reset on every
            // assignment.
            m_RectTrsSelf.localEulerAngles = Vector3.zero;
            m_RectTrsSelf.localPosition = Vector3.zero;
            m_RectTrsSelf.localScale = Vector3.one;
            SetSelfSiblingIndex();
        }

        public void SetPro(TDItemScratch tDItemScratch, byte byteItemAreaType, byte byteItemShowStyle, int curInListIndex)
        {
            // Style, area and index are stored before the virtual SetPro runs, so overrides and
            // SetSelfSiblingIndex already see them.
            m_ItemShowStyle = (ItemShowStyle)byteItemShowStyle;
            m_ItemAreaType = (ItemAreaType)byteItemAreaType;
            m_CurInListIndex = curInListIndex;
            SetPro(tDItemScratch);
        }

        protected void SetSelfSiblingIndex()
        {
            m_RectTrsSelf.SetSiblingIndex(m_CurInListIndex);
        }

        protected virtual void OnDestroy()
        {
            if (m_BtnNormal != null)
            {
                m_BtnNormal.onClick.RemoveAllListeners();
            }
        }

        public virtual void HandleEventEnd()
        {
            // A null RectTransform means the item was never initialized, so there is nothing to
            // remove.
            if (RectTrsSelf == null)
            {
                return;
            }
            // The area type byte minus one picks the content slot holding this entry's id.
            DataClassHandler<GameData>.data.m_ItemContentDate.RemoveItemFromContent((byte)m_ItemAreaType - 1, TDItemScratch.id);
            CenterContentMgr.S.RefrashLayout();
            RecycleSelf();
        }

        public void RecycleSelf()
        {
            if (RectTrsSelf == null)
            {
                return;
            }
            CenterContentMgr.S.RemoveListItem(this);
            // The bob is stopped before the object is recycled so the pooled copy comes back at
            // scale one.
            SetSelfStopBob();
            EntityControl.S.Recycle(RectTrsSelf.gameObject);
            TSingleton<EventSystem>.S.Send<EventID>(EventID.OnGetScratch);
        }

        public virtual void SetSelfStartBob()
        {
            SetSelfStopBob();
            m_Sequence = DOTween.Sequence();
            // Scales down to 0.9 over 0.7 s, back to 1 over 0.7 s, and repeats without end.
            m_Sequence.Append(m_RectTrsSelf.DOScale(0.9f, 0.7f)).Append(m_RectTrsSelf.DOScale(1, 0.7f)).SetLoops(-1);
        }

        public virtual void SetSelfStopBob()
        {
            if (m_Sequence != null)
            {
                m_Sequence.Kill();
            }
            // Scale is reset even when no sequence ran, because a killed tween can leave it
            // between 0.9 and 1.
            m_RectTrsSelf.localScale = Vector3.one;
        }
    }
}
