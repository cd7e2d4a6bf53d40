/*
 * Wraps the Android interstitial bridge object: preLoadInterstitialad asks it to fill, isAdReady
 * asks whether it is filled, and showInterstitialad shows it with a type code passed through
 * unchanged. Every member returns early off Android and writes any exception to the console rather
 * than throwing.
 */
using System;
using UnityEngine;
public class MobPowerAndroidInterstitialad {
    /// <summary>
    /// 準備時被呼叫
    /// </summary>
    /// <param name="adUnitId"></param>
    public MobPowerAndroidInterstitialad(string adUnitId)
    {
        try
        {
            if (Application.platform != RuntimePlatform.Android)
                return;
            // Stays null on other platforms, where no member reaches it.
            _interstitialPlugin = new AndroidJavaObject("com.mobpowersdk.androidunitybridgelibrary.MobPowerInterstitialad", adUnitId);
        }
        catch (Exception ex)
        {
            Console.WriteLine("Exception caught: {0}", ex);
        }
    }

    /// <summary>
    /// 準備廣告
    /// </summary>
    public void preLoadInterstitialad()
    {
        try
        {
            if (Application.platform != RuntimePlatform.Android)
                return;
            Debug.Log("preLoadInterstitialad....");
            _interstitialPlugin.Call("fill");
        }
        catch (Exception ex)
        {
            Console.WriteLine("Exception caught: {0}", ex);
        }
    }

    /// <summary>
    /// 顯示廣告
    /// </summary>
    public void showInterstitialad(int type)
    {
        try
        {
            if (Application.platform != RuntimePlatform.Android)
                return;
            _interstitialPlugin.Call("show", type);
        }
        catch (Exception ex)
        {
            Console.WriteLine("Exception caught: {0}", ex);
        }
    }
    /// <summary>
    /// 檢查廣告是否準備好
    /// </summary>
    /// <param name="adUnitId"></param>
    public bool isAdReady(string adUnitId)
    {
        try
        {
            if (Application.platform != RuntimePlatform.Android)
                return false;
            // This gives false off Android and also when the Java call throws, so false does not
            // tell these cases apart from an unfilled ad.
            return _interstitialPlugin.Call<bool>("isFilled");
        }
        catch (Exception ex)
        {
            Console.WriteLine("Exception caught: {0}", ex);
        }
        // Reached only after a caught exception.
        return false;
    }
    /// <summary>
    /// JAVA 物件
    /// </summary>
    private readonly AndroidJavaObject _interstitialPlugin;
}
