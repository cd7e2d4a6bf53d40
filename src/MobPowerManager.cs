/*
 * Turns the SDK's messages, each delivered by method name to the "MobPowerManager" object, into
 * static C# events. Each handler raises its event only when someone has subscribed. Because the
 * events and the two campaign fields are static, subscribers and readers such as
 * MobPowerNativeDisplay need no reference to this instance. Only onNativeAdLoaded keeps state: it
 * parses the campaign list first and then raises its event.
 */
using com.mobpower.supersdk;
using LitJson;
using UnityEngine;

/// <summary>
/// Receives the Java side's messages (UnitySendMessage to the "MobPowerManager" object) and raises
/// each as its event. A loaded native ad's campaign list is parsed into nativeCampaign first.
/// </summary>
public class MobPowerManager : MonoBehaviour
{
    /// <summary>
    /// Not set anywhere here. MobPowerNativeDisplay reads it, and when it is null the display hides
    /// and the banner is shown instead.
    /// </summary>
    public static MPCampaign currAd;
    /// <summary>
    /// Replaced on every native-ad-loaded message. It holds whatever the last JSON parsed to.
    /// </summary>
    public static MPCampaignArrayWrapper nativeCampaign;

    public static event MobPowerEventHandler onSDKInitSuccessedEvent;
    public static event MobPowerEventHandler onSDKInitFailedEvent;
    public static event MobPowerEventHandler onRewardedVideoLoadedEvent;
    public static event MobPowerEventHandler onRewardedVideoFailedEvent;
    public static event MobPowerEventHandler onRewardedVideoClickedEvent;
    public static event MobPowerEventHandler onRewardedVideoCompleteEvent;
    public static event MobPowerEventHandler onRewardedVideoCloseEvent;
    public static event MobPowerEventHandler onRewardedVideoADS2SCallbackEvent;
    public static event MobPowerEventHandler onRewardedVideoResumeEvent;
    public static event MobPowerEventHandler onVideoPauseEvent;
    public static event MobPowerEventHandler onNativeAdLoadedEvent;
    public static event MobPowerEventHandler onNativeLoadErrorEvent;
    public static event MobPowerEventHandler onNativeAdfilledEvent;
    public static event MobPowerEventHandler onNativeAdClickedEvent;
    public static event MobPowerEventHandler onNativeAdClickStartEvent;
    public static event MobPowerEventHandler onNativeAdClickEndEvent;

    /// <summary>
    /// Failure handlers receive an error text, the others a JSON string, and the same string is
    /// forwarded unchanged to subscribers.
    /// </summary>
    public void onSDKInitSuccessed(string json) { onSDKInitSuccessedEvent?.Invoke(json); }
    public void onSDKInitFailed(string errorMsg) { onSDKInitFailedEvent?.Invoke(errorMsg); }
    public void onRewardedVideoLoaded(string json) { onRewardedVideoLoadedEvent?.Invoke(json); }
    public void onRewardedVideoFailed(string errorMsg) { onRewardedVideoFailedEvent?.Invoke(errorMsg); }
    public void onRewardedVideoClicked(string json) { onRewardedVideoClickedEvent?.Invoke(json); }
    public void onRewardedVideoComplete(string json) { onRewardedVideoCompleteEvent?.Invoke(json); }
    public void onRewardedVideoClose(string json) { onRewardedVideoCloseEvent?.Invoke(json); }
    public void onRewardedVideoADS2SCallback(string json) { onRewardedVideoADS2SCallbackEvent?.Invoke(json); }
    public void onRewardedVideoResume(string json) { onRewardedVideoResumeEvent?.Invoke(json); }
    public void onVideoPause(string json) { onVideoPauseEvent?.Invoke(json); }
    public void onNativeLoadError(string errorMsg) { onNativeLoadErrorEvent?.Invoke(errorMsg); }
    public void onNativeAdfilled(string json) { onNativeAdfilledEvent?.Invoke(json); }
    public void onNativeAdClicked(string json) { onNativeAdClickedEvent?.Invoke(json); }
    public void onNativeAdClickStart(string json) { onNativeAdClickStartEvent?.Invoke(json); }
    public void onNativeAdClickEnd(string json) { onNativeAdClickEndEvent?.Invoke(json); }

    public void onNativeAdLoaded(string json)
    {
        // The parse comes before the invoke, so subscribers already see the new campaign list. If
        // the JSON fails to parse, the exception stops the event from being raised.
        nativeCampaign = JsonMapper.ToObject<MPCampaignArrayWrapper>(json);
        onNativeAdLoadedEvent?.Invoke(json);
    }
}
