// Stand-in for Unity Ads: a rewarded ad that answers at once. It is ready and answers Finished
// unless a test sets otherwise; no ad is really shown.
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
        public static ShowResult NextResult = ShowResult.Finished;
        public static bool Ready = true;
        public static bool IsReady() => Ready;
        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("[ad] " + placementId + ": " + NextResult);
            options?.resultCallback?.Invoke(NextResult);
        }
    }
}
