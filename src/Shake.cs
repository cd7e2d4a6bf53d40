using UnityEngine;

/// <summary>
/// Trembles the box around its rest place. Init takes the box's place as rest; ShakePlay jitters
/// it for that many seconds, then puts it back once and leaves it alone.
/// </summary>
public class Shake : MonoBehaviour
{
    public float Range = 0.05f;
    Vector3 RestPos;
    float Timer;

    public void Init()
    {
        RestPos = transform.position;
    }

    public void ShakePlay(float _Time)
    {
        Timer = _Time;
    }

    void Update()
    {
        if (Timer <= 0)
        {
            return;
        }
        Timer -= Time.deltaTime;
        transform.position = Timer > 0 ? RestPos + Random.insideUnitSphere * Range : RestPos;
    }
}
