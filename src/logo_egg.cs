/*
 * Bobs an egg image up from local y 0 to 13 and back down, then stops; end_up instead raises it
 * after 0.75 seconds and leaves it at the top. Update drives both legs, and down is chained from
 * Update when the rise finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class logo_egg : MonoBehaviour
{
    public Image img;
    public Sprite[] egg_img;
    /// <summary>
    /// Each leg takes 1/speed seconds, 0.2 s at the default 5.
    /// </summary>
    public float speed = 5;

    Vector3 startpos;
    Vector3 endpos;

    float timer;

    bool isdown;
    bool isend;
    
    void Start()
    {
     
    }

    // Update is called once per frame
    public void Update()
    {
        timer += Time.deltaTime * speed;

        transform.localPosition = Vector3.Lerp(startpos, endpos, timer);

        if (timer >= 1) {

            if (isdown)
            {
                isdown = false;
                this.enabled = false;
            }
            else {
                isdown = true;
                // After end_up the rise chains no descent; the next frame sees isdown and
                // disables.
                if (!isend) {
                    down();
                }
            }
        }
    }

    public void up() {
        isdown = false;
        startpos = new Vector3(transform.localPosition.x, 0, 0);
        endpos = new Vector3(transform.localPosition.x, 13f, 0);
        timer = 0;
        this.enabled = true;
    }

    public void end_up()
    {
        StartCoroutine(Delayup());
    }

    IEnumerator Delayup()
    {
        yield return new WaitForSeconds(0.75f);
        // isend is never cleared, so any later up also stops at the top.
        isend = true;
        isdown = false;
        startpos = new Vector3(transform.localPosition.x, 0, 0);
        endpos = new Vector3(transform.localPosition.x, 13f, 0);
        timer = 0;
        this.enabled = true;
    }

    public void down()
    {
        isdown = true;
        startpos = new Vector3(transform.localPosition.x, 13f, 0);
        endpos = new Vector3(transform.localPosition.x, 0, 0);
        timer = 0;
    }

    public void setEgg(int _index) {
        img.sprite = egg_img[_index];
    }
}
