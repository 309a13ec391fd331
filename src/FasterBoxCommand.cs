/*
 * A guide command whose parameter setup, start and finish are all empty, so running it changes
 * nothing.
 */
using Ixberex;

namespace SydaTia.Game
{
    public class FasterBoxCommand : AbstractGuideCommand
    {
        public FasterBoxCommand()
        {
        }

        public override void SetParam(object[] pv)
        {
        }

        protected override void OnStart()
        {

        }

        protected override void OnFinish(bool forceClean)
        {
        }
    }
}
