using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 原生廣告顯示: shows MobPowerManager.currAd (title, text, icon) on Panel and tells the native
/// object, which hides the banner. With no ad it hides, and the native object shows the banner.
/// </summary>
public class MobPowerNativeDisplay : MonoBehaviour
{
    public GameObject Panel;
    public Text Title_txt;
    public Text Info_txt;
    public Image iconImage;

    public void ShowNative(MobPowerNativeObj _Obj)
    {
        MPCampaign Ad = MobPowerManager.currAd;
        if (Ad == null)
        {
            HideNative();
            _Obj.OnNullNativeAds();
            return;
        }
        Title_txt.text = Ad.title;
        Info_txt.text = Ad.appDesc;
        iconImage.sprite = _Obj.IconImage;
        Panel.SetActive(true);
        _Obj.OnNativeAds();
    }

    public void HideNative()
    {
        Panel.SetActive(false);
    }
}
