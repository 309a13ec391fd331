/*
 * List cell for a click reward; SetData stores the reward given to it.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    /// <summary>
    /// Reward list item
    /// </summary>
    public class SingleRewardPrefeb : UListItemView
    {
        [SerializeField]
        private Image m_ImgCardIcon;
        private TDClickReward m_Data;

        private bool isInit;
        private void Awake()
        {
        }

        public void Init()
        {

        }

        public void SetData(TDClickReward data, AbstractPanel panel)
        {
            m_Data = data;
        }

      
    }

}
