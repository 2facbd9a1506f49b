// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad network here. An ad is always ready,
// an interstitial is only logged, and a video is reported watched to the end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions { public Action<ShowResult> resultCallback; }

    public class Advertisement
    {
        public static bool IsReady() => true;
        public static bool IsReady(string placementId) => true;
        public static void Show() => Debug.Log("[ads] interstitial shown");

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("[ads] " + placementId + " watched to the end");
            options.resultCallback(ShowResult.Finished);
        }
    }
}
