/*
 * On awake, this module makes the shared ResHolder loader load its resources synchronously.
 */
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class CommonResModule : AbstractModule
    {
        protected override void OnComAwake()
        {
            TSingleton<ResHolder>.S.loader.LoadSync();
        }

        private void HolderCommondAudio()
        {
        }
    }
}
