/*
 * A timed creator that, each time its countdown runs out, takes a BombItem object from the pool
 * and adds it to the catch-gold panel.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class BombCreater : TimeCreater
    {
        public BombCreater(float time) : base(time)
        {
            Init(time);
        }

        public override void Create()
        {
            CatchGamePanel panel = TMonoSingleton<UIMgr>.S.FindPanel(UIID.CatchGoldPanel) as CatchGamePanel;
            GameObject gold = TMonoSingleton<GameObjectPoolMgr>.S.Allocate("BombItem");
            panel.AddGoldItem(gold);
        }
    }
}
