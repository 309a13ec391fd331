/*
 * Login step that logs its name and finishes on the first OnExecute call.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class LoginNode : ExecuteNode
    {
        public LoginNode()
        {
        }

        public override void OnExecute()
        {
            Log.i("ExecuteNode:" + GetType().Name);
            isFinish = true;
        }
    }
}
