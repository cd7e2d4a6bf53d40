/*
 * Manages a stack of pooled BoxClass objects. It builds 20 at start, keeps them sorted by ID with
 * LastBox and NextBox links, and treats the first box in that order as Target. The removal methods
 * collect Target and, for matches, the run of same-Type neighbours around it. After a short
 * coroutine delay, each removed box is recycled back into the stack through SpawnBox. The boxes
 * above the gap are parented to GroupA, which FixedUpdate slides down to its resting height, and
 * the boxes below go to GroupB. In story mode, a box whose ID equals the current LockLevel entry
 * is locked, and the last entry marks the stack as over.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BoxControl : MonoBehaviour
{
    public bool IsOver;
    public bool IsStory;
    public bool IsDrop;
    /// <summary>
    /// Drop progress, from 0 to 1.
    /// </summary>
    float Timer;
    public GameObject BoxPrefabs;
    public BoxClass Target;
    /// <summary>
    /// The next number handed to NewBox. It rises by one for every new or recycled box.
    /// </summary>
    int Num;
    public int Level;
    public int BestLevel;
    public LevelEffect Level_txt;

    public List<BoxClass> Box_List = new List<BoxClass>();
    public List<BoxClass> Target_List = new List<BoxClass>();
    public BoxClass NextBox;
    public BoxClass LastBox;
    public float BoxHeight = 0.45f;
    public float FloorHeight = -3.21f;
    int Score = 50;
    int[] TempList = new int[] { 0, 1, 1, 0, 2, 0, 0, 2, 0, 0, 1, 0, 1, 0, 2, 0, 1, 0, 0, 2, 0, 2 };
    public Transform GroupA;
    public Transform GroupB;
    Vector3 StartPos;
    Vector3 EndPos;
    SEControl SE_Control;
    int LastSideType;
    /// <summary>
    /// IDs that story mode checks in order for locks. The last entry is the end box, and
    /// ResetBoxList hides boxes whose ID is above it.
    /// </summary>
    public int[] LockLevel = new int[] { 30, 200, 300, 400, 500, 999999999 };
    public PlayerControl Player_Control;
    BoomEffectControl BoomEffect_Control;

    /// <summary>
    /// Index into LockLevel of the next lock to apply.
    /// </summary>
    public int BoxLevel;//盒子等級
    public int PlayerLevel;//玩家等級


    public void Start()
    {
        BestLevel = PlayerPrefs.GetInt("BestLevel");
       

        if (!IsStory)
        {
            Player_Control.SetEndlessSkin();
        }
        else
        {
            Player_Control.ResetSkin();
        }
        Init();
    }


    public void FixedUpdate()
    {
        if (IsDrop && Timer < 1)
        {
            // FixedUpdate reads the fixed step as deltaTime. With a 0.02 s step, Timer goes 0.3,
            // 0.6, 0.9, 1.2, and Slerp clamps the last value, so the group lands exactly on EndPos
            // on the fourth step.
            Timer += Time.deltaTime * 15;

            if (NextBox == null)
            {
                print("NextBox==null");
                return;
            }
            if (NextBox.LastBox != null)
            {
                // EndPos is recomputed each step, so the group lands BoxHeight above whatever box
                // is now below NextBox, or on the floor if there is none.
                EndPos = NextBox.LastBox.transform.position + new Vector3(0, BoxHeight, 0);
            }
            else
            {
                EndPos = new Vector3(0, FloorHeight, 0);
            }
            GroupA.transform.position = Vector3.Slerp(StartPos, EndPos, Timer);

            if (Timer >= 1)
            {

                // After landing, the list is re-sorted and Target is reassigned before new input
                // is handled.
                SortOut();
                SetTargetBox();
                IsDrop = false;
            }
        }
    }

    public void Init()
    {
        SE_Control = FindObjectOfType<SEControl>();
        BoomEffect_Control = FindObjectOfType<BoomEffectControl>();
        for (int i = 0; i < 20; ++i)
        {
            // Num is read before GetBox increments it, so when it starts at 0 the box for i sits
            // at FloorHeight + i × BoxHeight. For example, i = 2 gives -3.21 + 0.9 = -2.31.
            Vector3 Pos = new Vector3(0, Num * BoxHeight + FloorHeight, 0);

            BoxClass box = GetBox();
            if (i == 0)
            {
                // Only the first box is given type 0 here. Determination sets the others once
                // SortOut has linked them.
                box.SetBox(0);
            }
            box.transform.position = Pos;

        }

        SortOut();
        SetTargetBox();

        // Determination needs each box's LastBox link, so it runs after SortOut. The first box has
        // no LastBox and is skipped.
        for (int i = 0; i < Box_List.Count; ++i)
        {
            if (Box_List[i].LastBox != null)
            {
                Determination(Box_List[i]);
            }
        }

    }
    /// <summary>
    /// Reuses the first inactive box, or instantiates one under this transform and initialises it.
    /// Either way it gets the current Num, and Num is then incremented.
    /// </summary>
    public BoxClass GetBox()
    {
        BoxClass box = null;
        for (int i = 0; i < Box_List.Count; ++i)
        {
            if (Box_List[i].gameObject.activeSelf == false)
            {
                box = Box_List[i];
                break;
            }
        }
        if (box == null)
        {
            GameObject Obj = Instantiate(BoxPrefabs);
            Obj.transform.SetParent(transform);
            box = Obj.GetComponent<BoxClass>();
            box.Init();
            Box_List.Add(box);
        }
        box.NewBox(Num);
        Num++;
        return box;
    }

    /// <summary>
    /// Sorts by ascending ID, then rewrites Index, name, LastBox and NextBox from list position.
    /// NextTest, LastTest and the SetGroup methods index Box_List by Index, so this must run after
    /// any ID change.
    /// </summary>
    public void SortOut()
    {
        Box_List.Sort((BoxClass x, BoxClass y) =>
        {
            if (x.ID > y.ID)
                return 1;
            else if (x.ID == y.ID)
                return 0;
            else
                return -1;

        }
        );
        for (int i = 0; i < Box_List.Count; ++i)
        {
            Box_List[i].Index = i;
            Box_List[i].gameObject.name = "Box_" + i;

            if (i == 0)
            {
                Box_List[i].LastBox = null;
            }
            else
            {
                Box_List[i].LastBox = Box_List[i - 1];
            }

            if (i == Box_List.Count - 1)
            {
                Box_List[i].NextBox = null;
            }
            else
            {
                Box_List[i].NextBox = Box_List[i + 1];
            }
        }
    }

    /// <summary>
    /// Renumbers every box from _Num in the current list order and reassigns types. Determination
    /// here still sees the links from the previous SortOut.
    /// </summary>
    public void ResetBoxList(int _Num)
    {
        Num = _Num;
        for (int i = 0; i < Box_List.Count; ++i)
        {
            Box_List[i].NewBox(Num);
            Num++;

            if (Box_List[i].LastBox != null)
            {
                Determination(Box_List[i]);
            }
        }

        SortOut();
        SetTargetBox();

        // A restart from 0 also resets the levels and re-applies story locks.
        if (_Num == 0)
        {
            Level = 0;
            Level_txt.SetLevel(Level);

            PlayerLevel = 0;
            BoxLevel = 0;
            // Walks the boxes in ID order. Each time an ID equals LockLevel[BoxLevel], that box is
            // locked and BoxLevel advances; on the last entry it becomes the end box instead.
            // Boxes with an ID past the last entry are hidden.
            for (int i = 0; i < Box_List.Count; ++i)
            {
                if (Box_List[i].ID == LockLevel[BoxLevel])
                {
                    if (BoxLevel >= LockLevel.Length - 1)
                    {
                        Box_List[i].SetOver();
                        IsOver = true;
                    }
                    else
                    {
                        Box_List[i].SetLock();
                        ++BoxLevel;
                    }
                }
                else if (Box_List[i].ID > LockLevel[LockLevel.Length - 1])
                {
                    Box_List[i].gameObject.SetActive(false);
                }
            }
        }

    }

    /// <summary>
    /// If the box below has a non-zero Type, that Type is remembered, and this box becomes type 0
    /// when its Type differs. If the box below is type 0, this box takes the opposite side: when
    /// LastSideType is 1 it gets 2, otherwise 1. Story mode skips that second case while
    /// PlayerLevel is 0 or less.
    /// </summary>
    public void Determination(BoxClass _Box)
    {
        if (_Box.LastBox.Type != 0)
        {
            LastSideType = _Box.LastBox.Type;
            if (_Box.LastBox.Type != _Box.Type)
            {
                _Box.SetBox(0);
            }

        }
        else
        {
            if (PlayerLevel <= 0 && IsStory)
            {
                return;
            }

            int Type = LastSideType == 1 ? 2 : 1;
            _Box.SetBox(Type);
        }
    }

    public void SetTargetBox()
    {

        // Requires a non-empty list. After SortOut this is the lowest-ID box.
        Target = Box_List[0];
        Target.gameObject.name = "Target";
    }

    /// <summary>
    /// Recycles a removed box with the next Num. It re-sorts, places the box BoxHeight above its
    /// new LastBox or on the floor, and then sets its type.
    /// </summary>
    public void SpawnBox(BoxClass _Box)
    {
        BoxClass box = _Box;
        box.NewBox(Num);
        Num++;
        SortOut();
        if (box.LastBox != null)
        {
            box.transform.position = box.LastBox.transform.position + new Vector3(0, BoxHeight, 0);
        }
        else
        {
            box.transform.position = new Vector3(0, FloorHeight, 0);
        }

        Determination(box);
        if (IsStory)
        {
            if (IsOver)
            {
                box.gameObject.SetActive(false);
            }
            else
            {
                // BoxLevel advances on both branches, so after the end box nothing more is
                // checked, because IsOver is now true.
                if (box.ID == LockLevel[BoxLevel])
                {
                    if (BoxLevel >= LockLevel.Length - 1)
                    {
                        IsOver = true;
                        box.SetOver();
                        print("Over");
                    }
                    else
                    {
                        box.SetLock();
                    }
                    ++BoxLevel;

                }
            }

        }
    }

    /// <summary>
    /// Removes only Target, raises Level, and in endless mode saves it when it beats BestLevel.
    /// </summary>
    public void RemoveOneTargetBox()
    {
        Target_List.Clear();
        NextBox = Target.NextBox;
        LastBox = Target.LastBox;
        StartCoroutine(DelayBonusRemoveTarget());

        ResetGroup();
        ++Level;
        Level_txt.SetLevel(Level);
        if (!IsStory)
        {
            if (Level > BestLevel)
            {
                PlayerPrefs.SetInt("BestLevel", Level);
            }
        }

    }

    public void RemoveTargetBox()
    {
        Target_List.Clear();
        NextBox = null;
        LastBox = null;
        // The two scans add same-Type neighbours to Target_List, and they set NextBox and LastBox
        // to the first box of a different Type on each side.
        NextTest(Target.Index, Target.Type);
        LastTest(Target.Index, Target.Type);

        print("Target_List.count:" + Target_List.Count);
        // A count above 1 needs two matching neighbours besides Target, so removal needs a run of
        // at least three boxes. Otherwise only Target is removed, using its own links.
        if (Target_List.Count > 1)
        {
            StartCoroutine(DelayRemoveTargetList());
        }
        else
        {
            NextBox = Target.NextBox;
            LastBox = Target.LastBox;
            StartCoroutine(DelayRemoveTarget());
        }
        // ResetGroup runs before the coroutine's 0.01 s wait, so StartPos is taken while the boxes
        // are still in place.
        ResetGroup();
    }
    public void BonusRemoveTargetBox()
    {
        Target_List.Clear();
        NextBox = Target.NextBox;
        LastBox = Target.LastBox;
        StartCoroutine(DelayBonusRemoveTarget());
        ResetGroup();
    }
    /// <summary>
    /// Same scan as RemoveTargetBox. With fewer than two matches nothing is removed, and the drop
    /// flag is cleared.
    /// </summary>
    public void RemoveDropBox()
    {

        Target_List.Clear();
        NextBox = null;
        LastBox = null;
        NextTest(Target.Index, Target.Type);
        LastTest(Target.Index, Target.Type);

        print("Target_List.count:" + Target_List.Count);
        if (Target_List.Count > 1)
        {
            StartCoroutine(DelayRemoveTargetList());
        }
        else
        {
            IsDrop = false;
        }
        ResetGroup();

    }


    IEnumerator DelayRemoveTarget()
    {


        yield return new WaitForSeconds(0.01f);

        // Target is recycled before grouping, so SetGroup_A sees its new Index and takes it into
        // the falling group.
        Target.Remove();
        SpawnBox(Target);

        SetGroup_A();
        SetGroup_B();

        Drop();
    }
    IEnumerator DelayBonusRemoveTarget()
    {


        yield return new WaitForSeconds(0.01f);

        Target.Remove();
        SpawnBox(Target);

        SetGroup_A();
        SetGroup_B();

        Drop();



    }
    IEnumerator DelayRemoveTargetList()
    {
        yield return new WaitForSeconds(0.01f);

        Target.Remove();
        SpawnBox(Target);
        // Each matched neighbour is recycled after Target, in the order the scans added them.
        for (int i = 0; i < Target_List.Count; ++i)
        {
            Target_List[i].Remove();
            SpawnBox(Target_List[i]);
        }

        SetGroup_A();
        SetGroup_B();

        Drop();


    }

    IEnumerator DelayDrop()
    {
        yield return new WaitForSeconds(0.01f);
        Drop();
    }


    /// <summary>
    /// Re-sorts so that indexes include the recycled boxes, then hands the slide to FixedUpdate.
    /// </summary>
    public void Drop()
    {
        SortOut();
        Timer = 0;
        IsDrop = true;
    }
    /// <summary>
    /// Detaches every box from both groups. GroupA moves to NextBox before any reparenting, so the
    /// boxes keep their world positions and the drop starts from there.
    /// </summary>
    public void ResetGroup()
    {
        for (int i = 0; i < Box_List.Count; ++i)
        {
            Box_List[i].transform.SetParent(transform);
        }
        if (NextBox != null)
        {
            GroupA.transform.position = NextBox.transform.position;
            StartPos = NextBox.transform.position;
        }

    }
    public void SetGroup_A()
    {
        if (NextBox == null)
        {
            print("NextBox:" + (NextBox == null));
            return;
        }
        // Everything from NextBox upward falls with GroupA.
        for (int i = NextBox.Index; i < Box_List.Count; ++i)
        {
            Box_List[i].transform.SetParent(GroupA);
        }

    }
    public void SetGroup_B()
    {
        if (LastBox == null)
        {
            return;
        }
        // LastBox and everything below it stay under GroupB.
        for (int i = LastBox.Index; i > -1; --i)
        {
            Box_List[i].transform.SetParent(GroupB);
        }
    }

    /// <summary>
    /// Scans upward recursively while the Type matches. The bound Count - 1 means the last list
    /// entry is never added or chosen as NextBox.
    /// </summary>
    public void NextTest(int _Index, int _Type)
    {

        _Index++;
        if (_Index < Box_List.Count - 1)
        {
            if (Box_List[_Index].Type == _Type)
            {
                Target_List.Add(Box_List[_Index]);
                NextTest(_Index, _Type);
            }
            else
            {
                NextBox = Box_List[_Index];
            }
        }
    }

    /// <summary>
    /// Scans downward recursively while the Type matches, down to index 0. The first different box
    /// becomes LastBox.
    /// </summary>
    public void LastTest(int _Index, int _Type)
    {
        _Index--;
        if (_Index >= 0)
        {
            if (Box_List[_Index].Type == _Type)
            {
                Target_List.Add(Box_List[_Index]);
                LastTest(_Index, _Type);
            }
            else
            {
                LastBox = Box_List[_Index];
            }
        }

    }


}
