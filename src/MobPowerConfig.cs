/*
 * Holds static entry points to the Android bridge class: initialMPSDK starts the SDK once,
 * setUploadDataLevel and getUploadDataLevel write and read the data-upload level, and
 * showUploadDataNotifyDialog asks Java to show a dialog. isInit orders these calls, since the
 * level can be set only before a successful init. MPCampaign and MPCampaignArrayWrapper are plain
 * serializable field sets for campaign data.
 */
using System;
using UnityEngine;
using LitJson;
public class MobPowerConfig  {
    private static bool isInit = false;

    /// <summary>
    /// Instances carry no state; every member is static.
    /// </summary>
    public MobPowerConfig()
    {
    }
    /// <summary>
    /// Android 橋接物件
    /// </summary>
    private static readonly AndroidJavaObject _staticObject = new AndroidJavaObject("com.mobpowersdk.androidunitybridgelibrary.UnityAndroidBridge");

    /// <summary>
    /// 初始化SDK
    /// </summary>
    /// <param name="appId"></param>
    /// <param name="apiKey"></param>
    public static void initialMPSDK(string appId, string apiKey)
    {
        // Repeat calls after a success return here without reaching Java.
        if (isInit == true)
            return;
        try
        {
            Debug.Log("initialMPSDK..." + appId);
            _staticObject.CallStatic("initAppliction", appId, apiKey);
            // Set only once the Java call returns, so a failed initialization can be tried again.
            isInit = true;
        }
        catch (Exception ex)
        {
            Console.WriteLine("Exception caught: {0}", ex);
        }
    }

    /// <summary>
    /// Not gated by isInit, so it can run before or after initialization.
    /// </summary>
    public static void showUploadDataNotifyDialog(string appId, string apiKey)
    {
        try
        {
            Debug.Log("showUploadDataNotifyDialog..." + appId);
            _staticObject.CallStatic("showUploadDataNotifyDialog", appId, apiKey);
        }
        catch (Exception ex)
        {
            Console.WriteLine("Exception caught: {0}", ex);
        }
    }


    /// <summary>
    /// 設置上傳數據級別
    /// </summary>
    /// <param name="level"></param>
    public static void setUploadDataLevel(int level)
    {
        // This reaches Java only before initialMPSDK succeeds; after that it returns without effect.
        if (isInit == true)
            return;
        try
        {
            Debug.Log("setUploadDataLevel..." + level);
            _staticObject.CallStatic("setUploadDataLevel", level);
        }
        catch (Exception ex)
        {
            Console.WriteLine("Exception caught: {0}", ex);
        }
    }

    /// <summary>
    /// 取得上傳數據級別
    /// </summary>
    /// <returns></returns>
    public static int getUploadDataLevel()
    {
        // Callers get -1 when the Java call throws.
        int resultLevel = -1;
        try
        {
            Debug.Log("getUploadDataLevel...");
            resultLevel = _staticObject.CallStatic<int>("getUploadDataLevel");
        }
        catch (Exception ex)
        {
            Console.WriteLine("Exception caught: {0}", ex);
        }
        return resultLevel;
    }
}
/// <summary>
/// 解析型別
/// </summary>
[Serializable]
public class MPCampaign
{
    /// <summary>
    /// Public string fields on a serializable class let a serializer fill them by name from
    /// matching keys, so values such as timestamp and appSize stay as text.
    /// </summary>
    public string adId;
    public string packageName;
    public string appName;
    public string appDesc;
    public string appSize;
    public string iconUrl;
    public string imageUrl;
    public string adCall;
    public string type;
    public string timestamp;
    public string dataTemplate;
    public string index;
    public string choiceIconUrl;
    public string title;
}
/// <summary>
/// 解析陣列
/// </summary>
[Serializable]
public class MPCampaignArrayWrapper
{
    /// <summary>
    /// A JSON object with an objects array of campaigns maps onto this field by name.
    /// </summary>
    public MPCampaign[] objects;
}
