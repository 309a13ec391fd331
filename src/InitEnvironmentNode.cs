/*
 * First startup step: initializes the resource manager and app config, seeds the random helper
 * from the clock, then finishes within the same OnBegin call.
 */
using System;
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class InitEnvironmentNode : ExecuteNode
    {
        public InitEnvironmentNode()
        {
        }

        public override void OnBegin()
        {
            Log.i("ExecuteNode:" + GetType().Name);
            TMonoSingleton<ResMgr>.S.InitResMgr();
            AppConfig.S.InitAppConfig();
            RandomHelper.seed = (Int32)DateTime.Now.Ticks;

            if (AppConfig.S.dumpToFile)
            {

            }
            isFinish = true;
        }
    }
}
