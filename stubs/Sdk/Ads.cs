// Stand-in for the ads SDK (AdsMgr, AdDisplayer): every ad is ready, a shown ad reports shown and rewarded on the next frame.
using System;
using System.Collections.Generic;

namespace Ixberex
{
    public class AdInterface
    {
        public string name;

        public bool isAdReady
        {
            get { return true; }
        }
    }

    public class AdsMgr : TSingleton<AdsMgr>
    {
        private readonly Dictionary<string, AdInterface> m_Ads = new Dictionary<string, AdInterface>();

        public void InitAllAdData()
        {
            Log.i("[Ads] init");
        }

        public AdInterface GetAdInterface(string adName)
        {
            AdInterface ad;
            if (!m_Ads.TryGetValue(adName, out ad))
            {
                ad = new AdInterface();
                ad.name = adName;
                m_Ads.Add(adName, ad);
            }
            return ad;
        }
    }

    /// <summary>Builder of one ad show; the callback gets (shown, rewarded, placement id).</summary>
    public class AdDisplayer
    {
        private Action<bool, bool, string> m_Callback;
        private bool m_ForceShow;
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
            m_ForceShow = force;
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
