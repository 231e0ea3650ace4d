// Stand-in for the BecomeAd library's Java side (com.become.library.BecomeAdLibrary), which
// BecomeAdPlugin reaches through AndroidJavaObject: start-up, the values it hands out, toasts and the
// Twitter and KakaoStory posts. It serves no ads: a post succeeds at once and, as the native side does,
// reports back by a message to the BecomeAdPlugin object.
using System.Collections.Generic;
using UnityEngine;

namespace com.become.library
{
    public class BecomeAdLibrary
    {
        /// <summary>The toasts shown, oldest first, for the host to read.</summary>
        public static readonly List<string> Toasts = new List<string>();

        string appCode = string.Empty;
        bool started;

        public void startLibrary(string domain)
        {
            appCode = domain;
            started = true;
        }

        /// <summary>1 once started, 0 while still starting.</summary>
        public int getInitLibrary() { return started ? 1 : 0; }

        public void endLibrary() { started = false; }

        // No alert, CPM ad, app list or offerwall is served.
        public string getAlertData() { return string.Empty; }
        public string getCPMData() { return string.Empty; }
        public string getLiveCPMData() { return string.Empty; }
        public string getAppsData() { return string.Empty; }
        public string getOfferwall() { return string.Empty; }
        public string getOfferwallVersion() { return "1"; }
        public string getAppVersion() { return "1"; }
        public string getAppCode() { return appCode; }
        public long getCPMTimer() { return 0; }
        public long getLiveCPMTimer() { return 0; }

        /// <summary>Pixels for density-independent pixels, on a screen 360 dp wide.</summary>
        public int dpToPixel(int dp) { return dp * Screen.width / 360; }

        public void appInstallReady(string code, string packageName, string stType) { }

        public void showToast(string ment) { Toasts.Add(ment); }

        public void sendTwitter(string ment) { Succeed("twitterSendSucceed"); }

        public void sendTwitterImage(string ment, string filename) { Succeed("twitterSendSucceed"); }

        public void sendKakaoStoryImage(string filename) { Succeed("kakaoStoryImageSendSucceed"); }

        static void Succeed(string method)
        {
            GameObject plugin = GameObject.Find("BecomeAdPlugin");
            if (plugin != null) plugin.SendMessage(method, string.Empty);
        }
    }
}
