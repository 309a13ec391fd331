/*
 * Shows two numbers sent with OnCenterItemChange and forwards the start button to
 * CenterContentMgr.TriggerCenterEvent. The handler is registered in Awake and removed in
 * OnDestroy.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class ListShowCtrl : MonoBehaviour
    {
        [SerializeField]
        private Text m_TxtLeftSum;
        [SerializeField]
        private Text m_TxtRightSum;
        [SerializeField]
        private Button m_BtnStart;

        private void Awake()
        {
            TSingleton<EventSystem>.S.Register(EventID.OnCenterItemChange, OnCenterItemChange);
            m_BtnStart.onClick.AddListener(() =>
           {
               CenterContentMgr.S.TriggerCenterEvent();
           });
        }

        private void OnCenterItemChange(int key, params object[] parm)
        {
            // Expects at least two parameters; each is shown with ToString.
            m_TxtLeftSum.text = parm[0].ToString();
            m_TxtRightSum.text = parm[1].ToString();
        }

        private void OnDestroy()
        {
            TSingleton<EventSystem>.S.UnRegister(EventID.OnCenterItemChange, OnCenterItemChange);
        }
    }
}
