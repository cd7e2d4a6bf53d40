/*
 * Animates one flying piece of a box: it spins 5 degrees per frame while moving from its start
 * toward x = Dir and slightly down, then hides itself for reuse by BoxEffectControl.
 */
using UnityEngine;

public class BoxEffect : MonoBehaviour
{

    public SpriteRenderer Img;
    public float Timer;
    public int Dir;
    Vector3 Pos;
    // Use this for initialization
    void Start()
    {

    }

    public void Init(Sprite _Img, Vector3 _Pos, int _Dir)
    {
        // Dir becomes an x target, so -1 flies to x = -5 and 1 flies to x = 5.
        Dir = _Dir * 5;
        Timer = 0;
        Pos =_Pos;
        Img.sprite = _Img;
        transform.eulerAngles = new Vector3(0, 0, 0);
        gameObject.SetActive(true);
        gameObject.transform.position =Pos;
    }
    // Update is called once per frame
    void Update()
    {
        Timer += Time.deltaTime * 2.5f;
        transform.eulerAngles += new Vector3(0, 0, 5);
        transform.position = Vector3.Lerp(new Vector3(Pos.x, Pos.y+0.01f, -1.5f), new Vector3(Dir, Pos.y -0.25f, -1.5f), Timer);
        // Timer rises by 2.5 per second, so the piece hides after 0.3 s, three quarters of the way
        // along its path.
        if (Timer >= 0.75f)
        {
            gameObject.SetActive(false);
        }

    }
}
