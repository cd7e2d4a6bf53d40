/*
 * Provides AdsClass rewarded video through the MobPower SDK. Start initialises the SDK with AppId
 * and AppKey, preloads the VideoId and native units, subscribes the handlers to SDK events, and
 * passes NativeId to MobPowerNative_Obj. ShowRewardedAd keeps a single reward action in
 * Unity_Event and shows the video. When the SDK reports completion, GetRewarded is called. A
 * readiness check that finds no video also requests one.
 */
using com.mobpower.supersdk;
using UnityEngine;


public class MobPowerAdManager : AdsClass
{
    public string AppId = "YOUR_MOBPOWER_APP_ID";
    public string AppKey = "YOUR_MOBPOWER_APP_KEY";
    public string NativeId = "YOUR_MOBPOWER_NATIVE_UNIT_ID";
    /// <summary>
    /// Set only by the SDK's init success and failure callbacks.
    /// </summary>
    public bool IsInit = false;

    public MobPowerNativeObj MobPowerNative_Obj;

    // Use this for initialization
    public void Start()
    {
        Init();
        AddEvent();
        MobPowerNative_Obj.Init(NativeId);
    }

    /// <summary>
    /// Subscriptions use += and nothing here removes them, so each call adds another handler.
    /// </summary>
    public void AddEvent()
    {
        MobPowerManager.onRewardedVideoClickedEvent += onRewardedVideoClickedEvent;
        MobPowerManager.onRewardedVideoADS2SCallbackEvent += onRewardedVideoADS2SCallbackEvent;
        MobPowerManager.onRewardedVideoCompleteEvent += onRewardedVideoCompleteEvent;
        MobPowerManager.onRewardedVideoCloseEvent += onRewardedVideoCloseEvent;
        MobPowerManager.onRewardedVideoFailedEvent += onRewardedVideoFailedEvent;
        MobPowerManager.onRewardedVideoLoadedEvent += onRewardedVideoLoadedEvent;
        MobPowerManager.onRewardedVideoResumeEvent += onRewardedVideoResumeEvent;
        MobPowerManager.onVideoPauseEvent += onVideoPauseEvent;
        MobPowerManager.onSDKInitSuccessedEvent+= onSDKInitSuccessedEvent;
        MobPowerManager.onSDKInitFailedEvent += onSDKInitFailedEvent;

    }

    public override void Init()
    {
        base.Init();
       
        MobPower.initMPSDK(AppId, AppKey);
        MobPower.loadToolsPlugins();
        MobPower.showMsg("showMsg(initSDK) ", true);
        string[] videoArray = { VideoId };
        MobPower.loadRewardedVideoPluginsForAdUnits(videoArray, 1, 0, 1);
        //若有預加載Native模板需求可在SDK初始化時執行預加載
        string[] nativeArray = { NativeId };
        // 原生广告新接口
        MobPower.loadNativePluginsForAdUnits(nativeArray, 2);
    }
    //原生广告
    public void ResetNativeInit()
    {
        string[] nativeArray = { NativeId };
        // 原生广告新接口
        MobPower.loadNativePluginsForAdUnits(nativeArray, 2);
    }


    public void TestGetAdsReady()
    {
        print("IsReady:" + GetAdsReady());
    }
    public void TestShowRewardedAd()
    {
        print("Show MobPower Ads");
        MobPower.showRewardedVideo(VideoId, "rewardId", "userid");

    }

    //檢查廣告是否有準備好可播放
    public override bool GetAdsReady()
    {
        // When no video is ready, the request starts a load for a later check, but this call still
        // returns false.
        IsReady = MobPower.isVideoReadyToPlay(VideoId);
        if (!IsReady)
        {
            print("VideoId:" + VideoId);
            MobPower.requestRewardedVideo(VideoId);
        }
        return IsReady;
    }
    public override void ShowRewardedAd(UnityEngine.Events.UnityAction _Action)
    {
        // Clearing first means only the latest action receives the reward.
        Unity_Event.RemoveAllListeners();
        if (_Action != null)
            Unity_Event.AddListener(_Action);
        // The video is shown without a readiness check or the Remove_Ads preference that UnityAds
        // applies.
        MobPower.showRewardedVideo(VideoId, "rewardId", "userid");

    }

    /// <summary>
    /// Logs to the Unity console and also through the SDK's showMsg.
    /// </summary>
    void mvLog(string log)
    {
        Debug.Log("MobPower: " + log + "unity3dlog>>>>>" + "\n------------------------------");
        MobPower.showMsg(log + "unity3dlog>>>>>", true);
    }

    void onRewardedVideoLoadedEvent(string json)
    {
        mvLog("onRewardedVideoLoadedEvent");
    }
    void onRewardedVideoStartEvent(string errorMsg)
    {
        mvLog("onRewardedVideoStartEvent: " + errorMsg);
    }
    void onRewardedVideoCompleteEvent(string json)
    {
        mvLog("onRewardedVideoCompleteEvent");
        // Completion is the only event that grants the reward. Close, failure and click only log.
        GetRewarded();
    }

    void onRewardedVideoCloseEvent(string json)
    {
        mvLog("onRewardedVideoCloseEvent");
    }
    void onRewardedVideoFailedEvent(string errorMsg)
    {
        mvLog("onRewardedVideoFailedEvent: " + errorMsg);
    }

    void onRewardedVideoClickedEvent(string json)
    {
        mvLog("onRewardedVideoClickedEvent");
    }
    void onRewardedVideoADS2SCallbackEvent(string json)
    {
        mvLog("onRewardedVideoADS2SCallbackEvent: " + json);
    }
    void onRewardedVideoResumeEvent(string json)
    {
        mvLog("onRewardedVideoResumeEvent: " + json);
    }
    void onVideoPauseEvent(string json)
    {
        mvLog("onVideoPauseEvent: " + json);
    }

    void onSDKInitSuccessedEvent(string json)
    {
        // Reports from the SDK arrive asynchronously after initMPSDK, so IsInit stays false until
        // then.
        IsInit = true;
        print("sdk初始化成功");
    }

    void onSDKInitFailedEvent(string json)
    {
        IsInit = false;
        print("sdk初始化失敗");
    }
}
