/*
 * Wraps the Android rewarded-video bridge object, created with the ad unit id and three int
 * settings. loadVideoAD asks Java to load, isAdReady reports readiness, and showVideoView shows
 * the video with a reward id and a user id.
 */
using System;
using UnityEngine;
public class MobPowerAndroidVideo {
    public MobPowerAndroidVideo(string adUnitId, int orientation, int isFullSreen, int isSilent)
    {
        try
        {
            if (Application.platform != RuntimePlatform.Android)
                return;
            _videoPlugin = new AndroidJavaObject("com.mobpowersdk.androidunitybridgelibrary.MPRewardVoide", adUnitId, orientation, isFullSreen, isSilent);
        }
        catch (Exception ex)
        {
            Console.WriteLine("Exception caught: {0}", ex);
        }
    }

    /// <summary>
    /// 準備影片
    /// </summary>
    /// <param name="adUnitId"></param>
    public void loadVideoAD(string adUnitId)
    {
        try
        {
            // No platform check here; off Android _videoPlugin is null, so the call throws and is
            // logged to the console.
            _videoPlugin.Call("loadRewardView");
        }
        catch (Exception ex)
        {
            Console.WriteLine("Exception caught: {0}", ex);
        }
    }

    /// <summary>
    /// 顯示影片
    /// </summary>
    /// <param name="adUnitId"></param>
    public void showVideoView(string adUnitId, string rewardId, string userid)
    {
        try
        {
            if (Application.platform != RuntimePlatform.Android)
                return;
            // Only rewardId and userid reach Java; adUnitId is not forwarded here or in the other
            // methods.
            _videoPlugin.Call("showRewardView", rewardId, userid);
        }
        catch (Exception ex)
        {
            Console.WriteLine("Exception caught: {0}", ex);
        }
    }

    public bool isAdReady(string adUnitId)
    {
        try
        {
            if (Application.platform != RuntimePlatform.Android)
                return false;
            return _videoPlugin.Call<bool>("isReady");
        }
        catch (Exception ex)
        {
            Console.WriteLine("Exception caught: {0}", ex);
        }
        // False also covers a caught exception.
        return false;
    }
    private readonly AndroidJavaObject _videoPlugin;
}
