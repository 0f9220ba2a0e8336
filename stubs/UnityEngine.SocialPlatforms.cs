// Stand-in for UnityEngine.SocialPlatforms and UnityEngine.Social: the active platform is the one
// Google Play Games activates (GooglePlayGames.cs), with one local player.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
    }

    public interface IScore
    {
        string userID { get; }
        long value { get; }
        int rank { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback);
        void ShowLeaderboardUI();
    }
}

namespace UnityEngine
{
    public static class Social
    {
        /// <summary>
        /// This field stays null until PlayGamesPlatform.Activate runs, so the calls below throw
        /// before that, whereas Unity's own Social.Active falls back to a default platform.
        /// </summary>
        internal static SocialPlatforms.ISocialPlatform Active;
        public static SocialPlatforms.ILocalUser localUser => Active.localUser;
        public static void LoadUsers(string[] userIDs, Action<SocialPlatforms.IUserProfile[]> callback) { Active.LoadUsers(userIDs, callback); }
        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
    }
}
