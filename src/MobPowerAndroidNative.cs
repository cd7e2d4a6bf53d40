/*
 * Wraps the Android native-ad bridge object, created with an ad unit id and a number passed
 * through unchanged. preLoadAd and LoadAd ask Java to fill and load ads, registerView hands Java a
 * screen rectangle keyed by index_campain, and unRegisterView releases by the same key. Exceptions
 * are written to the console, never thrown.
 */
using System;
using UnityEngine;
public class MobPowerAndroidNative {
    public MobPowerAndroidNative(string adUnitId, int number)
    {
        try
        {
            if (Application.platform != RuntimePlatform.Android)
                return;
            _nativePlugin = new AndroidJavaObject("com.mobpowersdk.androidunitybridgelibrary.MobPowerNaitve", adUnitId, number);
        }
        catch (Exception ex)
        {
            Console.WriteLine("Exception caught: {0}", ex);
        }
    }

    /// <summary>
    /// 準備原生廣告
    /// </summary>
    public void preLoadAd()
    {
        try
        {
            // This is the only call here without a platform check; off Android _nativePlugin is
            // null, so it throws and the catch logs it.
            _nativePlugin.Call("fillAd");
        }
        catch (Exception ex)
        {
            Console.WriteLine("Exception caught: {0}", ex);
        }
    }

    /// <summary>
    /// 載入原生廣告
    /// </summary>
    public void LoadAd()
    {
        try
        {
            if (Application.platform != RuntimePlatform.Android)
                return;
            _nativePlugin.Call("loadAd");
        }
        catch (Exception ex)
        {
            Console.WriteLine("Exception caught: {0}", ex);
        }
    }

    /// <summary>
    /// 註冊廣告視圖
    /// </summary>
    /// <param name="left"></param>
    /// <param name="top"></param>
    /// <param name="width"></param>
    /// <param name="height"></param>
    /// <param name="index_campain"></param>
    public void registerView(int left, int top, int width, int height, string index_campain)
    {
        try
        {
            if (Application.platform != RuntimePlatform.Android)
                return;
            // The four ints go to Java as given, with no unit conversion on this side.
            _nativePlugin.Call("registerView", left, top, width, height, index_campain);
        }
        catch (Exception ex)
        {
            Console.WriteLine("Exception caught: {0}", ex);
        }
    }

    /// <summary>
    /// Takes only the key, so the rectangle given to registerView is not needed again.
    /// </summary>
    public void unRegisterView(string index_campain)
    {
        try
        {
            if (Application.platform != RuntimePlatform.Android)
                return;
            _nativePlugin.Call("unRegisterView", index_campain);
        }
        catch (Exception ex)
        {
            Console.WriteLine("Exception caught: {0}", ex);
        }
    }
    private readonly AndroidJavaObject _nativePlugin;

}
