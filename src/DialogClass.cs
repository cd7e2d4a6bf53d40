/*
 * Unity component base class whose story start, show, hide and skip methods are empty virtual
 * hooks for subclasses.
 */
using System.Collections.Generic;
using UnityEngine;

public class DialogClass : MonoBehaviour
{
    /// <summary>
    /// Public list that none of this class's methods read or set, including StoryStart.
    /// </summary>
    public List<StoryData> StoryList;
    public virtual void StoryStart(List<StoryData> _Data)
    {
    }
    public virtual void Hide()
    {
    }
    public virtual void show()
    {
    }
    public virtual void Skip()
    {
    }
}
