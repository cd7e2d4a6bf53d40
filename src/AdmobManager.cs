/*
 * Drives three AdMob ad formats: a rewarded video taken from the SDK's shared RewardBasedVideoAd
 * instance, one interstitial and one banner. Start initializes the SDK and attaches handlers to
 * the reward and interstitial events. It then requests an interstitial, a banner and a reward
 * video, in that order. The handlers keep both full-screen formats stocked: the reward video is
 * requested again whenever it closes, and the interstitial whenever it closes or fails to load.
 * Each Show method that takes a callback first clears Unity_Event and then registers that
 * callback. Requests add simulator and test devices while IsTest is set.
 */
using UnityEngine;
using System;
using UnityEngine.Events;
using GoogleMobileAds.Api;


public class AdmobManager : AdsClass
{
    #region AdmobManager
    /// <summary>
    /// Not created here; Start takes the SDK's shared RewardBasedVideoAd instance, so every method
    /// that touches it must run after Start.
    /// </summary>
    private RewardBasedVideoAd AdmobReward_ad;
    public string BannerId;  //Banner廣告ID
    /// <summary>
    /// Null until a LoadBannerAd overload creates it, and again after DestroyBannerAd; the null
    /// checks in the banner methods rely on this.
    /// </summary>
    private BannerView AdmobBanner_ad;

    public string InterstitialId; //插頁式廣告ID
    /// <summary>
    /// Built in Start from InterstitialId, so that ID has to be set before Start runs; later
    /// changes to the field do not affect this object.
    /// </summary>
    private InterstitialAd Interstitial_ad; //插頁式廣告
    #endregion

    public override void Init()
    {
        base.Init();
        MobileAds.Initialize("YOUR_ADMOB_APP_ID");
        print("初始化");
    }

    private void Start()
    {
        // Init runs before any ad object is touched, so the SDK is initialized before the first
        // request.
        Init();
        AdmobReward_ad = RewardBasedVideoAd.Instance;

        #region 實現Admob的Action事件
        //加載完成
        AdmobReward_ad.OnAdLoaded += (object sender, EventArgs args) =>
        {
            print("Admob加載完成");
        };

        //加載失敗
        AdmobReward_ad.OnAdFailedToLoad += (object sender, AdFailedToLoadEventArgs args) =>
        {
            print("Admob加載失敗");
        };

        //打開廣告
        AdmobReward_ad.OnAdOpening += (object sender, EventArgs args) =>
         {
             print("Admob廣告播放");
         };

        //是播廣告
        AdmobReward_ad.OnAdStarted += (object sender, EventArgs args) =>
         {
             print("Admob廣告播放中");
         };

        //獎勵 
        AdmobReward_ad.OnAdRewarded += (object sender, Reward args) =>
         {
             print("Admob給廣告獎勵");
             // GetRewarded fires from this event, not from OnAdClosed, so the reward is given even
             // if nothing else follows.
             GetRewarded();
         };

        //獎勵廣告關閉
        AdmobReward_ad.OnAdClosed += (object sender, EventArgs args) =>
         {
             print("Admob播放完畢>加載下一個廣告");
             // The next video is requested as soon as this one closes, so GetAdsReady can turn
             // true again before the next ShowRewardedAd.
             LoadAd();
         };

        //離開應用程式
        AdmobReward_ad.OnAdLeavingApplication += (object sender, EventArgs args) =>
        {
            print("離開應用程式");
        };

        //插頁式廣告加載
        Interstitial_ad = new InterstitialAd(InterstitialId);
        Interstitial_ad.OnAdLoaded += (object sender, EventArgs args) =>
        {
            print("加載插頁廣告完成");
        };
        //插頁式廣告播報中
        Interstitial_ad.OnAdOpening += (object sender, EventArgs args) =>
         {
             print("插頁廣告開啟");
             // The interstitial also calls GetRewarded, and it does so when the ad opens rather
             // than when it closes.
             GetRewarded();
         };

        //插頁式廣告加載失敗
        Interstitial_ad.OnAdFailedToLoad += (object sender, AdFailedToLoadEventArgs args) =>
        {
            // A failed load issues a new request immediately; no delay or counter limits how often
            // this repeats.
            LoadInterstitialAd();
            print("插頁廣告加載失敗");
        };

        //插頁式廣告關閉
        Interstitial_ad.OnAdClosed += (object sender, EventArgs args) =>
        {
            // The same InterstitialAd object is reused; reloading it after close is what makes
            // GetInterstitialAdsReady true again.
            LoadInterstitialAd();
            print("插頁廣告關閉");
        };
        #endregion

        // The loads start only after every handler is attached, so the first load results reach
        // those handlers.
        LoadInterstitialAd(); //加載插頁廣告
        LoadBannerAd(); //加載Banner廣告
        LoadAd(); //加載獎勵廣告
    }

