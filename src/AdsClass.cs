/*
 * Base for rewarded-ad providers: Init picks the platform ad id, subclasses supply showing and
 * readiness, and GetRewarded fires the queued reward listeners once after a short delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Events;

public class AdsClass : MonoBehaviour
{

    public UnityEvent Unity_Event = new UnityEvent();

    public string Android_AdId;
    public string Ios_AdId;

    protected string VideoId;

    public bool IsTest;

    public bool IsReady;

    public TextMesh TT;





    public virtual void Init()
    {
        // Any platform other than iPhone, including the editor, uses the Android id.
        VideoId = Application.platform == RuntimePlatform.IPhonePlayer ? Ios_AdId : Android_AdId;
    }

    public virtual bool GetAdsReady()
    {
        return IsReady;
    }

    public virtual void ShowRewardedAd(UnityAction _Action)
    {
       
    }

    //獎勵
    public void GetRewarded()
    {
        StartCoroutine(RunEvent());
        IsReady = false;
    }

    public IEnumerator RunEvent()
    {
        yield return new WaitForSeconds(0.75f);
        print("取得獎勵");
        Unity_Event.Invoke();
        // Clearing after invoking means each added reward runs only once.
        Unity_Event.RemoveAllListeners();
    }
}
