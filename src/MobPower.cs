/*
 * Passes the game's MobPower SDK calls on to Android bridge objects. Bridges are created per ad
 * unit id, kept in static dictionaries, and looked up by that id on every later call. A load call
 * must come before show, ready or request calls for the same id, because an unknown key makes the
 * dictionary indexer throw KeyNotFoundException. Likewise, loadToolsPlugins must run before
 * showMsg. initMPSDK also creates a "MobPowerManager" object, kept across scene loads, which
 * receives the SDK's messages.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The MobPower SDK's calls, each handed on to the Android bridges: MobPowerConfig, the message
/// tools, and one video and one native bridge per ad unit id. initMPSDK also creates the kept
/// "MobPowerManager" object that the Java side sends its messages to.
/// </summary>
public static class MobPower
{
    private static MobPowerAndroidMsgTools Msg_Tools;
    /// <summary>
    /// Keyed by ad unit id. The two maps are separate, so one id can have both a video and a native
    /// bridge.
    /// </summary>
    private static Dictionary<string, MobPowerAndroidVideo> Videos = new Dictionary<string, MobPowerAndroidVideo>();
    private static Dictionary<string, MobPowerAndroidNative> Natives = new Dictionary<string, MobPowerAndroidNative>();

    public static void initMPSDK(string appId, string appKey)
    {
        MobPowerConfig.initialMPSDK(appId, appKey);
        // This name is the object the SDK's messages are addressed to.
        GameObject Manager = new GameObject("MobPowerManager");
        Manager.AddComponent<MobPowerManager>();
        // Without this, loading a new scene would destroy the receiver.
        Object.DontDestroyOnLoad(Manager);
    }

    public static void loadToolsPlugins()
    {
        // Until this runs, Msg_Tools is null and showMsg fails.
        Msg_Tools = new MobPowerAndroidMsgTools();
    }

    public static void showMsg(string msg, bool needToast)
    {
        Msg_Tools.showMsg(msg, needToast);
    }

    public static void loadRewardedVideoPluginsForAdUnits(string[] adUnitIds, int orientation, int isFullScreen, int isSilent)
    {
        foreach (string Id in adUnitIds)
        {
            // Indexer assignment, so a repeated id replaces its earlier bridge instead of
            // throwing.
            Videos[Id] = new MobPowerAndroidVideo(Id, orientation, isFullScreen, isSilent);
        }
    }

    public static void loadNativePluginsForAdUnits(string[] adUnitIds, int number)
    {
        foreach (string Id in adUnitIds)
        {
            Natives[Id] = new MobPowerAndroidNative(Id, number);
        }
    }

    public static void showRewardedVideo(string adUnitId, string rewardId, string userId)
    {
        // The id is used for the lookup and is also passed on to the bridge.
        Videos[adUnitId].showVideoView(adUnitId, rewardId, userId);
    }

    public static bool isVideoReadyToPlay(string adUnitId)
    {
        return Videos[adUnitId].isAdReady(adUnitId);
    }

    public static void requestRewardedVideo(string adUnitId)
    {
        Videos[adUnitId].loadVideoAD(adUnitId);
    }

    public static void fillNativeAd(string adUnitId)
    {
        Natives[adUnitId].preLoadAd();
    }

    public static void requestNativeAd(string adUnitId)
    {
        Natives[adUnitId].LoadAd();
    }

    public static void registerViewNativeAd(string adUnitId, int left, int top, int width, int height, string index)
    {
        Natives[adUnitId].registerView(left, top, width, height, index);
    }

    public static void unRegisterViewNativeAd(string adUnitId, string index)
    {
        Natives[adUnitId].unRegisterView(index);
    }

    public static void showUploadDataNotifyDialog(string appId, string appKey)
    {
        MobPowerConfig.showUploadDataNotifyDialog(appId, appKey);
    }

    public static int getUploadDataLevel()
    {
        return MobPowerConfig.getUploadDataLevel();
    }
}
