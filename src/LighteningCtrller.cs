/*
 * Flickers the renderer's material color in short bursts to look like lightning. Each burst steps
 * between a random bright tint and transparent every 0.05 seconds, then rests for a random few
 * seconds. After three bursts it stops until the object is enabled again.
 */
using System;
using UnityEngine;
using Ixberex;
namespace SydaTia.Game {
	public class LighteningCtrller : MonoBehaviour {
		public MeshRenderer renderer;

		float m_Timer,m_RestingTime;
		int m_LightingCount,m_TotalCount;
		Color m_Clear=new Color(1,1,1,0),m_Weak=new Color(1,1,1,0.4f),m_Strong=new Color(1,1,1,0.6f);

        private void Awake()
        {
            // A high sorting order draws the flash above lower-ordered renderers.
            renderer.sortingOrder = 50;
        }

		void OnEnable(){
			renderer.material.color=m_Weak;
			m_Timer=0;
			m_RestingTime=-1;
			m_LightingCount=RandomHelper.Range(5,8);
			m_TotalCount=3;
		}

		// Update is called once per frame
		void Update () {
			if (renderer!=null && m_TotalCount>0) {
				m_Timer+=Time.deltaTime;
				if (m_RestingTime<0) {
					if (m_LightingCount>0 && m_Timer>0.05f) {
						Color tar=(RandomHelper.Range(0,2)>0)?m_Strong:m_Weak;
						// Even counts show the chosen tint and odd counts clear it, so successive
						// steps blink on and off.
						renderer.material.color=(m_LightingCount%2==0)?tar:m_Clear;
						m_LightingCount--;
						m_Timer=0;

						if (m_LightingCount<=0) {
							m_RestingTime=RandomHelper.Range(4f,6f);
							m_TotalCount--;
							renderer.material.color=m_Clear;
						}
					}
				} else if(m_Timer>m_RestingTime) {
					m_RestingTime=-1;
					m_LightingCount=RandomHelper.Range(5,8);
					m_Timer=0;
				}
			}
		}
	}
}
