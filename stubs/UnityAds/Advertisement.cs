// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad is drawn. After Initialize the
// "rewardedVideo" placement is ready, and a shown ad is watched to its end.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished,
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static bool initialized;

        static Advertisement() => World.Resetting += () => initialized = false;

        public static void Initialize(string gameId) => initialized = true;

        public static bool IsReady(string placementId) => initialized && placementId == "rewardedVideo";

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("[Unity Ads] " + placementId + " shown");
            options.resultCallback?.Invoke(IsReady(placementId) ? ShowResult.Finished : ShowResult.Failed);
        }
    }
}
