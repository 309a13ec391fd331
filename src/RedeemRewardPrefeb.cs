/*
 * One token-reward cell in the redeem list: it shows the reward's price and card image and, when
 * clicked, sends the player to the detail panel or shows a message. SetData must run first,
 * because a click with no reward set does nothing.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class RedeemRewardPrefeb : UListItemView
    {
        [SerializeField]
        private Button m_BtnBuy;
        [SerializeField]
        private Button m_BtnBg;
        [SerializeField]
        private Text m_TxtPrice;
        [SerializeField]
        private Image m_ImgCardIcon;
        private TDReward m_Data;

        private void Start()
        {
            m_BtnBuy.onClick.AddListener(OnClickBuy);
            // Both buttons share one handler, so a click anywhere on the card acts like buy.
            m_BtnBg.onClick.AddListener(OnClickBuy);
        }

        public void SetData(TDReward data, AbstractPanel panel)
        {
            m_Data = data;
            m_TxtPrice.text = string.Format("{0} {1}", "$", m_Data.price);
            m_ImgCardIcon.sprite = panel.FindSprite(m_Data.img_bg);
        }
        private void OnClickBuy()
        {
            if (m_Data == null)
            {
                return;
            }
            // With enough tokens, a user flagged for a time cheat gets only the cheat message;
            // everyone else goes on to the detail panel like a player short of tokens.
            if (PlayerInfoMgr.playerTokens >= m_Data.needTokens && DataClassHandler<GameData>.data.m_IsFakeUser)
            {
                TSingleton<FloatMessage>.S.ShowMsg(string.Format("You're a cheater,detected modify system time,First Cheat Date:{0}", DataClassHandler<GameData>.data.m_RecordIsFackNum));
            }
            else if(TMonoSingleton<GameplayMgr>.S.CheckisOnline()) 
            {
                // Organic players on rewards with id below 2 open the detail panel with an extra
                // argument, which makes that panel charge the reward's price instead of
                // needTokens.
                if(TMonoSingleton<GameplayMgr>.S.m_IsOrganic && m_Data.id < 2)
                {
                    UIMgr.S.OpenPanel(UIID.RedeemRewardDetialPanel, m_Data, 1);
                }
                else
                {
                    UIMgr.S.OpenPanel(UIID.RedeemRewardDetialPanel, m_Data);
                }
            }
            else
            {
				// Reached when the player isn't a flagged user holding enough tokens and the
				// online check fails.
				TSingleton<FloatMessage>.S.ShowMsg("No Internet");
            }
            
        }
    }
}
