/*
 * One selectable click-reward card: it shows its icon, background, click count and price, and a
 * shade marks the card currently chosen. Clicking it broadcasts OnClickRewardChange with the
 * card's id and hides the owning panel. Every enabled card listens for that event and shades
 * itself only when the id is its own, so the shade moves to the clicked card. SetData must run
 * before a click, since the click handler uses the stored reward and panel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Numerics;
using Ixberex;

namespace SydaTia.Game
{
    public class SingleCardsPrefeb : UListItemView
    {
        [SerializeField]
        private Image m_ImgCardIcon;
        [SerializeField]
        private Image m_ImgCardBg;
        [SerializeField]
        private Text m_TxtSum;
        [SerializeField]
        private Text m_TxtPrice;
        private TDClickReward m_TDClickReward;
        [SerializeField]
        private GameObject m_ObjShade;
        [SerializeField]
        private Button m_BtnCardBg;
        private AbstractPanel m_Panel;

		private void Start()
		{
			m_BtnCardBg.onClick.AddListener(() =>
			{
				TSingleton<EventSystem>.S.Send(EventID.OnClickRewardChange, m_TDClickReward.id);
				m_Panel.HideSelfPanel();
			});
		}

		private void OnEnable()
		{
			// Listening only while enabled keeps hidden cards out of the event; a card that was
			// disabled during a change catches up through SetData, which shades it from the saved
			// m_ClickRewardID.
			TSingleton<EventSystem>.S.Register(EventID.OnClickRewardChange, HandleEventID);
		}

		private void OnDisable()
		{
			TSingleton<EventSystem>.S.UnRegister(EventID.OnClickRewardChange, HandleEventID);
		}

		private void HandleEventID(int key, params object[] parm)
		{
			if (key == (int)EventID.OnClickRewardChange)
			{
				if (m_TDClickReward != null)
				{
					// parm[0] is read as an int id, which is what the click in Start sends.
					ShetIsExistShade((int)parm[0] == m_TDClickReward.id);
				}
			}
		}


		private void ShetIsExistShade(bool isShade)
		{
			// The object is toggled only when its state differs from the one wanted.
			if(m_ObjShade.gameObject.activeSelf != isShade)
			{
				m_ObjShade.gameObject.SetActive(isShade);
			}
		}

		public void SetData(TDClickReward tDClickReward, AbstractPanel panel)
		{
			m_TDClickReward = tDClickReward;
			m_Panel = panel;
			SetData();
        }
        private void SetData()
        {
            m_ImgCardIcon.sprite = m_Panel.FindSprite(m_TDClickReward.iconName);
            m_ImgCardBg.sprite = m_Panel.FindSprite(m_TDClickReward.bgName);
            m_TxtSum.text = m_TDClickReward.click.ToString();
            m_TxtPrice.text = string.Format("{0} {1}","$",m_TDClickReward.price);
			// The starting shade comes from the saved chosen id, not from any event.
			ShetIsExistShade(DataClassHandler<GameData>.data.m_ClickRewardID == m_TDClickReward.id);
        }
    }

}
