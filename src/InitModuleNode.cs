/*
 * Startup step that loads ad data, attaches the UI data, input, common resource and guide modules
 * to the game manager, initializes colors and the sign system, and finishes at once.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class InitModuleNode : ExecuteNode
    {
        public InitModuleNode()
        {
        }

        public override void OnBegin()
        {
            Log.i("ExecuteNode:" + GetType().Name);
            TSingleton<AdsMgr>.S.InitAllAdData();
            GameMgr.S.AddCom<UIDataModule>();
            GameMgr.S.AddCom<InputModule>();
            GameMgr.S.AddCom<CommonResModule>();
            GameMgr.S.AddCom<GuideModule>();
            TSingleton<ColorModule>.S.Init();
            TSingleton<SignSystem>.S.InitSignSystem();
            
            isFinish = true;
        }
    }
}
