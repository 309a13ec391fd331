using System.Collections.Generic;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    /// <summary>
    /// The number grid of LottoPickPanel: the player picks PICK_SUM numbers, then the panel's main
    /// button saves them with the draw and the result time, and the lotto moves to the result
    /// countdown.
    /// </summary>
    public class PickNumber : MonoBehaviour
    {
        /// <summary>
        /// One button a number: button i stands for number i + 1, so the grid's length is the
        /// highest number.
        /// </summary>
        [SerializeField]
        private Button[] m_BtnNumbers;
        [SerializeField]
        private Text m_TxtPickNumbers;

        private const int PICK_SUM = 5;
        // Seconds from the pick to the result.
        private const int RESULT_WAIT_SECOND = 60;

        private LottoPickPanel m_Panel;
        private List<int> m_LstPicked = new List<int>();

        /// <summary>
        /// Starts a fresh pick each time the panel opens: every number free again, the main button
        /// grey until the picks are complete.
        /// </summary>
        public void InitContent()
        {
            if (m_Panel == null)
            {
                m_Panel = GetComponentInParent<LottoPickPanel>();
            }
            m_LstPicked.Clear();
            for (int i = 0; i < m_BtnNumbers.Length; i++)
            {
                int number = i + 1;
                m_BtnNumbers[i].onClick.RemoveAllListeners();
                m_BtnNumbers[i].onClick.AddListener(() =>
                {
                    TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);
                    OnClickNumber(number);
                });
            }
            m_Panel.MainBtn.onClick.RemoveAllListeners();
            m_Panel.MainBtn.onClick.AddListener(() =>
            {
                TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);
                OnClickMain();
            });
            RefrashShow();
        }

        private void OnClickNumber(int number)
        {
            m_LstPicked.Add(number);
            RefrashShow();
        }

        /// <summary>
        /// A picked number's button turns off; once the picks are complete all of them do.
        /// </summary>
        private void RefrashShow()
        {
            int leftSum = PICK_SUM - m_LstPicked.Count;
            for (int i = 0; i < m_BtnNumbers.Length; i++)
            {
                m_BtnNumbers[i].interactable = leftSum > 0 && !m_LstPicked.Contains(i + 1);
            }
            m_TxtPickNumbers.text = string.Join(" ", m_LstPicked);
            m_Panel.SetMainBtnText(leftSum > 0 ? string.Format("PICK {0} MORE", leftSum) : "DONE");
            m_Panel.SetMainBtnIsGray(leftSum > 0);
        }

        /// <summary>
        /// Saves the picks, the draw and the result time, moves the lotto to LottoResultIn, closes
        /// the pick panel and asks the lotto card to open the number panel with the countdown.
        /// </summary>
        private void OnClickMain()
        {
            m_LstPicked.Sort();
            GameData data = DataClassHandler<GameData>.data;
            data.m_GameCommonDate.m_YourLotteryTicketValue = m_LstPicked.ToArray();
            data.m_GameCommonDate.m_LotteryTicketValue = UtilTools.GetRandomArray(PICK_SUM, 1, m_BtnNumbers.Length + 1);
            data.m_GameCommonDate.m_LotteryResultTimeStamp = GameExtensions.GetTimeStampAfterSec(GameExtensions.GetTimeStamp(), RESULT_WAIT_SECOND);
            data.SetDataDirty();
            data.m_ItemContentDate.ChangeItemLotteryTicketState(ItemLotteryTicketState.LottoResultIn);
            m_Panel.CloseSelfLottoPanel();
            TSingleton<EventSystem>.S.Send(EventID.OnHandleItemLotteryTicket);
        }
    }
}
