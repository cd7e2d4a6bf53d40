using UnityEngine;

/// <summary>
/// 計時器顯示: the time bar. It runs down while playing and ends the game at zero; each good hit
/// adds AddValue seconds, up to full. TotalTimer counts the seconds played.
/// </summary>
public class TimerDisplay : MonoBehaviour
{
    public PlayerControl Player_Control;
    public Transform Bar;
    public float MaxTime = 10f;
    public float AddValue = 0.3f;
    public float Timer;
    public float TotalTimer;

    private void Awake()
    {
        ResetTimer();
    }

    private void Update()
    {
        Timer -= Time.deltaTime;
        TotalTimer += Time.deltaTime;
        if (Timer <= 0)
        {
            Timer = 0;
            Player_Control.GameOver();
        }
        Bar.localScale = new Vector3(Timer / MaxTime, 1, 1);
    }

    public void AddTime()
    {
        Timer = Mathf.Min(Timer + AddValue, MaxTime);
    }

    public void ResetTimer()
    {
        Timer = MaxTime;
    }

    public void ResetTotalTimer()
    {
        TotalTimer = 0;
    }

    public void Pause()
    {
        enabled = false;
    }

    public void Play()
    {
        enabled = true;
    }
}
