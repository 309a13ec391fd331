/*
 * Lotto number-picking panel. On open it keeps the list item passed as the first argument, has the
 * pick-number control set up its content, and shows a play-tips popup while a stored preference is
 * unset. Other code sets the main button's text and grey state through the public setters. The
 * main button is exposed through MainBtn and gets no listener here; its listeners are cleared
 * before destruction.
 */
using Ixberex;

namespace SydaTia.Game
{
    using DG.Tweening;
    using UnityEngine;
    using UnityEngine.UI;
    using Ixberex;

    public class LottoPickPanel : AbstractPanel
    {
        [SerializeField]
        Button m_BtnMain;
        public Button MainBtn { get { return m_BtnMain; } }
        [SerializeField]
        Text m_TxtMiantext;

        [SerializeField]
        PickNumber m_PickNumber;

        [SerializeField] private Button m_BtnLeftUp;
        [SerializeField] private Button m_BtnRightUp;

        private ListItemBase m_ListItemBase;

        protected override void OnUIInit()
        {
            // Each button's runtime listeners are cleared before adding, so each button keeps
            // exactly one handler from init.
            m_BtnLeftUp.onClick.RemoveAllListeners();
            m_BtnLeftUp.onClick.AddListener(() =>
            {
                TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);
                CloseSelfLottoPanel();
            });

            m_BtnRightUp.onClick.RemoveAllListeners();
            m_BtnRightUp.onClick.AddListener(() =>
            {
                TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);
                TMonoSingleton<UIMgr>.S.OpenPanel(UIID.RulePanel, RuleType.Lotto);
            });
        }

        protected override void OnPanelOpen(params object[] args)
        {
            m_ListItemBase = (ListItemBase)args[0];
            SetPickNumber();

            // The tips popup appears while the "atstip" preference is 0, which is also its value
            // when unset; this panel only reads that preference.
            if (PlayerPrefs.GetInt("atstip", 0) == 0)
            {
                TMonoSingleton<UIMgr>.S.OpenPanel(UIID.CommonPopPanel
                    , new object[] {this, PopType.CommonPlayTips});
            }
        }

        protected override void BeforDestroy()
        {
            base.BeforDestroy();
            m_BtnMain.onClick.RemoveAllListeners();
        }

        void SetPickNumber()
        {
            m_PickNumber.InitContent();
        }

        public void SetMainBtnText(string str)
        {
            m_TxtMiantext.text = str;
        }

        public void SetMainBtnIsGray(bool isGray)
        {
            m_BtnMain.interactable = !isGray;
        }

        public void CloseSelfLottoPanel()
        {
            // The list item is told its event ended unless the stored ticket state is 3, in which
            // case only an error log is written; the panel closes either way.
            if (DataClassHandler<GameData>.data.m_ItemContentDate.m_ItemLotteryTicketState != 3)
            {
                m_ListItemBase.HandleEventEnd();
            }
            else
            {
                Log.e("RevealNow  RevealNow  ");
            }

            CloseSelfPanel();
        }

        public override BackKeyCodeResult OnBackKeyDown()
        {
            // Back closes the panel directly and skips the list-item notification that
            // CloseSelfLottoPanel performs.
            CloseSelfPanel();

            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }
    }
}
