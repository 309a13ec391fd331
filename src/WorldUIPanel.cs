/*
 * Pools floating score labels: OnUIInit publishes the instance through the static S and creates
 * the pool, CreateScoreText places and starts a label, and each label returns through
 * RecycleScoreText when its animation ends.
 */
using UnityEngine;
using Ixberex;
using DG.Tweening;

namespace SydaTia.Game
{
	public class WorldUIPanel : AbstractPanel
	{
		public static WorldUIPanel S;

		[SerializeField]
		private ScoreTextHandler m_ScoreTextHandler;
		[SerializeField]
		private Transform m_ScoreTextRoot;

		private GameObjectPool m_ScoreTextPool;

		public Transform ScoreTextRoot { get { return m_ScoreTextRoot; } }

		protected override void OnUIInit ()
		{
			S = this;
			m_ScoreTextPool = TMonoSingleton<GameObjectPoolMgr>.S.CreatePool ("ScoreTextPrefeb", m_ScoreTextHandler.gameObject, 40, 10, TSingleton<UIPoolStrategy>.S);
        }

		public ScoreTextHandler CreateScoreText(Transform target, string score)
		{
			ScoreTextHandler st = m_ScoreTextPool.Allocate().GetComponent<ScoreTextHandler> ();
			st.transform.SetParent (m_ScoreTextRoot);
			// Only the target's position at this moment is passed on; the target itself is not
			// kept.
			st.followPosition = target.position;
			st.Show (score);
			return st;
		}

		public void RecycleScoreText(ScoreTextHandler score)
		{
			m_ScoreTextPool.Recycle (score.gameObject);
		}
	}
}
