/*
 * Settings page that shows the BGM and SE mute state with paired open/close images, lets the
 * player toggle each, and forwards the remove-ads purchase to Purchaser. Start finds the
 * BGMControl, SEControl and Purchaser in the scene and sets the images; a Status of 0 shows the
 * open image. ShowPage repeats the audio lookup when needed. Most buttons play the "Button" sound
 * through SE.
 */
using UnityEngine;

public class SetupControl : MonoBehaviour
{
    private BGMControl Bgm;
    private SEControl Se;
    public GameObject BGM_OpenImage;
    public GameObject BGM_CloseImage;
    public GameObject SE_OpenImage;
    public GameObject SE_CloseImage;
    /// <summary>
    /// Overwritten in Start by a scene search, so a value set in the Inspector is replaced.
    /// </summary>
    public Purchaser IAB;
    
    void Start()
    {
        Bgm = FindObjectOfType<BGMControl>(); //抓取BGM實體
        Se = FindObjectOfType<SEControl>(); //抓取Se實體
        IAB = FindObjectOfType<Purchaser>();
        #region 依照BGM和SE的模式開關顯示圖片
        // Status 0 selects the open image and any other value the close image; the toggles below
        // use the same mapping.
        if(Bgm.Status == 0)
        {
            BGM_OpenImage.SetActive(true);
            BGM_CloseImage.SetActive(false);
        }
        else
        {
            BGM_OpenImage.SetActive(false);
            BGM_CloseImage.SetActive(true);
        }
        if(Se.Status == 0)
        {
            SE_OpenImage.SetActive(true);
            SE_CloseImage.SetActive(false);
        }
        else
        {
            SE_OpenImage.SetActive(false);
            SE_CloseImage.SetActive(true);
        }
        #endregion
    }

    public void ShowPage()
    {
        // Unity runs Start only on an active object, so if the page is shown before it was ever
        // active, Bgm and Se are still null and are found here.
        if(Bgm == null)
        {
            Bgm = FindObjectOfType<BGMControl>(); //抓取BGM實體
            Se = FindObjectOfType<SEControl>(); //抓取Se實體
        }
        Se.PlayAudio("Button"); //Button Audio
        gameObject.SetActive(true);
    }

    #region Page Setting
    public void HidePage()
    {
        Se.PlayAudio("Button"); //Button Audio
        gameObject.SetActive(false);
    }

    public void SetChinese()
    {
        // Both language buttons only play the button sound.
        Se.PlayAudio("Button"); //Button Audio
    }

    public void SetEnglish()
    {
        Se.PlayAudio("Button"); //Button Audio
    }

    public void LinkToFB()
    {
        Application.OpenURL("https://www.facebook.com/SampleDevTeam/");
    }

    public void Click_IAP()
    {
        RemoveAds();
    }

    public void RemoveAds()
    {
        IAB.BuyNonConsumable();
    }
    #endregion

    #region Audio Status Function
    public void ChangeBGM_Status()
    {
        // The images are set directly from the old Status here rather than re-read after
        // MuteSetting.
        if(Bgm.Status == 0)
        {
            Bgm.MuteSetting(false);
            BGM_OpenImage.SetActive(false);
            BGM_CloseImage.SetActive(true);
        }
        else
        {
            Bgm.MuteSetting(true);
            BGM_OpenImage.SetActive(true);
            BGM_CloseImage.SetActive(false);
        }
        Se.PlayAudio("Button"); //Button Audio
    }

    public void ChangeSE_Status()
    {
        if (Se.Status == 0)
        {
            Se.MuteSetting(false);
            SE_OpenImage.SetActive(false);
            SE_CloseImage.SetActive(true);
        }
        else
        {
            Se.MuteSetting(true);
            SE_OpenImage.SetActive(true);
            SE_CloseImage.SetActive(false);
        }
        // The sound plays after MuteSetting, so it goes through the SE setting just chosen.
        Se.PlayAudio("Button"); //Button Audio
    }

    #endregion
}
