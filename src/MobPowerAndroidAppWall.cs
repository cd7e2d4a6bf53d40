/*
 * Wraps the Android app wall bridge object: the constructor creates it with the ad unit id,
 * preLoadAppWallAd asks it to preload and showAppWallAd opens it. On other platforms each member
 * returns without touching Java, and any exception is written to the console instead of thrown.
 */
using System;
using UnityEngine;
public class MobPowerAndroidAppWall {
    /// <summary>
    /// 準備時被呼叫
    /// </summary>
    /// <param name="adUnitId"></param>
    public MobPowerAndroidAppWall(string adUnitId)
    {
        try
        {
            if (Application.platform != RuntimePlatform.Android)
                return;
            // On other platforms this stays null, and the platform checks below keep it from being
            // used.
            _appWallPlugin = new AndroidJavaObject("com.mobpowersdk.androidunitybridgelibrary.MPAppWall", adUnitId);
        }
        catch (Exception ex)
        {
            Console.WriteLine("Exception caught: {0}", ex);
        }
    }

    /// <summary>
    /// 準備廣告
    /// </summary>
    /// <param name="adUnitId"></param>
    public void preLoadAppWallAd(string adUnitId)
    {
        try
        {
            if (Application.platform != RuntimePlatform.Android)
                return;
            // The adUnitId argument is not forwarded; the Java object already received one in the
            // constructor.
            _appWallPlugin.Call("preloadWall");
        }
        catch (Exception ex)
        {
            Console.WriteLine("Exception caught: {0}", ex);
        }
    }
    /// <summary>
    /// 顯示廣告
    /// </summary>
    /// <param name="adUnitId"></param>
    public void showAppWallAd(string adUnitId)
    {
        try
        {
            if (Application.platform != RuntimePlatform.Android)
                return;
            _appWallPlugin.Call("openWall");
        }
        catch (Exception ex)
        {
            Console.WriteLine("Exception caught: {0}", ex);
        }
    }
    /// <summary>
    /// JAVA 物件
    /// </summary>
    private readonly AndroidJavaObject _appWallPlugin;
}
