// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): no ad service is reached. It is
// ready once initialised, and a shown video ends with the outcome the host set for the next video.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public sealed class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        /// <summary>
        /// Set by the host; used once, then Finished again.
        /// </summary>
        internal static ShowResult nextResult = ShowResult.Finished;

        public static bool isSupported
        {
            get { return true; }
        }

        public static bool isInitialized { get; internal set; }

        public static void Initialize(string appId)
        {
            isInitialized = true;
        }

        public static bool IsReady(string placementId)
        {
            return isInitialized;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = nextResult;
            nextResult = ShowResult.Finished;
            Debug.Log("Video ad " + placementId + " shown: " + result);
            options.resultCallback(result);
        }
    }
}
