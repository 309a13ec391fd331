/*
 * A timed creator that, each time its countdown runs out, takes an object from the GoldItemPool
 * pool and adds it to the catch-gold panel as a gold item.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class GoldCreater : TimeCreater
    {
        public GoldCreater(float time) : base(time)
        {
            Init(time);
        }

        public override void Create()
        {
            CatchGamePanel panel = TMonoSingleton<UIMgr>.S.FindPanel(UIID.CatchGoldPanel) as CatchGamePanel;
            GameObject gold = TMonoSingleton<GameObjectPoolMgr>.S.Allocate("GoldItemPool");
            panel.AddGoldItem(gold);
        }
    }
}
