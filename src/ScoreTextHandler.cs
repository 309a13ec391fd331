/*
 * Pooled floating money label: Show writes the text, fades it in while it rises 40 units, fades it
 * out, then hands itself to WorldUIPanel.S for recycling.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Ixberex;

namespace SydaTia.Game
{
	public class ScoreTextHandler : WorldUIBindPos
	{
		[SerializeField]
		private Text m_Text;

		public void Show(string score)
		{
			m_Text.text = string.Format("{0} {1}", TMonoSingleton<GameplayMgr>.S.m_StrDollerSymbol, score);
			m_Text.color = new Color (1, 1, 1, 0);
			// This fade runs alongside the sequence, not inside it.
			m_Text.DOFade(1, 0.2f);
			Sequence action = DOTween.Sequence();
			action.Append(transform.DOBlendableLocalMoveBy(new Vector3(0, 40, 0), 0.3f).SetEase(Ease.InOutBack))
				.Append(m_Text.DOFade(0, 0.5f).SetDelay(0.2f).SetEase(Ease.Linear))
				.OnComplete(() => { WorldUIPanel.S.RecycleScoreText(this); });
		}
	}
}
