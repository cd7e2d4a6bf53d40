/*
 * Fades an Image between transparent and opaque white over one second, then disables itself.
 */
using UnityEngine.UI;
using UnityEngine;

public class logo_fade : MonoBehaviour
{
    public Image img;
    float timer;
        float speed = 1;
     public Color startcolor;
     public Color endcolor;

    void Start()
    {
     
    }

    // Update is called once per frame
    void Update()
    {
        // Lerp uses the timer before it advances, so the last frame sets endcolor explicitly.
        img.color =  Color.Lerp(startcolor, endcolor, timer);

        timer += Time.deltaTime * speed;

        if (timer >= 1) {
            img.color = endcolor;
            this.enabled = false;
        }
    }

    public void fadeIn() {

        // Colours are full white, so any tint on the image is replaced.
        startcolor = new Color(1, 1, 1, 0);
        endcolor = new Color(1,1,1,1);

        timer = 0;
        this.enabled = true;

    }

    public void fadeOut() {

        startcolor = new Color(1, 1, 1, 1);
        endcolor = new Color(1, 1, 1, 0);

        timer = 0;
        this.enabled = true;
    }
}
