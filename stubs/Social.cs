// Stand-in for the sign-in service behind Unity's Social API: a local player signs in at once,
// reported progress and scores are kept in memory and logged, and the service's screens are only
// logged; not a port of Unity or of any service.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        string userName { get; }
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        class LocalUser : ILocalUser
        {
            public bool authenticated { get; set; }
            public string userName => authenticated ? "Local Player" : "";

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                Debug.Log("Social: signed in as " + userName);
                callback(true);
            }
        }

        static LocalUser user = new LocalUser();

        public static ILocalUser localUser => user;

        /// <summary>Achievement progress reported, by id.</summary>
        public static Dictionary<string, double> Progress { get; } = new Dictionary<string, double>();

        /// <summary>Scores reported, by leaderboard id.</summary>
        public static Dictionary<string, long> Scores { get; } = new Dictionary<string, long>();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Progress[achievementID] = progress;
            Debug.Log("Social: progress " + progress + " reported to " + achievementID);
            callback(true);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Scores[board] = score;
            Debug.Log("Social: score " + score + " reported to " + board);
            callback(true);
        }

        public static void ShowAchievementsUI() => Debug.Log("Social: achievements shown");
        public static void ShowLeaderboardUI() => Debug.Log("Social: leaderboard shown");

        /// <summary>Signs out and forgets what was reported.</summary>
        public static void Reset()
        {
            user = new LocalUser();
            Progress.Clear();
            Scores.Clear();
        }
    }
}
