/*
 * Builds the startup sequence by appending environment setup, table loading, module setup and
 * login nodes in that order.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class StartProcessModule : AbstractStartProcess
    {
        public StartProcessModule()
        {
        }

        protected override void InitExechuteContainer()
        {
            Append(new InitEnvironmentNode());
            Append(new LoadTableNode());
            Append(new InitModuleNode());
            Append(new LoginNode());
        }
    }
}
