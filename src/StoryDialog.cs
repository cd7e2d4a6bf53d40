/*
 * Types a list of story lines into a TextMesh one character at a time. StoryStart stores the list
 * and jumps to entry 0; GetNextStory pre-wraps that entry into Target_Str. Update then appends
 * characters from Target_Str to Currnet_Str while Str_Index moves forward. Skip either completes
 * the current line or moves to the next entry.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text; //編碼改變

public class StoryDialog : DialogClass
{
    #region 變數
    public GameObject NextPoint;
    /// <summary>
    /// Index is the current entry in StoryList. Str_Index counts how many characters of Target_Str
    /// are already shown, and reaching Target_Str.Length marks the line as complete.
    /// </summary>
    private int Index;
    private int Str_Index;
    public TextMesh Txt;
    private float timer;
    /// <summary>
    /// Seconds per character. Because timer resets to 0 instead of subtracting, at most one
    /// character appears per frame; at 60 fps that is one every second frame, about 30 per second.
    /// </summary>
    private float speed = 0.025f; //打字速度
    public string Target_Str;
    public string Currnet_Str;
    #endregion

    public override void StoryStart(List<StoryData> _Data)
    {
        StoryList = _Data;
        StoryJumpTo(0);
        Txt.gameObject.SetActive(true);
        NextPoint.gameObject.SetActive(false);
    }

    public void Update()
    {
        timer += Time.deltaTime;
        // timer keeps growing while nothing is typed, so the first character of a new line appears
        // on the next frame.
        if(timer >= speed && Str_Index < Target_Str.Length)
        {
            Currnet_Str += Target_Str[Str_Index];
            Txt.text = Currnet_Str;
            Str_Index++;
            timer = 0.0f;
        }
    }

    /// <summary>
    /// 將文字隱藏
    /// </summary>
    public override void Hide()
    {
        Txt.gameObject.SetActive(false);
        Txt.text = string.Empty;
    }

    /// <summary>
    /// 將文字顯示
    /// </summary>
    public override void show()
    {
        Txt.gameObject.SetActive(true);
    }

    /// <summary>
    /// 將於結結果整段文字跳出
    /// </summary>
    public override void Skip()
    {
        //如果Index放大於StoryList的數量 表示劇情結束
        if(Index >= StoryList.Count - 1 && Str_Index >= Target_Str.Length)
        {
           // Count - 1 is the last entry, so a Skip on it, once its line is complete, hides the
           // text instead of advancing.
           // With an empty list this is -1 and Skip always returns here.
           print("劇情已結束");
           Txt.gameObject.SetActive(false);
           return;
        }

        if(Str_Index < Target_Str.Length)
        {
            // Setting Str_Index to the full length makes Update stop typing and makes the next
            // Skip advance.
            Txt.text = Target_Str;
            Str_Index = Target_Str.Length;
        }
        else
        {
            Index++;
            StoryJumpTo(Index);
        }
    }

    /// <summary>
    /// 轉跳劇情
    /// </summary>
    /// <param name="_Index">索引值</param>
    public void StoryJumpTo(int _Index)
    {
        NextPoint.SetActive(false);
        Index = _Index;
        Str_Index = 0;
        GetNextStory();
    }


    #region 取得編碼換行
    private void GetNextStory()
    {
        Currnet_Str = string.Empty;
        string Wrapped_Str = string.Empty;
        string Row_Str =string.Empty;

        // Index must be within StoryList, or this indexer throws.
        Target_Str = StoryList[Index].Info;

        for(int i = 0; i < Target_Str.Length; i++)
        {
            Wrapped_Str += Target_Str[i];
            Row_Str += Target_Str[i];
            // Row width is measured in UTF-8 bytes: ASCII characters count 1 and CJK characters 3,
            // so 12 CJK characters reach 36 and get a break. The break follows the character that
            // reaches 36, so a row can run to 38 bytes, for example 35 ASCII bytes plus one CJK
            // character.
            byte[] Row_Bytes = Encoding.UTF8.GetBytes(Row_Str);

            //超過36個字符
            if(Row_Bytes.Length >= 36)
            {
                Wrapped_Str += "\n";
                Row_Str = string.Empty;
            }
        }

        Target_Str = Wrapped_Str;
    }
    #endregion
}
