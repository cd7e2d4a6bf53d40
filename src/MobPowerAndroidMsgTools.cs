/*
 * Wraps a Java messaging helper with showMsg, which also passes a toast flag, and printMsg.
 */
using System;
using UnityEngine;

public class MobPowerAndroidMsgTools  {
    public MobPowerAndroidMsgTools()
    {
        try
        {
            if (Application.platform != RuntimePlatform.Android)
                return;
            // The helper takes no arguments, unlike the ad wrappers that take an ad unit id.
            _Plugin = new AndroidJavaObject("com.mobpowersdk.androidunitybridgelibrary.MsgTools");
        }
        catch (Exception ex)
        {
            Console.WriteLine("Exception caught: {0}", ex);
        }
    }
    /// <summary>
    /// 顯示訊息
    /// </summary>
    /// <param name="msg"></param>
    /// <param name="needToast"></param>
    public void showMsg(string msg, bool needToast)
    {
        try
        {
            // Unlike the constructor, these calls have no platform check; off Android _Plugin is
            // null, so the call throws and the catch writes the exception to the console.
            _Plugin.Call("showMsg", msg, needToast);
        }
        catch (Exception ex)
        {
            Console.WriteLine("Exception caught: {0}", ex);
        }
    }
    /// <summary>
    /// 列印訊息
    /// </summary>
    /// <param name="msg"></param>
    public void printMsg(string msg)
    {
        try
        {
            _Plugin.Call("pirntMsg", msg);
        }
        catch (Exception ex)
        {
            Console.WriteLine("Exception caught: {0}", ex);
        }
    }

    private readonly AndroidJavaObject _Plugin;
}
