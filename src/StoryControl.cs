using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// Loads story n from Resources/Story/n.json and starts it on Dialog_Class. StartStory names the
/// story that starts with the scene; -1 starts none.
/// </summary>
public class StoryControl : MonoBehaviour
{
    public DialogClass Dialog_Class;
    public int StartStory = -1;

    private void Start()
    {
        if (StartStory >= 0)
        {
            SetStory(StartStory);
        }
    }

    public void SetStory(int _Index)
    {
        TextAsset Story = Resources.Load<TextAsset>("Story/" + _Index);
        Dialog_Class.StoryStart(JsonMapper.ToObject<List<StoryData>>(Story.text));
    }
}
