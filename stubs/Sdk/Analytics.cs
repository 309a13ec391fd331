// Stand-in for the analytics SDK (DataAnalysisMgr): each event prints a log line.
namespace Ixberex
{
    public class DataAnalysisMgr : TMonoSingleton<DataAnalysisMgr>
    {
        public void CustomEvent(string eventName, string label = null)
        {
            Log.i("[Analytics] " + eventName + (label != null ? " " + label : string.Empty));
        }

        public void CustomEventDailySingle(string eventName, string label = null)
        {
            CustomEvent(eventName, label);
        }

        public void CustomEventLifeCircleSingle(string eventName, string label = null)
        {
            CustomEvent(eventName, label);
        }
    }
}
