using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 開始計時: pauses the player and counts three seconds down on Timer_txt, then lets the player
/// play. A play scene starts with it.
/// </summary>
public class StartTimer : MonoBehaviour
{
    public PlayerControl Player_Control;
    public Text Timer_txt;
    private float Timer;

    private void Start()
    {
        StartPlayTimer();
    }

    public void StartPlayTimer()
    {
        Player_Control.Pause();
        Timer = 3;
        Timer_txt.text = "3";
        Timer_txt.gameObject.SetActive(true);
        enabled = true;
    }

    private void Update()
    {
        Timer -= Time.deltaTime;
        Timer_txt.text = Mathf.CeilToInt(Timer).ToString();
        if (Timer <= 0)
        {
            Timer_txt.gameObject.SetActive(false);
            enabled = false;
            Player_Control.Play();
        }
    }
}
