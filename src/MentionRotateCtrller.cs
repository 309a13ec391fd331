/*
 * Pops the object in with an elastic scale from zero to full size over one second, then spins it
 * about its local z axis at speed degrees per second.
 */
using DG.Tweening;
using UnityEngine;

namespace SydaTia.Game {
	public class MentionRotateCtrller : MonoBehaviour {
		public float speed;
		bool m_Activate;

		void OnEnable(){
			m_Activate=false;
			transform.localScale=Vector3.zero;
			transform.DOKill();
			transform.DOScale(Vector3.one,1).SetEase(Ease.OutElastic).OnComplete(()=>{m_Activate=true;});
		}

		// Update is called once per frame
		void Update () {
			if(m_Activate)
				transform.localEulerAngles+=Time.deltaTime*(new Vector3(0,0,speed));
		}

		void OnDisable(){
			m_Activate=false;
			transform.DOKill();
		}
	}
}
