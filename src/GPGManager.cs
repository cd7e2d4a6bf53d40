/*
 * Activates Google Play Games as the Social platform and signs the player in on Start, then
 * reports scores to and shows a single fixed leaderboard.
 */
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using GooglePlayGames.BasicApi.Quests;
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

public class GPGManager : MonoBehaviour
{
    private static System.Action<bool> pg;

    private const string LeaderboardId = "YOUR_LEADERBOARD_ID";

    private void Start()
    {
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = false;
        // Activate must come before Singin so that Social calls are routed to Play Games.
        PlayGamesPlatform.Activate();
        Singin();  
    }

    //登入到Play 遊戲
    public void Singin()
    {
        Social.localUser.Authenticate((bool success) =>
        {
            print("IsSingin:" + success);
        });
    }

    //上傳到排行榜
    public void AddScoreToLeaderboard(int _Score)
    {
        // The callback logs the score whether or not the report succeeded.
        Social.ReportScore(_Score, LeaderboardId, (bool success) =>
        {
            print("分數傳至排行榜:" + _Score);
        });
        
    }

    //顯示排行版
    public void ShowLeaderBoard()
    {
        PlayGamesPlatform.Instance.ShowLeaderboardUI(LeaderboardId);
        print("顯示排行榜");
    }
}
