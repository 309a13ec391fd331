/*
 * Shows a guide overlay that loops a hand image along the configured points. It closes after the
 * hand finishes more than two loops or on the first touch anywhere. The touch handler is
 * subscribed on open and removed when hiding begins, and the panel is closed only after the hide
 * animation completes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using HedgehogTeam.EasyTouch;
using Ixberex;
namespace SydaTia.Game
{
	public class TempGuidePanel : AbstractAnimPanel
	{
		public Vector3[] points;
		[SerializeField] Image m_Hand;
		[SerializeField] Image m_ImgWave;
		[SerializeField] Button m_BtnCloseMask;
		int m_Count;

		protected override void OnUIInit ()
		{
			base.OnUIInit ();
			m_Count = 0;
			m_BtnCloseMask.gameObject.SetActive (false);
			m_ImgWave.gameObject.SetActive (false);
		}

		protected override void OnOpen ()
		{
			base.OnOpen ();
			EasyTouch.On_TouchStart += OnTouchStart;
			// Without points no tween runs, so only a touch closes the panel.
			if (points != null && points.Length > 0) {
				m_Hand.GetComponent<RectTransform> ().DOLocalPath (points, 2.0f, PathType.CatmullRom, PathMode.Full3D, 10)
					.SetLoops (-1, LoopType.Restart)
					.OnStepComplete (() => {
						m_Count++;
						// m_Count starts at 0 in OnUIInit, so the third completed loop makes it 3
						// and closes the panel.
						if (m_Count > 2) {
                            HideSelfWithAnim();
							m_Hand.rectTransform.DOKill ();
						}
					});
			}
		}

		protected override void BeforDestroy ()
		{
			base.BeforDestroy ();
            m_BtnCloseMask.onClick.RemoveAllListeners();
		}

		protected override void OnPanelHideBegin ()
		{
			base.OnPanelHideBegin ();
			// Unsubscribing here stops further touches from calling HideSelfWithAnim again while
			// the hide animation plays.
			EasyTouch.On_TouchStart -= OnTouchStart;
		}

		protected override void OnPanelHideComplete ()
		{
			base.OnPanelHideComplete ();
			CloseSelfPanel ();
		}

		void OnTouchStart (Gesture ges)
		{
			HideSelfWithAnim ();
			m_Hand.rectTransform.DOKill ();
		}
	}
}
