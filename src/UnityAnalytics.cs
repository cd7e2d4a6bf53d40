/*
 * Reports game milestones as Unity Analytics custom events. Four methods send only an event name,
 * while OnGameOver adds its three arguments under the keys Level, IsAds and Mode.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

/// <summary>
/// 分析事件: each call sends one Unity Analytics custom event with its values.
/// </summary>
public class UnityAnalytics : MonoBehaviour
{
    public void PlayStoryMode()
    {
        Analytics.CustomEvent("PlayStoryMode");
    }

    public void PlayEndlessMode()
    {
        Analytics.CustomEvent("PlayEndlessMode");
    }

    public void OnGameOver(int _Level, bool _IsAds, string _Mode)
    {
        Analytics.CustomEvent("GameOver", new Dictionary<string, object>
        {
            { "Level", _Level },
            { "IsAds", _IsAds },
            { "Mode", _Mode },
        });
    }

    public void OnStoryOver()
    {
        Analytics.CustomEvent("StoryOver");
    }

    public void OnRemoveAds()
    {
        Analytics.CustomEvent("RemoveAds");
    }
}
