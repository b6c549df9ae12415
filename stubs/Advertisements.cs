// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service: no ad is shown; a rewarded
// video is always ready and always watched to the end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool IsReady(string placementId) { return true; }

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("[video " + placementId + "]");
            // Reports Finished at once, inside Show; Unity Ads reports only after the ad closes,
            // and IsReady there can be false.
            options.resultCallback(ShowResult.Finished);
        }
    }
}
