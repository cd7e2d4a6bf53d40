/*
 * Provides AdsClass rewarded video through Unity Ads on the rewardedVideo placement. Init passes
 * VideoId to Advertisement.Initialize. ShowRewardedAd stores the reward action and either plays
 * the ad, granting the reward only when it finishes, or calls the action at once when the
 * Remove_Ads preference is 1 or more.
 */
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAds : AdsClass
{

    // Use this for initialization
    public void Start()
    {
        Init();
    }

    public override void Init()
    {
        base.Init();
        // Advertisement.Initialize takes the game ID, so VideoId must hold that value here.
        Advertisement.Initialize(VideoId);
    }

    public void TestGetAdsReady()
    {
        TT.text = "Unity:" + GetAdsReady();
        print("IsReady:" + GetAdsReady());
    }
    public void TestShowRewardedAd()
    {
        print("Show Admob Ads");
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;
        Advertisement.Show("rewardedVideo", options);
    }

    //檢查廣告是否有準備好可播放
    public override bool GetAdsReady()
    {

        return Advertisement.IsReady("rewardedVideo");
    }
    public override void ShowRewardedAd(UnityEngine.Events.UnityAction _Action)
    {

        // With no ad ready, nothing happens: the action is neither stored nor called, even when
        // ads are removed.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            // Listeners are cleared before adding, so an action left over from a skipped or failed
            // show cannot fire on the next reward.
            Unity_Event.RemoveAllListeners();
            if (_Action != null)
                Unity_Event.AddListener(_Action);
            // A key that was never saved reads as 0, so ads are shown unless Remove_Ads was saved
            // as 1 or more.
            if (PlayerPrefs.GetInt("Remove_Ads") < 1)
            {
                ShowOptions options = new ShowOptions();
                options.resultCallback = HandleShowResult;
                Advertisement.Show("rewardedVideo", options);
            }
            else
            {
                Unity_Event.Invoke();
                // Clearing right after Invoke makes the action run only once.
                Unity_Event.RemoveAllListeners();
            }
        }
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                GetRewarded();
                break;
            // Skipped and Failed views grant nothing.
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
    }

}
