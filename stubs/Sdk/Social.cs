// Stand-in for the Facebook and social SDKs (FacebookSocialAdapter, FBPhotoView, SocialMgr, SDKConfig): never logged in; sharing and the market page print a log line.
using UnityEngine;

namespace Ixberex
{
    public class SocialUserInfo
    {
        public string userName;
    }

    /// <summary>Never logged in: a login prompt answers failure through SDKEventID.OnFBLoginEvent (false).</summary>
    public class FacebookSocialAdapter : TSingleton<FacebookSocialAdapter>
    {
        public SocialUserInfo selfUserInfo;

        public bool isLoggedIn
        {
            get { return false; }
        }

        public string selfUserID
        {
            get { return string.Empty; }
        }

        public void PromptForLogin()
        {
            Log.i("[Facebook] login prompt: not available");
            Timer.S.Post2Really(count => EventSystem.S.Send(SDKEventID.OnFBLoginEvent, false), 0f);
        }

        public void LogOutSocialPlatform()
        {
        }

        public void RefreshSelfPlayerInfo()
        {
        }
    }

    /// <summary>A player's picture; only keeps the user given.</summary>
    public class FBPhotoView : MonoBehaviour
    {
        public SocialUserInfo userBase;
    }

    public class SocialMgr : TSingleton<SocialMgr>
    {
        public void ShareTextWithURL(string title, string text, string url)
        {
            Log.i("[Social] share " + url);
        }

        public void ShareTextWithURLByPackage(string title, string text, string url, string package)
        {
            Log.i("[Social] share " + url + " with " + package);
        }

        public void OpenMarketRatePage()
        {
            Log.i("[Social] open market rate page");
        }
    }

    public class FBConfig
    {
        public string appLinkAndroid = "https://app.link.invalid/android";
    }

    public class SocialConfig
    {
        public FBConfig fbConfig = new FBConfig();
    }

    public class SDKConfig : TSingleton<SDKConfig>
    {
        public SocialConfig socialConfig = new SocialConfig();
    }
}
