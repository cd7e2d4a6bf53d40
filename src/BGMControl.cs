/*
 * Plays background music through the AudioSource on the same object, fading between clips by name
 * and saving the mute choice in PlayerPrefs. SetBGM and FadeOut set FadeStatus and enable the
 * component. Update then runs the fade each frame, and it disables itself once a fade-in finishes.
 * GetClip looks clips up in the cached list first and loads them from Resources when they are not
 * there.
 */
using UnityEngine;
using System.Collections.Generic;

public class BGMControl : MonoBehaviour
{
    private AudioSource Audio_Source;
    public int Status;
    private AudioClip TempClip;
    /// <summary>
    /// 0 is idle, 1 fades out before swapping to TempClip, 2 fades back in, and 3 fades out to
    /// silence.
    /// </summary>
    private int FadeStatus;
    private int GameBGM_Index;
    List<AudioClip> BGM_Library = new List<AudioClip>();



    private void Awake()
    {
        Audio_Source = GetComponent<AudioSource>();
        FadeStatus = 0;
        // Reading the saved setting here mutes the source before any music starts.
        GetBGMstuats();
    }

    // Update is called once per frame
    void Update()
    {
        if (FadeStatus == 1)//Fade Change
        {
            // At 1.75 per second, a fade from full volume to zero takes about 0.57 s (1 / 1.75),
            // and the fade back in takes the same time.
            Audio_Source.volume -= Time.deltaTime * 1.75f;
            if (Audio_Source.volume < 0.01f)
            {
                // The clip is swapped only once the volume is near zero, so the change is not
                // heard at full volume.
                Audio_Source.Stop();
                Audio_Source.clip = TempClip;
                Audio_Source.Play();
                FadeStatus = 2;
            }
        }

        else if (FadeStatus == 2)
        {
            Audio_Source.volume += Time.deltaTime * 1.75f;
            if (Audio_Source.volume > 0.99f)
            {
                FadeStatus = 0;
                // With the component disabled, Update stops running until SetBGM or FadeOut
                // enables it again.
                this.enabled = false;
            }
        }
        else if (FadeStatus == 3)
        {
            Audio_Source.volume -= Time.deltaTime * 1.75f;
            if (Audio_Source.volume < 0.01f)
            {
                // FadeStatus stays 3 here, so Stop repeats each frame until SetBGM starts a new
                // fade.
                Audio_Source.Stop();
            }
        }


    }
    public void ChangeGamePlayBGM()
    {
        SetBGM("Game");
    }
    public void GetBGMstuats()
    {
        // A key that was never saved reads as 0, which counts as sound on.
        Status = PlayerPrefs.GetInt("BGM_Stuats");

        MuteSetting(Status == 0);
    }
    public void MuteSetting(bool _bool)
    {
        // True means sound on and is saved as 0; false mutes and is saved as 1.
        Audio_Source.mute = !_bool;
        Status = _bool == true ? 0 : 1;
        PlayerPrefs.SetInt("BGM_Stuats", Status);
    }



    public void SetBGM(string _str)
    {
        if (Audio_Source.clip != null)
        {
            // A clip already playing under the same name is left alone, unless it was faded out.
            // The component is still re-enabled, which is harmless while FadeStatus is 0.
            if (Audio_Source.clip.name != _str || FadeStatus == 3)
            {
                FadeStatus = 1;
                TempClip = GetClip(_str);
            }
        }
        else
        {
            FadeStatus = 1;
            TempClip = GetClip(_str);
        }

        this.enabled = true;
    }
    public void FadeOut()
    {
        this.enabled = true;
        FadeStatus = 3;
    }

    /// <summary>
    /// Finds a clip by name with a linear search of the cache. If it is not there, loads
    /// Audio/BGM/&lt;name&gt;, caches it when the load succeeds, and logs an error and returns null
    /// when it fails.
    /// </summary>
    AudioClip GetClip(string _str)
    {

        AudioClip _TempClip = null;
        if (BGM_Library.Count > 0)
        {
            for (int i = 0; i < BGM_Library.Count; ++i)
            {
                if (BGM_Library[i].name == _str)
                {
                    _TempClip = BGM_Library[i];
                    break;
                }
            }
        }
        if (_TempClip == null)
        {
            _TempClip = Resources.Load<AudioClip>("Audio/BGM/" + _str);
            if (_TempClip != null)
                BGM_Library.Add(_TempClip);
        }
        if (_TempClip == null)
            Debug.LogError("找不到背景音樂：" + _str);
        return _TempClip;
    }
}
