/*
 * Looks up scratch and reward rows in their static data tables by key; the class itself holds no
 * lookup state.
 */
using LitJson;
using Ixberex;
using UnityEngine;
using UnityEngine.Networking;

namespace SydaTia.Game
{
    public class GameDataMgr : TSingleton<GameDataMgr>
    {
        private GameData m_GameData;

        public GameDataMgr()
        {
        }

        public override void OnSingletonInit()
        {
        }

        public void Init()
        {
        }

        public TDScratch GetScratchInfoByKey(int key)
        {
            return TDScratchTable.GetData(key);
        }

        public TDReward GetRewardInfoById(int id)
        {
            return TDRewardTable.GetData(id);
        }
    }
}
