/*
 * A timed creator whose Create is empty, so its countdown fires but spawns nothing.
 */
using UnityEngine;

namespace SydaTia.Game
{
    public class AutoFishCreater : TimeCreater
    {
        public AutoFishCreater(float time) : base(time)
        {
            Init(time);
        }

        public override void Create()
        {
        }
    }
}
