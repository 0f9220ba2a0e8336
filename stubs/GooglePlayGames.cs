// Stand-in for Google Play Games (GooglePlayGames, GooglePlayGames.BasicApi): a sign-in service with
// one local player. Scores reported are kept in memory for the session and returned by LoadScores;
// the Show...UI calls print.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        class Player : ILocalUser
        {
            public string userName => "Local Player";
            public string id => "local";
            public bool authenticated { get; set; }
        }

        class Score : IScore
        {
            public string userID { get; set; }
            public long value { get; set; }
            public int rank { get; set; }
        }

        readonly Player player = new Player();
        readonly Dictionary<string, long> scores = new Dictionary<string, long>();

        public static PlayGamesPlatform Instance { get; private set; } = new PlayGamesPlatform();
        public static bool DebugLogEnabled { get; set; }
        public static void InitializeInstance(PlayGamesClientConfiguration configuration) { }
        public static PlayGamesPlatform Activate() { Social.Active = Instance; return Instance; }

        public ILocalUser localUser => player;
        /// <summary>
        /// Sign-in succeeds at once with no prompt, whereas the real Authenticate can fail or show
        /// a sign-in screen.
        /// </summary>
        public void Authenticate(Action<bool> callback, bool silent) { player.authenticated = true; callback(true); }
        public void SignOut() { player.authenticated = false; }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!player.authenticated) { callback(false); return; }
            // A lower score overwrites the stored one here, unlike Play Games leaderboards, which
            // keep the player's best score.
            scores[board] = score;
            callback(true);
        }

        public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection,
            LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
        {
            // Ignores start, rowCount, collection and timeSpan, which the real call uses to choose
            // which rows to return.
            LeaderboardScoreData data = new LeaderboardScoreData { Id = leaderboardId };
            if (scores.TryGetValue(leaderboardId, out long value))
                data.Scores = new IScore[] { new Score { userID = player.id, value = value, rank = 1 } };
            callback(data);
        }

        public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
        {
            callback(userIDs.Where(i => i == player.id).Select(i => (IUserProfile)player).ToArray());
        }

        public void ShowLeaderboardUI() { Console.WriteLine("[Google Play Games: leaderboards]"); }
        public void ShowAchievementsUI() { Console.WriteLine("[Google Play Games: achievements]"); }
    }
}

namespace GooglePlayGames.BasicApi
{
    public enum LeaderboardStart { TopScores, PlayerCentered }
    public enum LeaderboardCollection { Public }
    public enum LeaderboardTimeSpan { AllTime }

    public class LeaderboardScoreData
    {
        public string Id { get; internal set; }
        public IScore[] Scores { get; internal set; } = new IScore[0];
    }

    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public Builder EnableSavedGames() { return this; }
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
        }
    }
}
