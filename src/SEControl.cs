using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays each sound effect once from Resources/Audio/SE, caching the clips by name. Status 0 is on
/// and 1 muted, saved as "SE_Stuats" the way BGMControl keeps the music's.
/// </summary>
public class SEControl : MonoBehaviour
{
    private AudioSource Audio_Source;
    public int Status;
    Dictionary<string, AudioClip> SE_Library = new Dictionary<string, AudioClip>();

    private void Awake()
    {
        Audio_Source = GetComponent<AudioSource>();
        // A missing key reads as 0, so sound is on by default.
        MuteSetting(PlayerPrefs.GetInt("SE_Stuats") == 0);
    }

    public void MuteSetting(bool _bool)
    {
        // The argument means "sound on", so mute is its inverse.
        Audio_Source.mute = !_bool;
        Status = _bool == true ? 0 : 1;
        PlayerPrefs.SetInt("SE_Stuats", Status);
    }

    public void PlayAudio(string _str)
    {
        AudioClip Clip;
        if (!SE_Library.TryGetValue(_str, out Clip))
        {
            Clip = Resources.Load<AudioClip>("Audio/SE/" + _str);
            if (Clip == null)
            {
                Debug.LogError("找不到音效：" + _str);
                return;
            }
            SE_Library.Add(_str, Clip);
        }
        Audio_Source.PlayOneShot(Clip);
    }
}
