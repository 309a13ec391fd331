/*
 * Settings panel with music and sound toggles stored on AudioMgr, a close button and the app
 * version. Each toggle flips its AudioMgr flag and then redraws its own row: the on-image shows
 * only while the setting is enabled, and the label turns yellow or gray. Listeners are added in
 * OnUIInit and removed in BeforDestroy.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class GameSettingPanel : AbstractPanel
    {
        [SerializeField]
        Button m_BtnLeftUp;

        [SerializeField]
        Button m_BtnMusicLeftUp;

        [SerializeField]
        Button m_BtnSoundLeftUp;

        [SerializeField]
        Image m_ImgBGM;

        [SerializeField]
        Image m_ImgSound;

        [SerializeField]
        Image m_ImgBgmIcon;

        [SerializeField]
        Image m_ImgSoundIcon;

        [SerializeField]
        Text m_TxtVersion;

        [SerializeField]
        Text m_TxtBgm;

        [SerializeField]
        Text m_TxtSound;

        /// <summary>
        /// Label colours for an enabled and a disabled setting.
        /// </summary>
        Color colorYellow = new Color(1, 0.67f, 0.34f, 1);
        Color colorGray = new Color(0.59f,0.59f, 0.59f, 1);

        string m_strOpenName = "setting_openpng";
        string m_strCloseName = "setting_close";

        string m_StrBgClose = "Bgm_close";
        string m_StrBgOpen = "Bgm_open";

        string m_StrSoundClose = "Sound_close";
        string m_StrSoundOpen = "Sound_open";

        protected override void OnUIInit()
        {
            m_BtnLeftUp.onClick.AddListener(() =>
            {
                TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);
                CloseSelfLottoNumberPanel();
            });

            m_BtnMusicLeftUp.onClick.AddListener(() =>
            {
                TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);
                // The flag is toggled first, so SetImgMusic reads the new value.
                TMonoSingleton<AudioMgr>.S.isMusicEnable = !TMonoSingleton<AudioMgr>.S.isMusicEnable;
                SetImgMusic();
            });

            m_BtnSoundLeftUp.onClick.AddListener(() =>
            {
                TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);
                TMonoSingleton<AudioMgr>.S.isSoundEnable = !TMonoSingleton<AudioMgr>.S.isSoundEnable;
                SetImgSound();
            });

            // Rows are drawn from AudioMgr once at init; after that, only the toggles redraw them.
            SetImgMusic();
            SetImgSound();
            m_TxtVersion.text = "v "+Application.version;
        }

        private void SetImgMusic()
        {
            m_ImgBGM.gameObject.SetActive(TMonoSingleton<AudioMgr>.S.isMusicEnable);
            m_TxtBgm.color = TMonoSingleton<AudioMgr> .S.isMusicEnable?colorYellow: colorGray;
        }

        private void SetImgSound()
        {
            m_ImgSound.gameObject.SetActive(TMonoSingleton<AudioMgr>.S.isSoundEnable);
            m_TxtSound.color = TMonoSingleton<AudioMgr>.S.isSoundEnable ? colorYellow : colorGray;
        }

        protected override void OnPanelOpen(params object[] args)
        {

        }
        private void CloseSelfLottoNumberPanel()
        {
            CloseSelfPanel();
        }

        protected override void BeforDestroy()
        {
            base.BeforDestroy();
            // Clears every listener added in OnUIInit, so the lambdas no longer run on these
            // buttons.
            m_BtnLeftUp.onClick.RemoveAllListeners();
            m_BtnMusicLeftUp.onClick.RemoveAllListeners();
            m_BtnSoundLeftUp.onClick.RemoveAllListeners();

        }

        public override BackKeyCodeResult OnBackKeyDown()
        {
            // The back key closes the panel directly, without an animation.
            CloseSelfPanel();
            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }

    }
}
