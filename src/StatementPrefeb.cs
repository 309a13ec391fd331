/*
 * Fills one statement list row from a StatementInfo: the time string as given, the source type by
 * its enum name, cash with two decimals and tokens as a plain integer.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class StatementPrefeb : UListItemView
    {
        [SerializeField] private Text m_TxtTime;
        [SerializeField] private Text m_TxtFrom;
        [SerializeField] private Text m_TxtCashs;
        [SerializeField] private Text m_TxtTokens;

        public void SetData(StatementInfo info)
        {
            m_TxtTime.text = info.time;
            m_TxtFrom.text = info.type.ToString();
            // For example, a cash value of 1.5 shows as "1.50".
            m_TxtCashs.text = info.cash.ToString("0.00");
            m_TxtTokens.text = info.token.ToString();
        }
    }
}
