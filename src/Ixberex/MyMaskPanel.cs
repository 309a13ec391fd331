/*
 * Dims the screen behind other panels: on open it resets the image's alpha to 0 and fades it to
 * 0.6 over 0.4 seconds, and on close it fades back to 0 over the same time.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
	public class MyMaskPanel : AbstractPanel
	{
		[SerializeField] RawImage m_BgImage;

		protected override void OnOpen ()
		{
			m_BgImage.color = new Color (m_BgImage.color.r, m_BgImage.color.g, m_BgImage.color.b, 0);
			m_BgImage.DOFade (0.6f, 0.4f);
		}

		protected override void OnClose ()
		{
			m_BgImage.DOFade (0, 0.4f);
		}
	}
}
