/*
 * Plays a short burst on a sprite: it grows and shifts colour, then deactivates itself so
 * BoomEffectControl can reuse it.
 */
using UnityEngine;

public class BoomEffect : MonoBehaviour {
    public SpriteRenderer r;
    public Color StartColor;
    public Color EndColor;
    float Timer;

    public void Init()
    {
        Timer = 0;
        r.color = new Color(1, 1, 1, 1);
        this.transform.localScale = new Vector3(1, 1, 1);
        gameObject.SetActive(true);
    }

    public void Update()
    {
        // Timer rises by 2 per second, so the burst lasts half a second. At 0.25 s, Timer is 0.5
        // and the scale is 2.
        Timer +=Time.deltaTime*2;
        r.color = Color.Lerp(StartColor, EndColor, Timer);

        this.transform.localScale= Vector3.Lerp(new Vector3(1, 1, 1), new Vector3(3, 3, 3), Timer) ;
        if (Timer >= 1)
        {
            gameObject.SetActive(false);
        }
    }
}
