/*
 * Runs the multiplier wheel for GetTicketPanel. A spin draws a reward index and rotates the wheel
 * background for m_SpinTime. Meanwhile, ChangeRewardText re-posts itself on a timer to cycle the
 * shown multiplier, faster each step, until it lands on the drawn entry. When the rotation ends,
 * OnSpinComplete waits two seconds, hides this panel and passes the multiplier to the
 * GetTicketPanel received in args[0].
 */
using System.Collections.Generic;
using DG.Tweening;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class SpinTicketPanel : AbstractAnimPanel
    {
        [SerializeField] private Button m_BtnSpin;

        [SerializeField] private Transform m_TransSpinBg;
        
        [SerializeField] private Text m_TxtRewardNum;
        [SerializeField] private Text m_TxtTip;

        private float m_SpinTime = 3.5f; //转盘转动时间

        private float m_SpinSingleTime = 0.5f; //转盘转动间隔时间

        /// <summary>
        /// Multipliers in wheel order; one index selects both the reward and the entry the cycling
        /// text lands on.
        /// </summary>
        private List<int> m_StrRewards;

        private GetTicketPanel m_Panel;
        
        private int m_CurrentStep; //旋转停止步数
        
        private int m_TargetStep;  //目标步数
        
        private int m_RewardIndex; //奖励索引
        

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_StrRewards = new List<int>(){2,3,4,5,10};
            m_BtnSpin.onClick.AddListener(OnClickSpin);
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            
            m_TxtRewardNum.text = TDLanguageTable.Get("Raffle_Spin_1");
        }

        protected override void OnPanelOpen(params object[] args)
        {
            // With no args, the panel keeps its earlier GetTicketPanel and the button state left
            // by the last spin.
            if (args == null || args.Length <= 0)
            {
                return;
            }
            
            m_Panel = (GetTicketPanel) args[0];
            m_BtnSpin.interactable = true;
            m_TxtTip.text = TDLanguageTable.Get("Raffle_Spin_Des_1");
        }

        protected override void OnClose()
        {
            base.OnClose();
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();

            CloseSelfPanel();
        }
        
        void OnClickSpin()
        {
            AudioMgr.S.PlaySound("jiangjuanspin");  //随机出结果时候的声音
            StartSpin();
        }

        private void StartSpin()
        {
            m_CurrentStep = 0;
            m_SpinSingleTime = 0.3f;
            m_BtnSpin.interactable = false;
            m_RewardIndex = RandomHelper.Range(0, m_StrRewards.Count);
            Log.w("Reward:"+ m_StrRewards[m_RewardIndex]);
            // Seven full passes plus the index; for example, index 2 gives 37 steps. Step n shows
            // entry n % 5, so the last step shows the drawn multiplier.
            m_TargetStep = m_RewardIndex + m_StrRewards.Count * 7;
            
            m_TxtTip.text = TDLanguageTable.Get("Raffle_Spin_Des");
            // Fifteen full turns over 3.5 seconds with a bouncing ease. The angle is the same on
            // every spin, so only the text reflects the drawn result.
            m_TransSpinBg.DOLocalRotate(new Vector3(0, 0, 360.0f * 15), m_SpinTime,RotateMode.FastBeyond360).SetEase(Ease.OutBounce).OnComplete(OnSpinComplete);
            TMonoSingleton<Timer>.S.Post2Scale(ChangeRewardText, m_SpinSingleTime);
        }

        private void OnSpinComplete()
        {
            TMonoSingleton<Timer>.S.Post2Scale(
                (t) =>
                {
                    HideSelfWithAnim();
                    // Passes the drawn multiplier, for example 10 for index 4.
                    m_Panel.HandlePanelPro(m_StrRewards[m_RewardIndex]); 
                },2f);
        }
        
        private void ChangeRewardText(int t)
        {
            if (m_CurrentStep < m_TargetStep)
            {
                ++m_CurrentStep;
                int num = m_StrRewards[m_CurrentStep % m_StrRewards.Count];
                m_TxtRewardNum.text = TDLanguageTable.Get(string.Format("{0}{1}{2}","Raffle_Spin_",num,"x"));
                // Each step waits 0.05 seconds less, from 0.3 down to a floor of 0.05, so from the
                // fifth step on the text changes every 0.05 seconds.
                m_SpinSingleTime -= 0.05f;
                m_SpinSingleTime = Mathf.Max(0.05f, m_SpinSingleTime);
                TMonoSingleton<Timer>.S.Post2Scale(ChangeRewardText, m_SpinSingleTime);
            }
        }
    }
}
