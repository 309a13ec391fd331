/*
 * Panel hosting the prize wheel: init wires the wheel and the buttons, opening shows a mask and an
 * offline notice, and the end of the hide animation closes the mask and the panel. While the wheel
 * spins, it disables close and rule through SetBtnEnable.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using Ixberex;

namespace SydaTia.Game
{
	public class WheelPanel : AbstractAnimPanel
	{
		[SerializeField]
		private WheelBonusItem m_Wheel;
		[SerializeField]
		private Button m_CloseButton;
		[SerializeField]
		private Button m_BtnRule;

		protected override void OnUIInit ()
		{
			base.OnUIInit ();
			m_Wheel.OnInit ();
			// The wheel calls back into this panel when a spin starts and when it ends.
			m_Wheel.SetPanel (this);
			m_CloseButton.onClick.AddListener (OnClickClose);
			m_BtnRule.onClick.AddListener (OnClickRule);
		}
		protected override void OnOpen ()
		{
			base.OnOpen ();
			OpenDependPanel<EngineUI> (EngineUI.MaskPanel);
			if (!TMonoSingleton<GameplayMgr>.S.CheckisOnline()) {
				TSingleton<FloatMessage>.S.ShowMsg("Without the Internet, you'll miss out on a lot of rewards");
			}
		}

		protected override void OnPanelOpen (params object[] args)
		{
			base.OnPanelOpen (args);

			OpenDependPanel<UIID> (UIID.GoldAni);
		}

		protected override void OnPanelHideComplete ()
		{
			base.OnPanelHideComplete ();
			CloseDependPanel<EngineUI> (EngineUI.MaskPanel);
			CloseSelfPanel ();
		}

		private void OnClickClose()
		{
			TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);
			HideSelfWithAnim();
		}

		private void OnClickRule()
		{
			TMonoSingleton<UIMgr>.S.OpenPanel(UIID.RulePanel, RuleType.Wheel);
		}

		public void SetBtnEnable(bool enable)
		{
			m_CloseButton.interactable = enable;
			m_BtnRule.interactable = enable;
		}

		public override BackKeyCodeResult OnBackKeyDown()
		{
			// The rule button's interactable flag doubles as "not spinning", so back closes the
			// panel only between spins; the key is always reported as handled.
			if (m_BtnRule.interactable)
			{
				HideSelfWithAnim();
			}
			return BackKeyCodeResult.PROCESS_AND_BLOCK;
		}
	}
}
