// Stand-in for the Unity Ads SDK: the rewarded video is always ready and plays at once.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>
        /// How the next video ends; a test may set it.
        /// </summary>
        public static ShowResult NextResult = ShowResult.Finished;

        public static bool IsReady(string placementId)
        {
            return true;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("[UnityAds] " + placementId + " played: " + NextResult);
            options.resultCallback?.Invoke(NextResult);
        }
    }
}
