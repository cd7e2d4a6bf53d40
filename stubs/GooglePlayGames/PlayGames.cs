// Stand-in for Google Play Games: no account or server here. Once activated it is the social
// platform; sign-in succeeds for a local player, the best score per leaderboard is kept, and
// showing a leaderboard prints it.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        static PlayGamesPlatform instance;
        readonly Dictionary<string, long> best = new Dictionary<string, long>();
        bool authenticated;

        static PlayGamesPlatform() => World.Resetting += () => instance = null;

        public static bool DebugLogEnabled { get; set; }
        public static PlayGamesPlatform Instance => instance ??= new PlayGamesPlatform();
        public ILocalUser localUser => this;

        public static void InitializeInstance(PlayGamesClientConfiguration configuration) => instance = new PlayGamesPlatform();

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Debug.Log("[Play Games] signed in as the local player");
            callback(true);
        }

        /// <summary>Kept only for a signed-in player, and only when it beats the best.</summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (authenticated && (!best.TryGetValue(board, out long old) || score > old)) best[board] = score;
            callback(authenticated);
        }

        public void ShowLeaderboardUI(string board) =>
            Debug.Log("[Play Games] leaderboard " + board + ": " + (best.TryGetValue(board, out long score) ? "best " + score : "no score"));
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
        }
    }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum SavedGameRequestStatus
    {
        Success,
    }
}

namespace GooglePlayGames.BasicApi.Quests
{
    public enum QuestUiResult
    {
        UserRequestsQuestAcceptance,
    }
}
