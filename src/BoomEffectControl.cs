/*
 * Pools BoomEffect objects. GetEffect reuses an inactive one or instantiates a new one from the
 * prefab, places it at the given point moved along z, and restarts it with Init.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoomEffectControl : MonoBehaviour {
    public GameObject EffectPrefabs;
    public List<BoomEffect> Effect_List = new List<BoomEffect>();

    public void GetEffect(Vector3 _Pos)
    {
        BoomEffect tempEffect = null;
        for(int i=0;i< Effect_List.Count; ++i)
        {
            // The loop has no break, so the last inactive entry in the list is the one reused.
            if(Effect_List[i].gameObject.activeSelf==false)
            {
                tempEffect = Effect_List[i];
            }
        }
        if(tempEffect==null)
        {
            GameObject obj = Instantiate(EffectPrefabs);
            tempEffect = obj.GetComponent<BoomEffect>();
            Effect_List.Add(tempEffect);
        }

        tempEffect.transform.position = _Pos;
        // Moves the burst 1.5 units toward negative z, the same z that BoxEffect uses.
        tempEffect.transform.position += new Vector3(0, 0, -1.5f);

        tempEffect.Init();
    }
}
