/*
 * Bottom bar showing the player's cash and token totals. OnUIInit picks the cash icon from
 * GameplayMgr's organic flag, wires both buttons and subscribes to the cash, token and no-token
 * events. Each add event shows a "+N" label that fades and slides to local y 0. When the slide
 * ends, the label goes back to the start position saved in OnOpen and the total is re-read from
 * GameData, so the total updates only after the animation. OnNoTokens blinks the token outline.
 */
using Ixberex;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class BottomInfoPanel : AbstractPanel
    {
        [SerializeField] private Button  m_BtnCash;
        [SerializeField] private Button  m_BtnToken;
        [SerializeField] private Text    m_TxtCashs;
        [SerializeField] private Text    m_TxtTokens;
        [SerializeField] private Text    m_TxtAddTokens;
        [SerializeField] private Text    m_TxtAddCashs;
        [SerializeField] private Outline m_OutlineTokens;
        [SerializeField] private Image m_ImgCash;

        private Vector3 m_PosTxtToken;
        private Vector3 m_PosTxtCash;
        
        
        protected override void OnUIInit()
        {
            base.OnUIInit();
            
            // In organic mode the cash sprite is "ui-side_cash_s", otherwise "m_h_ic_coin".
            // OnClickCash also opens redeeming only when not organic.
            m_ImgCash.sprite = FindSprite(GameplayMgr.S.m_IsOrganic ? "ui-side_cash_s" : "m_h_ic_coin", false);
            m_ImgCash.SetNativeSize();
            m_BtnCash.onClick.AddListener(OnClickCash);
            m_BtnToken.onClick.AddListener(OnClickToken);
            RegisterEvent(EventID.OnCashsAdd, OnCashsAdd);
            RegisterEvent(EventID.OnTokensAdd, OnTokensAdd);
            RegisterEvent(EventID.OnNoTokens, OnNoTokens);
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            m_TxtAddCashs.gameObject.SetActive(false);
            m_TxtAddTokens.gameObject.SetActive(false);
            // The start positions are saved on each open so that the tween callbacks in OnCashsAdd
            // and OnTokensAdd can put the labels back after sliding them to y 0.
            m_PosTxtToken = m_TxtAddTokens.transform.localPosition;
            m_PosTxtCash = m_TxtAddCashs.transform.localPosition;
            UpdateUI();
            m_OutlineTokens.enabled = false;
        }

        /// <summary>
        /// Flips the outline 10 times at 0.2 s steps, a blink of about 2 s. Because the count is
        /// even, the outline ends as it started, which is disabled after OnOpen unless a blink was
        /// already running.
        /// </summary>
        IEnumerator ShowRedOutline()
        {
            for (int i = 0; i < 10; i++)
            {
                yield return new WaitForSeconds(0.2f);
                m_OutlineTokens.enabled = !m_OutlineTokens.enabled;
            }
        }

        protected override void OnClose()
        {
            base.OnClose();
        }

        private void UpdateUI()
        {
            m_TxtCashs.text = DataClassHandler<GameData>.data.GetCashs().ToString();
            
            // Tokens go through Convert2CurrencyFormat with 3, while cash is shown with its plain
            // ToString. The callback in OnCashsAdd repeats the same split.
            m_TxtTokens.text = BigIntHelper.Convert2CurrencyFormat(DataClassHandler<GameData>.data.GetTokens().ToString(), 3);
        }
        
        private void OnNoTokens(int key, params object[] args)
        {
            StartCoroutine(ShowRedOutline());
        }
        
        private void OnCashsAdd(int key, params object[] args)
        {
            if (args == null || args.Length <= 0)
            {
                return;
            }

            // The event must carry a boxed float. This is an unboxing cast, so an int or double in
            // args[0] throws InvalidCastException.
            float cashs = (float) args[0];
            
            m_TxtAddCashs.text = string.Format("+ {0}", BigIntHelper.Convert2CurrencyFormat(cashs.ToString(), 3));
            m_TxtAddCashs.gameObject.SetActive(true);
            m_TxtAddCashs.color = Color.white;
            m_TxtAddCashs.DOFade(0, 0.4f);
            // The 0.4 s fade outlasts the 0.3 s slide, so the label is hidden and reset slightly
            // before the fade would end.
            m_TxtAddCashs.transform.DOLocalMoveY(0,0.3f).OnComplete(() =>
            {
                m_TxtAddCashs.gameObject.SetActive(false);
                m_TxtAddCashs.transform.localPosition = m_PosTxtCash;
                m_TxtCashs.text = DataClassHandler<GameData>.data.GetCashs().ToString();
            });            
        }
        
        private void OnTokensAdd(int key, params object[] args)
        {
            if (args == null || args.Length <= 0)
            {
                return;
            }

            // Unlike the cash event, the token event must carry a boxed int.
            int tokens = (int) args[0];

            // Only positive amounts get the "+ " prefix. For example, 500 shows as "+ " plus the
            // formatted 500, while 0 or a negative spend such as -1500 is shown formatted with no
            // prefix.
            if (tokens > 0)
            {
                m_TxtAddTokens.text = string.Format("+ {0}", BigIntHelper.Convert2CurrencyFormat(tokens.ToString(), 3));
            }
            else
            {
                m_TxtAddTokens.text = string.Format("{0}", BigIntHelper.Convert2CurrencyFormat(tokens.ToString(), 3));
            }
            
            m_TxtAddTokens.gameObject.SetActive(true);
            m_TxtAddTokens.color = Color.white;
            m_TxtAddTokens.DOFade(0, 0.4f);
            m_TxtAddTokens.transform.DOLocalMoveY(0,0.3f).OnComplete(() =>
            {
                m_TxtAddTokens.gameObject.SetActive(false);
                m_TxtAddTokens.transform.localPosition = m_PosTxtToken;
                m_TxtTokens.text = BigIntHelper.Convert2CurrencyFormat(DataClassHandler<GameData>.data.GetTokens().ToString(), 3);
            });
        }

        private void OnClickCash()
        {
            if (!GameplayMgr.S.m_IsOrganic)
            {
                UIMgr.S.OpenPanel(UIID.RedeemCashPanel);
            }
        }
        
        private void OnClickToken()
        {
            // If RedeemRewardPanel already exists and its Canvas is enabled, the panel is on
            // screen, so it is not opened a second time. A missing panel counts as false through
            // Unity's object bool conversion.
            if (UIMgr.S.FindPanel(UIID.RedeemRewardPanel) && UIMgr.S.FindPanel(UIID.RedeemRewardPanel).GetComponent<Canvas>().enabled)
            {
                return;
            }

            if (!GameplayMgr.S.m_IsOrganic)
            {
                UIMgr.S.OpenPanel(UIID.RedeemRewardPanel);
            }
        }
    }
}
