/*
 * Pops a level number, shrinking it from enlarged to normal scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelEffect : MonoBehaviour
{
    public Text Txt;
    float timer;
    void FixedUpdate()
    {
        // At speed 15 the pop lasts about 1/15 second; with a 0.02 s fixed step it ends in four
        // steps.
        timer += Time.deltaTime * 15f;

        transform.localScale = Vector3.Lerp(new Vector3(2.5f,2f,2.5f), new Vector3(1f, 1f, 1f),timer);

        if (timer >= 1f) {
            this.enabled = false;
        }
    }

    public void SetLevel(int _Value)
    {
        Txt.text = _Value.ToString();
        timer = 0;
        this.enabled = true;
    }
}
