/*
 * Runs one native ad through the MobPower API and shows it through a MobPowerNativeDisplay found
 * in the scene. Init subscribes the ad event handlers, scales the click rectangle and requests an
 * ad once MobPowerAd_Manager reports IsInit. The loaded event calls showNative, which takes the
 * first campaign, starts the icon download, registers the click region and shows the display,
 * while the filled event requests a new ad. Update requests again on a timer and each scene load
 * shows the display again. The static MobPowerManager.currAd and nativeCampaign are cleared on
 * each request and set again in showNative.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MobPowerNativeObj : MonoBehaviour {
    public MobPowerAdManager MobPowerAd_Manager;

    /// <summary>
    /// Set in Init and passed to every request, register and unregister call, so it stays unset
    /// until Init runs with ads enabled.
    /// </summary>
    public string Navtive_Id;
    /// <summary>
    /// Pixel rectangle filled in by SetClickRange and cast to int when the click region is
    /// registered.
    /// </summary>
    private float Ad_Width, Ad_Height, Ad_PosX, Ad_PosY;

    /// <summary>
    /// Layout values given for a 720x1280 reference screen and scaled to the real screen by
    /// SetClickRange.
    /// </summary>
    public int PosX, PosY;
    public int width = 720, Height = 150;

    private float original_width = 720f, original_Height = 1280f, Timer;

    public Sprite IconImage { get; private set; }
    public Sprite CoverImage { get; private set; }

    public void Start() {
        // Subscribes OnSceneLoaded, which shows the display again after each scene load.
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    public void Update() {
        Timer += Time.deltaTime;
        // Requests a fresh ad after 90 seconds of frame time, unless ads were removed. Resetting to
        // 0 drops any overshoot past 90.
        if (Timer >= 90 && PlayerPrefs.GetInt("Remove_Ads") == 0) {
            Timer = 0;
            loadNative();
        }
    }

    public void Reset() {
        // The manager's native init is reset first, so WaitFillNativeAd in the new Init waits for
        // IsInit to be true again before requesting.
        MobPowerAd_Manager.ResetNativeInit();
        Init(MobPowerAd_Manager.NativeId);
    }

    public void Init(string _Id) {
        print("Native初始化:" + _Id);
        // With ads removed nothing is subscribed, the id is not stored and no ad is requested.
        if (PlayerPrefs.GetInt("Remove_Ads") == 0) {
            AddNativeEvent();            
            SetClickRange();
            Navtive_Id = _Id;
            StartCoroutine(WaitFillNativeAd());
        }
    }

    public void SetClickRange() {
        // Each axis scales on its own: on a 1080x1920 screen both factors are 1.5, so width 720
        // becomes 1080, Height 150 becomes 225 and PosX 10 becomes 15.
        float _ex = Screen.width / original_width;
        float _ey = Screen.height / original_Height;

        // 更新座標位置
        Ad_Width = width * _ex;
        Ad_Height = Height * _ey;
        Ad_PosX = PosX * _ex;
        Ad_PosY = PosY * _ey;
    }

    IEnumerator WaitFillNativeAd() {
        // WaitUntil checks the condition once per frame until the manager is initialized.
        yield return new WaitUntil(() => (MobPowerAd_Manager.IsInit == true));
        loadNative();
    }

    public void fillNative() {
        MobPower.fillNativeAd(Navtive_Id);
        print("嘗試 Fill:" + Navtive_Id);
    }

    public void loadNative() {
        // Clearing the shared ad first makes registerViewNativeAd and unregisterViewNativeAd do
        // nothing until showNative picks a campaign from the new response.
        MobPowerManager.currAd = null;
        MobPowerManager.nativeCampaign = null;
        MobPower.requestNativeAd(Navtive_Id);
    }

    public void showNative() {
        print("顯示Native");
        MPCampaign[] native_obj = MobPowerManager.nativeCampaign.objects;
        // Only the first campaign is used, and an empty list leaves currAd unchanged with nothing
        // shown.
        if (native_obj.Length > 0) {
            MobPowerManager.currAd = native_obj[0];

            // The icon loads in a coroutine, so registration and display happen before it arrives,
            // and OnImageLoaded sets the sprite later.
            StartCoroutine(LoadIconImage(MobPowerManager.currAd.iconUrl));
            registerViewNativeAd();


            MobPowerNativeDisplay ShowNative = FindObjectOfType<MobPowerNativeDisplay>();
            if (ShowNative != null) {
                ShowNative.ShowNative(this);
            }
        }
    }

    public void registerViewNativeAd() {
        Debug.Log("registerViewNativeAd!");
        if (MobPowerManager.currAd != null) {
            // Registration is skipped when "AllStoryOver" is 2 or "Remove_Ads" is positive, the
            // same checks OnSceneLoaded makes.
            if (PlayerPrefs.GetInt("AllStoryOver") == 2) {
                return;
            }
            if (PlayerPrefs.GetInt("Remove_Ads") > 0) {
                return;
            }
            // The casts drop the fractional part, so a scaled height of 225.6 is passed as 225.
            MobPower.registerViewNativeAd(Navtive_Id, (int)Ad_PosX, (int)Ad_PosY,
                (int)Ad_Width, (int)Ad_Height, MobPowerManager.currAd.index);
        }
    }

    public void unregisterViewNativeAd() {
        Debug.Log("unregisterViewNativeAd!");
        if (MobPowerManager.currAd != null) {
            Debug.Log("unregisterViewNativeAd!" + MobPowerManager.currAd.index);
            MobPower.unRegisterViewNativeAd(Navtive_Id, MobPowerManager.currAd.index);
        }
    }

    public void showUploadDataNotifyDialog() {
        MobPower.showUploadDataNotifyDialog(MobPowerAd_Manager.AppId,
             MobPowerAd_Manager.AppKey);
        // Reads the upload data level after the dialog call and shows it in a message.
        int _level = MobPower.getUploadDataLevel();
        MobPower.showMsg("getUploadDataLevel" + _level, true);
    }

    static TextureFormat imageFormatRGBA32() {
        return TextureFormat.RGBA32;
    }

    static TextureFormat imageFormatRGB24() {
        return TextureFormat.RGB24;
    }

    // 載入小Icon
    public IEnumerator LoadIconImage(string url)
    {
        if (url != null) {
            // The 4x4 size is only a starting size, because LoadImageIntoTexture resizes the
            // texture to the downloaded image. RGBA32 keeps the icon's alpha channel.
            Texture2D texture = new Texture2D(4, 4, imageFormatRGBA32(), false);
            WWW www = new WWW(url);
            yield return www;
            www.LoadImageIntoTexture(texture);
            www.Dispose();
            if (texture) {
                // The previous icon is released before it is replaced.
                if (IconImage) {
                    Destroy(IconImage.texture);
                    Destroy(IconImage);
                }
                print("圖片大小：" + texture.width + "_" + texture.height);
                IconImage = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                OnImageLoaded(IconImage);
            }
        }
    }

    // 載入大圖
    public IEnumerator LoadCoverImage(string url)
    {
        if (url != null) {
            // The cover uses RGB24, which has no alpha channel, and this coroutine does not pass
            // the sprite to the display.
            Texture2D texture = new Texture2D(4, 4, imageFormatRGB24(), false);
            WWW www = new WWW(url);
            yield return www;
            www.LoadImageIntoTexture(texture);
            www.Dispose();
            if (texture) {
                CoverImage = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            }
        }
    }

    #region 廣告監聽事件
    public void AddNativeEvent() {
        // Removed first, so a second Init (from Reset) leaves each handler subscribed once.
        MobPowerManager.onNativeAdLoadedEvent -= onNativeAdLoadedEvent;
        MobPowerManager.onNativeLoadErrorEvent -= onNativeLoadErrorEvent;
        MobPowerManager.onNativeAdfilledEvent -= onNativeAdfilledEvent;
        MobPowerManager.onNativeAdClickedEvent -= onNativeAdClickedEvent;
        MobPowerManager.onNativeAdClickStartEvent -= onNativeAdClickStartEvent;
        MobPowerManager.onNativeAdClickEndEvent -= onNativeAdClickEndEvent;
        MobPowerManager.onNativeAdLoadedEvent += onNativeAdLoadedEvent;          //廣告請求成功
        MobPowerManager.onNativeLoadErrorEvent += onNativeLoadErrorEvent;      //當載入廣告失敗
        MobPowerManager.onNativeAdfilledEvent += onNativeAdfilledEvent;            //當廣告被填補時
        MobPowerManager.onNativeAdClickedEvent += onNativeAdClickedEvent;          //點擊廣告
        MobPowerManager.onNativeAdClickStartEvent += onNativeAdClickStartEvent;  //當點按再開始時
        MobPowerManager.onNativeAdClickEndEvent += onNativeAdClickEndEvent;        //當點按再出來後
    }

    public void onNativeAdLoadedEvent(string json) {
        // A successful load goes straight to showNative, which reads
        // MobPowerManager.nativeCampaign.
        showNative();
        print("Native廣告載入成功");
    }

    public void onNativeLoadErrorEvent(string errorMsg) {
        print("Native廣告載入失敗:" + errorMsg);
    }

    public void onNativeAdfilledEvent(string json) {
        // Each filled event starts a new request, which clears the current ad again.
        loadNative();
        print("Native廣告filled");
    }

    public void onNativeAdClickedEvent(string json) {
        print("Native廣告按下了");
    }

    public void onNativeAdClickStartEvent(string json) {
        print("Native廣告按下");
    }

    public void onNativeAdClickEndEvent(string json) {
        print("Native廣告載入結束");
    }
    #endregion

    #region 廣告顯示控制
    public void OnSceneLoaded(Scene scene, LoadSceneMode mode) {
        // Uses the same checks as registerViewNativeAd, so the display is not shown after the
        // story ends or once ads are removed.
        if (PlayerPrefs.GetInt("AllStoryOver") == 2) {
            return;
        }
        if (PlayerPrefs.GetInt("Remove_Ads") > 0) {
            return;
        }

        MobPowerNativeDisplay ShowNative = FindObjectOfType<MobPowerNativeDisplay>();
        if (ShowNative != null) {
            ShowNative.ShowNative(this);
        }
    }

    public void DestoryNative() {
        // Hides the display and unregisters the click region only when a display is present in the
        // scene.
        MobPowerNativeDisplay ShowNative = FindObjectOfType<MobPowerNativeDisplay>();
        if (ShowNative != null) {
            ShowNative.HideNative();
            unregisterViewNativeAd();
        }
    }

    public void OnImageLoaded(Sprite Image) {
        MobPowerNativeDisplay ShowNative = FindObjectOfType<MobPowerNativeDisplay>();
        if (ShowNative != null) {
            // The downloaded icon goes into the display's iconImage, if a display is present when
            // the download finishes.
            ShowNative.iconImage.sprite = Image;
        }
    }

    public void OnNullNativeAds() {
        // Falls back to an AdMob banner when there is no native ad, unless ads are removed.
        if (PlayerPrefs.GetInt("Remove_Ads") == 0) {
            AdmobManager AdmobManager = FindObjectOfType<AdmobManager>();
            AdmobManager.ShowBannerAd();
        }
    }

    public void OnNativeAds() {
        // Hides the AdMob banner while a native ad is available, unless ads are removed.
        if (PlayerPrefs.GetInt("Remove_Ads") == 0) {
            AdmobManager AdmobManager = FindObjectOfType<AdmobManager>();
            AdmobManager.HideBannerAd();
        }
    }
    #endregion

}
