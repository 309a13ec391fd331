/*
 * Base view for a ticket list entry with five display states. Subclasses set m_CurItemTicketState
 * and then call SetPro. HandleTicketShow cancels any timers, shows the sub-panel for the state and
 * chooses which Button takes clicks. It then picks the banner sprite and rebinds the click
 * handler. The virtual Set* hooks start per-state countdowns through HandleDayLeftCountDownShow or
 * HandleCountDownShow. Those countdowns call LeftDayCountDownEnd or CountDownEnd once the
 * remaining time reaches zero.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class ItemTicket : ListItemBase
    {
        [SerializeField]
        private RectTransform m_RectrsDayLeftBg;
        [SerializeField]
        private RectTransform m_RectrsNormal;
        [SerializeField]
        private RectTransform m_RectrsRevelNowBtn;
        [SerializeField]
        private RectTransform m_RectrsGetMoreTicket;
        [SerializeField]
        private RectTransform m_RectrsCountDown;
        [SerializeField]
        private Text m_TxtDayLeft;
        [SerializeField]
        private Text m_TxtCountDown;
        [SerializeField]
        private Button m_BtnRevelNow;
        [SerializeField]
        private Button m_BtnGetMoreTiclet;

        /// <summary>
        /// Banner sprite names split from the table row. Index 0 is used for Normal and index 1 for
        /// every other state, so at least two names are needed.
        /// </summary>
        private string[] m_SpriteName;
        /// <summary>
        /// Timer ids; -1 means no timer is running. CancleTimeCallBack resets them to -1.
        /// </summary>
        private int m_TimerDayLeftCountdown = -1;
        private int m_DayLeftCountdown;

        private int m_TimerCountdown = -1;
        private int m_Countdown;

        protected ItemTicketState m_CurItemTicketState;
        public ItemTicketState GetItemTicketState => m_CurItemTicketState;

        protected override void Awake()
        {
            base.Awake();
        }

        /// <summary>
        /// Left empty, so nothing runs on Start for this item.
        /// </summary>
        protected override void Start()
        {
        }

        /// <summary>
        /// Left empty, so the base Init attaches no click handler here; AddBtnListener binds one
        /// each time the state is redrawn.
        /// </summary>
        protected override void HandleBtnEvent()
        {
        }

        public override void SetPro(TDItemScratch tDItemScratch)
        {
            base.SetPro(tDItemScratch);
            m_SpriteName = UtilTools.GetArrStringSplit(tDItemScratch.img_Banner);
            HandleTicketShow();
        }

        private void HandlePanelShowByType(ItemTicketState itemTicketState)
        {
            // The day-left background shows in every state except LeftDayRevealNow. Each of the
            // other four panels matches exactly one state.
            m_RectrsDayLeftBg.gameObject.SetActive(itemTicketState != ItemTicketState.LeftDayRevealNow);
            m_RectrsNormal.gameObject.SetActive(itemTicketState == ItemTicketState.Normal);
            m_RectrsRevelNowBtn.gameObject.SetActive(itemTicketState == ItemTicketState.LeftDayRevealNow);
            m_RectrsGetMoreTicket.gameObject.SetActive(itemTicketState == ItemTicketState.GetMoreTickets);
            m_RectrsCountDown.gameObject.SetActive(itemTicketState == ItemTicketState.CountDown);
        }

        protected void HandleTicketShow()
        {
            // Cancels both timers first. A redraw from inside a timer's end hook therefore stops
            // that timer before any new countdown starts.
            CancleTimeCallBack();
            string tiketSpriteName = string.Empty;
            // Cleared so that a state matching no case leaves BtnNormal null, and AddBtnListener
            // only logs an error.
            BtnNormal = null;
             HandlePanelShowByType(m_CurItemTicketState);
            Button normalButton = RectTrsSelf.GetComponent<Button>();
            switch (m_CurItemTicketState)
            {
                case ItemTicketState.Normal:
                    BtnNormal = normalButton;
                    BtnNormal.enabled = true;
                    tiketSpriteName = m_SpriteName[0];
                    SetNormal();
                    break;
                case ItemTicketState.LeftDayRevealNow:
                    BtnNormal = m_BtnRevelNow;
                    // In the reveal and get-more states, the item's own Button is disabled and a
                    // dedicated sub-button takes the click.
                    normalButton.enabled = false;
                    tiketSpriteName = m_SpriteName[1];
                    SetRevealNow();
                    break;
                case ItemTicketState.GetMoreTickets:
                    BtnNormal = m_BtnGetMoreTiclet;
                    normalButton.enabled = false;
                    tiketSpriteName = m_SpriteName[1];
                    SetGetMoreTickets();
                    break;
                case ItemTicketState.CountDown:
                    BtnNormal = normalButton;
                    BtnNormal.enabled = true;
                    tiketSpriteName = m_SpriteName[1];
                    SetCountDown();
                    break;
                default:
                    break;
            }

            m_ImgItemIcon.sprite = GameExtensions.FindSprite(GameplayMgr.S.ResLoader, "LottyTicketSpritesData", tiketSpriteName);
            m_ImgItemIcon.SetNativeSize();

            // Sibling index is set again after the layout change so the item keeps its list slot.
            SetSelfSiblingIndex();

            AddBtnListener();
            CenterContentMgr.S.RefrashLayout();
        }

        private void AddBtnListener()
        {
            if (BtnNormal != null)
            {
                BtnNormal.onClick.RemoveAllListeners();
                // Each click opens the waiting panel and then waits a random 0.2 to 0.6 seconds.
                // After that it plays the click sound, runs HandleItemEvent and closes the waiting
                // panel.
                BtnNormal.onClick.AddListener(() =>
                {
                    UIMgr.S.OpenTopPanel<UIID>(UIID.WaittingPanel);
                    this.CallWithDelay(() =>
                    {
                        AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
                        HandleItemEvent();
                        UIMgr.S.ClosePanelAsUIID<UIID>(UIID.WaittingPanel);
                    }, Random.Range(0.2f, 0.6f));
                });
            }
            else
            {
                Log.e("BtnNormal==null");
            }
        }

        protected virtual void SetNormal()
        {
        }

        protected virtual void SetRevealNow()
        {
        }

        protected virtual void SetGetMoreTickets()
        {
        }

        protected virtual void SetCountDown()
        {
        }

        protected virtual void LeftDayCountDownEnd()
        {
        }

        protected virtual void CountDownEnd()
        {
        }

        protected void HandleDayLeftCountDownShow(int countDown)
        {
            m_DayLeftCountdown = countDown;
            SetDayResultTime(m_DayLeftCountdown);
            // Starts a one-second-step timer. Each callback passes a count t, and the displayed
            // time is start minus t. Example: a start of 90 shows 60 when t is 30.
            m_TimerDayLeftCountdown = Timer.S.Post2Scale((t) =>
            {
                CalculeDayResultTimeShow(t);
            }, 1, m_DayLeftCountdown);
        }

        private void CalculeDayResultTimeShow(int times)
        {
            SetDayResultTime(m_DayLeftCountdown - times);
        }

        private void SetDayResultTime(int time)
        {
            // At zero or below, the end hook fires and the display clamps to 0. A start value of
            // zero fires the hook right away, before any timer tick.
            if (time <= 0)
            {
                LeftDayCountDownEnd();
                time = 0;
            }
            // The remaining seconds are formatted and put into the localized "Raffle_Main_time"
            // template.
            m_TxtDayLeft.text = string.Format(TDLanguageTable.Get("Raffle_Main_time"), DateFormatHelper.FormatMaxUnitDayOutTwo(time));
        }

        protected void HandleCountDownShow(int countDown)
        {
            m_Countdown = countDown;
            SetCountDownTime(m_Countdown);
            m_TimerCountdown = Timer.S.Post2Scale((t) =>
            {
                CalculeCountDownShow(t);
            }, 1, m_Countdown);
        }

        private void CalculeCountDownShow(int times)
        {
            SetCountDownTime(m_Countdown - times);
        }

        private void SetCountDownTime(int time)
        {
            if (time <= 0)
            {
                CountDownEnd();
                time = 0;
            }
            m_TxtCountDown.text = DateFormatHelper.FormatMaxUnitDayOutTwo(time);
        }

        protected void CancleTimeCallBack()
        {
            if (m_TimerDayLeftCountdown != -1)
            {
                Timer.S.Cancel(m_TimerDayLeftCountdown);
                m_TimerDayLeftCountdown = -1;
            }

            if (m_TimerCountdown != -1)
            {
                Timer.S.Cancel(m_TimerCountdown);
                m_TimerCountdown = -1;
            }
        }

        public void RecycleItem()
        {
            // The area type byte is shifted down by one to give the content slot. Example: area
            // type 1 removes the id from slot 0.
            DataClassHandler<GameData>.data.m_ItemContentDate.RemoveItemFromContent((byte)m_ItemAreaType - 1, TDItemScratch.id);
        }
    }

}
