/*
 * Loads six sprite sets from Resources, BoxEffect/0 to BoxEffect/5, and pools BoxEffect objects.
 * GetBoxEffect takes an inactive effect or instantiates one, picks a sprite from the set for the
 * player's current skin, and sends it left or right.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoxEffectControl : MonoBehaviour
{
    public PlayerControl Player_Control;
    public GameObject BoxEffectPrefabs;
    public List<BoxEffect> BoxEffect_List = new List<BoxEffect>();
    public List<BoxEffectData> BoxEffectData_List = new List<BoxEffectData>();
    void Start()
    {
        Init();
    }
    public void Init()
    {
        // The list position is used as Player_Control.SkinIndex, so SkinIndex must be from 0 to 5.
        for (int i = 0; i < 6; ++i)
        {
            BoxEffectData_List.Add(new BoxEffectData());
            BoxEffectData_List[i].Img_Arr = Resources.LoadAll<Sprite>("BoxEffect/" + i);
        }
    }
    public void GetBoxEffect(int _Index, Vector3 _Pos, int _Dir)
    {
        BoxEffect box = null;
        for (int i = 0; i < BoxEffect_List.Count; ++i)
        {
            // There is no break, so the last inactive effect is the one used.
            if (BoxEffect_List[i].gameObject.activeSelf == false)
            {
                box = BoxEffect_List[i];
            }
        }
        if (box == null)
        {
            GameObject Obj = Instantiate(BoxEffectPrefabs);
            box = Obj.GetComponent<BoxEffect>();
            BoxEffect_List.Add(box);
        }

        // 1 flies left (-1), and any other value flies right (1).
        _Dir = _Dir == 1 ? -1 : 1;
        // Index 3 reuses sprite 0, and any other index must exist in the skin's set.
        _Index = _Index == 3 ? 0 : _Index;
        Sprite TempImg = BoxEffectData_List[Player_Control.SkinIndex].Img_Arr[_Index];
        box.Init(TempImg, _Pos, _Dir);
    }
}
[System.Serializable]
public class BoxEffectData
{
    public Sprite[] Img_Arr;
}
