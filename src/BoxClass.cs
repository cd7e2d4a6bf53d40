/*
 * Holds one box's type, lock health and sprite, choosing the sprite by using Type as an index into
 * sprites loaded from the Box resource folder. Init must run first, because every setter reads the
 * cached renderer and sprite array.
 */
using UnityEngine;

public class BoxClass : MonoBehaviour
{
    public int Hp;
    public bool IsLock;
    public int ID;
    public int Index;
    public int Type;
    public BoxClass NextBox;
    public BoxClass LastBox;
    public Shake m_Shake;
    Sprite[] Box_Image_Arr;
    SpriteRenderer Image;
    BoomEffectControl BoomEffect_Control;
    BoxEffectControl BoxEffect_Control;
    BoxControl Box_Control;
    PlayerControl Player_Control;
    /// <summary>
    /// Caches components and scene controllers. The setters index Box_Image_Arr up to 4, so the
    /// folder needs at least five sprites.
    /// </summary>
    public void Init()
    {
        Image = GetComponentInChildren<SpriteRenderer>();
        Box_Image_Arr = Resources.LoadAll<Sprite>("Box");
        BoomEffect_Control = FindObjectOfType<BoomEffectControl>();
        BoxEffect_Control = FindObjectOfType<BoxEffectControl>();
        Box_Control = FindObjectOfType<BoxControl>();
        Player_Control = FindObjectOfType<PlayerControl>();
        m_Shake = GetComponent<Shake>();
    }

    public void NewBox(int _ID) {
        ID = _ID;
        // Integer Random.Range excludes the max, so Type is 0, 1 or 2.
        Type = Random.Range(0, 3);
        Image.sprite = Box_Image_Arr[Type];
        gameObject.SetActive(true);
        IsLock = false;
    }

    public void SetBox(int _Type) {
        Type = _Type;
        Image.sprite = Box_Image_Arr[Type];
        gameObject.SetActive(true);
        IsLock = false;
    }

    public void SetLock() {
        IsLock = true;
        Type = 3;
        Hp = 5;
        Image.sprite = Box_Image_Arr[Type];
        gameObject.SetActive(true);
    }

    public void SetOver() {
        Type = 4;
        Image.sprite = Box_Image_Arr[Type];
        gameObject.SetActive(true);
    }
    public void Hurt() {
        // Hp still being 5 marks the first hit since SetLock, so the shake is initialised only
        // then.
        if (Hp == 5) {
            m_Shake.Init();
        }
        m_Shake.ShakePlay(0.15f);
        Hp--;
    }
    public void Remove() {
        // Only spawns the effect; the box stays active here.
        BoxEffect_Control.GetBoxEffect(Type, transform.position, Player_Control.Dir);
    }

}
