/*
 * Guide step that completes on the first EasyTouch touch start anywhere on screen; the handler is
 * added on start and removed on finish, and no parameters are read.
 */
using HedgehogTeam.EasyTouch;
using Ixberex;

namespace SydaTia.Game
{
    public class ScreenTouchCommand : AbstractGuideCommand
    {
        public ScreenTouchCommand()
        {
        }

        public override void SetParam(object[] pv)
        {
        }

        protected override void OnStart()
        {
            EasyTouch.On_TouchStart += OnTouchStart;
        }

        protected override void OnFinish(bool forceClean)
        {
            EasyTouch.On_TouchStart -= OnTouchStart;
        }

        private void OnTouchStart(Gesture ges)
        {
            FinishStep();
        }
    }
}
