/*
 * Shows a confirmation dialog before a rewarded action. The opener passes an Action as the first
 * open argument: OK runs it once and closes the dialog, while close, mask and cancel only close
 * it. A toggle records whether the player chose "always". OK stores that choice as 1 or 0 in
 * PlayerPrefs and logs an analytics event when it is on. Closing goes through the hide animation,
 * and the callback is cleared when the hide completes, so a later open cannot reuse a stale one.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Ixberex;

namespace SydaTia.Game
{
	public class AdConfirmPanel : AbstractAnimPanel
	{
		[SerializeField] Text m_TxtTitle;
		[SerializeField] Text m_TxtDesc;
		[SerializeField] Button m_BtnClose;
		[SerializeField] Button m_BtnCloseMask;
		[SerializeField] Button m_BtnOk;
        [SerializeField] Button m_BtnCancel;
		[SerializeField] Toggle m_ToggleAlways;
        /// <summary>
        /// Set only through OnToggleRecord. It starts false and is not reset when the panel is
        /// reopened.
        /// </summary>
        private bool m_Always = false;

        public Action adCallback;

		protected override void OnUIInit ()
		{
			base.OnUIInit();
			m_TxtTitle.text = TDLanguageTable.Get ("Watch_Ad_Title");
			m_TxtDesc.text = TDLanguageTable.Get ("Watch_Ad_Des");
			m_BtnClose.onClick.AddListener (CloseSelf);
			m_BtnCloseMask.onClick.AddListener (CloseSelf);
			m_BtnCancel.onClick.AddListener (CloseSelf);
			m_BtnOk.onClick.AddListener (OnClickOk);
			m_ToggleAlways.onValueChanged.AddListener (OnToggleRecord);
		}

		protected override void OnPanelOpen (params object[] args)
		{
			base.OnPanelOpen (args);

			if (args != null && args.Length > 0) {
				// A first argument that is not an Action sets the callback to null, while opening
				// with no arguments keeps the previous callback.
				adCallback = args [0] as Action;
			}
		}

		protected override void OnClose ()
		{
			base.OnClose ();
		}

        protected override void BeforDestroy() {
            base.BeforDestroy();

            m_BtnClose.onClick.RemoveAllListeners();
            m_BtnCloseMask.onClick.RemoveAllListeners();
            m_BtnCancel.onClick.RemoveAllListeners();
            m_BtnOk.onClick.RemoveAllListeners();
            m_ToggleAlways.onValueChanged.RemoveAllListeners();
        }

		void CloseSelf()
        {
            AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
			HideSelfWithAnim ();
        }

		protected override void OnPanelHideComplete ()
		{
			base.OnPanelHideComplete ();
			adCallback = null;
			CloseSelfPanel ();
		}

		void OnClickOk ()
		{
            if (m_Always)
            {
                DataAnalysisMgr.S.CustomEventLifeCircleSingle("UpgradeAlwaysAD", null);
            }

            // Written on every OK, so unticking the toggle overwrites an earlier 1 with 0.
            PlayerPrefs.SetInt("UpgradeNoAdPopUp3365123", m_Always ? 1 : 0);
			if (adCallback != null) {
				adCallback ();
				// Cleared after the call, so pressing OK again during the hide animation cannot
				// run the callback a second time.
				adCallback = null;
			}

			CloseSelf ();
		}

		void OnToggleRecord (bool isOn)
		{
			m_Always = isOn;
		}
    }
}
