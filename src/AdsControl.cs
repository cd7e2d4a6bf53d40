/*
 * Picks a ready rewarded-ad provider and shows it, or grants the reward directly once ads were
 * removed by purchase; GetRewardAds must run before ShowRewardedAd because it sets Target_Ads. The
 * Remove_Ads PlayerPrefs flag also gates banner and native ads, found in the scene by type.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Events;

public class AdsControl : MonoBehaviour
{
    public AdsClass[] Ads_Arr;

    AdsClass Target_Ads;

    public void Start()
    {
    }

    //取得是否有廣告
    public bool GetRewardAds()
    {

        // Reset first so a provider chosen on an earlier call is not reused when none is ready
        // now.
        Target_Ads = null;
        bool Is = false;
        // Array order is priority: the first ready provider wins.
        for (int i = 0; i < Ads_Arr.Length; i++)
        {
            if (Ads_Arr[i].GetAdsReady())
            {
                Target_Ads = Ads_Arr[i];
                Is = true;
                break;
            }
        }

        print("目標廣告：" + Target_Ads);
        print("是否有廣告：" + Is);

        return Is;
    }

    //顯示廣告
    public void ShowRewardedAd(UnityAction _Action)
    {

        // An unset key reads as 0, so ads show until IAPRemoveAds stores 1.
        if (PlayerPrefs.GetInt("Remove_Ads") == 0)
        {
            if (Target_Ads == null)
            {
                Debug.LogError("無廣告卻嘗試調用");
            }
            else
            {
                print("Target_Ads:" + Target_Ads.gameObject.name);
                Target_Ads.ShowRewardedAd(_Action);
            }
        }
        else
        {
            print("已經移除廣告，直接執行獎勵");
            // Wrapping the action in an event runs it at once, without the 0.75 second delay of
            // AdsClass.RunEvent.
            UnityEvent myEvent = new UnityEvent(); // declaration
            myEvent.AddListener(_Action); // subscribe a UnityAction to the event
            myEvent.Invoke(); // invoke all listeners
            myEvent.RemoveAllListeners(); // remove all listeners
        }
    }

    //加載banner廣告
    public void ShowBannerAd()
    {
        if (PlayerPrefs.GetInt("Remove_Ads") == 0)
        {
            AdmobManager obj_1 = FindObjectOfType<AdmobManager>();
            obj_1.LoadBannerAd();

            MobPowerNativeObj obj_2 = FindObjectOfType<MobPowerNativeObj>();
            obj_2.showNative();
        }
    }

    //毀滅banner廣告
    public void DestroyBannerAd()
    {
        AdmobManager obj_1 = FindObjectOfType<AdmobManager>();
        obj_1.DestroyBannerAd();

        MobPowerNativeObj obj_2 = FindObjectOfType<MobPowerNativeObj>();
        obj_2.DestoryNative();
    }

    public void IAPRemoveAds()
    {
        // Persisted, so later ShowRewardedAd and ShowBannerAd calls skip ads.
        PlayerPrefs.SetInt("Remove_Ads", 1);

        AdmobManager obj_1 = FindObjectOfType<AdmobManager>();
        obj_1.DestroyBannerAd();

        MobPowerNativeObj obj_2 = FindObjectOfType<MobPowerNativeObj>();
        obj_2.DestoryNative();
    }
}
