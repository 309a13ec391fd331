/*
 * Keeps the player's money statements: AddStatement appends one with the local time, source, cash
 * and tokens, then marks the saved game data dirty so it gets written again.
 */
using System;
using System.Collections.Generic;

namespace SydaTia.Game
{
    /// <summary>
    /// The statements, oldest first; RecordPanel lists them newest first.
    /// </summary>
    public class AccountData
    {
        public List<StatementInfo> m_Statement = new List<StatementInfo>();

        public void AddStatement(FromType type, float cash, int token)
        {
            m_Statement.Add(new StatementInfo
            {
                time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                type = type,
                cash = (double)(decimal)cash,
                token = token,
            });
            GameData.data.SetDataDirty();
        }
    }
}
