// Stand-in for the ads SDK (AdsMgr, AdDisplayer): every ad is ready, a shown ad reports shown and rewarded on the next frame.
using System;

namespace Ixberex
{
    public class AdInterface
    {
        public bool isAdReady
        {
            get { return true; }
        }
    }

    public class AdsMgr : TSingleton<AdsMgr>
    {
        public void InitAllAdData()
        {
            Log.i("[Ads] init");
        }

        public AdInterface GetAdInterface(string adName)
        {
            return new AdInterface();
        }
    }

    /// <summary>Builder of one ad show; the callback gets (shown, rewarded, placement id).</summary>
    public class AdDisplayer
    {
        private Action<bool, bool, string> m_Callback;
        private string m_PlacementID = string.Empty;

        public static AdDisplayer Builder()
        {
            return new AdDisplayer();
        }

        public AdDisplayer SetOnAdShowResultCallback(Action<bool, bool, string> callback)
        {
            m_Callback = callback;
            return this;
        }

        public AdDisplayer SetForceShow(bool force)
        {
            return this;
        }

        public AdDisplayer SetPlacementID(string placementID)
        {
            m_PlacementID = placementID;
            return this;
        }

        public void Show(string tag)
        {
            Log.i("[Ads] show " + m_PlacementID + " (" + tag + ")");
            Action<bool, bool, string> callback = m_Callback;
            string placement = m_PlacementID;
            Timer.S.Post2Really(count =>
            {
                if (callback != null)
                {
                    callback(true, true, placement);
                }
            }, 0f);
        }
    }
}
