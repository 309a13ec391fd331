/*
 * Startup step that attaches the table module and stays unfinished, polled through OnExecute,
 * until that module reports its tables loaded.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class LoadTableNode : ExecuteNode
    {
        private TableModule m_TableModule;
        public LoadTableNode()
        {
        }

        public override void OnBegin()
        {
            Log.i("ExecuteNode:" + GetType().Name);
            m_TableModule = GameMgr.S.AddCom<TableModule>();
        }

        public override void OnExecute()
        {
            isFinish = m_TableModule.isTableLoadFinish;
        }
    }
}