    public void TestGetAdsReady()
    {
        print("IsReady:" + GetAdsReady());
    }

    public void TestShowRewardedAd()
    {
        print("Show Admob Ads");
        // Calls Show directly, so Unity_Event keeps whatever listener was registered last.
        AdmobReward_ad.Show();
    }

    #region Banner Ads
    public  void LoadBannerAd()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install passes both checks.
        // For example, AllStoryOver 2 or Remove_Ads 1 returns here and no banner is built.
        if(PlayerPrefs.GetInt("AllStoryOver") == 2)
        {
            return;
        }

        if(PlayerPrefs.GetInt("Remove_Ads") > 0)
        {
            return;
        }

        // Only the first call builds and requests a banner; later calls go straight to
        // HideBannerAd and reuse the existing view.
        if (AdmobBanner_ad == null)
        {
            // This overload places a SmartBanner at the top, loads it and then hides it, so the
            // banner is only preloaded until ShowBannerAd is called.
            AdmobBanner_ad = new BannerView(BannerId, AdSize.SmartBanner, AdPosition.Top);
            AdRequest R_Request;
            //模擬器請求
            if (IsTest)
            {
                //官方提供的廣告請求.設置成測試的廣告
                R_Request = new AdRequest.Builder()
                    .AddTestDevice(AdRequest.TestDeviceSimulator)
                    .AddTestDevice("YOUR_TEST_DEVICE_ID")
                    .Build();
            }
            //手機廣告
            else
            {
                //官方提供的廣告請求.設置成實際播放的廣告
                R_Request = new AdRequest.Builder().Build();
            }
            //加載Banner廣告
            AdmobBanner_ad.LoadAd(R_Request);
        }
        //隱藏Banner廣告
        HideBannerAd();

    }

    /// <summary>
    /// A banner already built by either overload is kept, so _width and _height apply only when
    /// AdmobBanner_ad is null. For example, after LoadBannerAd() made a top SmartBanner, this call
    /// shows that banner instead of a bottom one of the given size.
    /// </summary>
    public void LoadBannerAd(int _width , int _height) //for ComicRoom and Capter Page
    {
        if (PlayerPrefs.GetInt("AllStoryOver") == 2)
        {
            return;
        }
        if (PlayerPrefs.GetInt("Remove_Ads") > 0)
        {
            return;
        }

        AdRequest R_Request;
        // The AdSize is built even when an existing banner leaves it unused.
        AdSize adSize = new AdSize(_width, _height);
        if (AdmobBanner_ad == null)
        {
            AdmobBanner_ad = new BannerView(BannerId, adSize, AdPosition.Bottom);
            //模擬器請求
            if (IsTest)
            {
                //官方提供的廣告請求.設置成測試的廣告
                R_Request = new AdRequest.Builder()
                    .AddTestDevice(AdRequest.TestDeviceSimulator)
                    .AddTestDevice("YOUR_TEST_DEVICE_ID")
                    .Build();
            }
            //手機廣告
            else
            {
                //官方提供的廣告請求.設置成實際播放的廣告
                R_Request = new AdRequest.Builder().Build();
            }
            //加載Banner廣告
            AdmobBanner_ad.LoadAd(R_Request);
        }
        //顯示Banner廣告
        ShowBannerAd();
    }

    /// <summary>
    /// 刪除廣告
    /// </summary>
    public void DestroyBannerAd()
    {
        if (AdmobBanner_ad == null)
        {
            return;
        }
        AdmobBanner_ad.Destroy();
        // Clearing the field lets the next LoadBannerAd call build and request a fresh banner.
        AdmobBanner_ad = null;
    }

    /// <summary>
    /// 隱藏廣告
    /// </summary>
    public void HideBannerAd()
    {
        if (AdmobBanner_ad == null)
        {
            return;
        }
        AdmobBanner_ad.Hide();
    }

    /// <summary>
    /// 顯示廣告
    /// </summary>
    public void ShowBannerAd()
    {
        if (AdmobBanner_ad == null)
        {
            return;
        }
        AdmobBanner_ad.Show();
    }
    #endregion

    #region Interstitial
    /// <summary>
    /// 加載插頁式富告
    /// </summary>
    public void LoadInterstitialAd()
    {
        // Same request rule as the banner and reward loads: test devices when IsTest is true, a
        // plain request otherwise.
        AdRequest R_Request;
        //模擬器請求
        if (IsTest)
        {
            //官方提供的廣告請求.設置成測試的廣告
            R_Request = new AdRequest.Builder()
                .AddTestDevice(AdRequest.TestDeviceSimulator)
                .AddTestDevice("YOUR_TEST_DEVICE_ID")
                .Build();
        }
        //手機廣告
        else
        {
            //官方提供的廣告請求.設置成實際播放的廣告
            R_Request = new AdRequest.Builder().Build();
        }
        //加載插頁式廣告
        Interstitial_ad.LoadAd(R_Request);
    }

    /// <summary>
    /// 播放插頁式廣告
    /// </summary>
    public void ShowInterstitialAd(UnityAction _Action)
    {
        //移除所有列表
        Unity_Event.RemoveAllListeners();
        //若_Action不為空
        if(_Action != null)
        {
            // A null _Action still clears earlier listeners, so the interstitial then runs with no
            // callback attached.
            Unity_Event.AddListener(_Action);
        }
        //顯示插頁式廣告
        Interstitial_ad.Show();
    }

    public void TestShowInterstitialAd()
    {
        // Unlike ShowInterstitialAd, this leaves the Unity_Event listeners as they were.
        Interstitial_ad.Show();
        print("顯示插頁廣告");
    }


    public bool GetInterstitialAdsReady() //FOR ComicPlay 因為是異步所以用專用函式
    {
        // Reports the load state without calling Show, so callers can poll it while the request
        // completes asynchronously.
        return Interstitial_ad.IsLoaded(); //取得插頁廣告加載情況
    }
    #endregion

    #region Reward Ads
    /// <summary>
    /// Builds the request like the other formats and passes VideoId along with it to the shared
    /// reward instance.
    /// </summary>
    private void LoadAd()
    {
        AdRequest R_Request;
        //模擬器請求
        if(IsTest)
        {
            //官方提供的廣告請求.設置成測試的廣告
            R_Request = new AdRequest.Builder()
                .AddTestDevice(AdRequest.TestDeviceSimulator)
                .AddTestDevice("YOUR_TEST_DEVICE_ID")
                .Build();
        }
        //手機廣告
        else
        {
            //官方提供的廣告請求.設置成實際播放的廣告
            R_Request = new AdRequest.Builder().Build();
        }
        //開始實例化 請求影音
        AdmobReward_ad.LoadAd(R_Request, VideoId);
    }

    public override bool GetAdsReady()
    {
        // IsReady is refreshed only as a side effect of this call, so it matches the SDK only
        // right after it.
        IsReady = AdmobReward_ad.IsLoaded();
        return IsReady;
    }


    /// <summary>
    /// 播放廣告
    /// </summary>
    /// <param name="_Action">回調</param>
    public override void ShowRewardedAd(UnityAction _Action)
    {
        // Clearing first means a previous caller's action is not invoked for this video.
        Unity_Event.RemoveAllListeners();
        Unity_Event.AddListener(_Action);
        AdmobReward_ad.Show();
    }
    #endregion
}
