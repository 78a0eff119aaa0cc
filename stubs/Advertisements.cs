// Stand-in for Unity Ads: every placement is ready, and Show answers with the result the host
// set for the next ad (Finished unless told).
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
        public static ShowResult nextResult = ShowResult.Finished;

        public static bool IsReady(string placementId) => true;

        public static void Show(string placementId, ShowOptions options)
        {
            var result = nextResult;
            nextResult = ShowResult.Finished;
            options.resultCallback(result);
        }
    }
}
