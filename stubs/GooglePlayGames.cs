// Stand-in of the Play Games service, not the service itself: it signs a local player in and
// keeps the leaderboard scores, achievement progress and incremental steps in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi {

    public class PlayGamesClientConfiguration {
        public class Builder {
            public PlayGamesClientConfiguration Build () {
                return new PlayGamesClientConfiguration ();
            }
        }
    }
}

namespace GooglePlayGames {

    public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
        public static bool DebugLogEnabled;
        public static PlayGamesPlatform Instance { get; private set; }

        public Dictionary<string, long> best_scores = new Dictionary<string, long> ();
        public Dictionary<string, double> progress = new Dictionary<string, double> ();
        public Dictionary<string, int> steps = new Dictionary<string, int> ();

        public bool authenticated { get; private set; }
        public ILocalUser localUser { get { return this; } }

        public static void InitializeInstance (PlayGamesClientConfiguration configuration) {
            Instance = new PlayGamesPlatform ();
        }

        public static PlayGamesPlatform Activate () {
            Social.Active = Instance;
            return Instance;
        }

        /// <summary>
        /// Sign-in always succeeds at once and the callback gets true, unlike the real service,
        /// which can fail or wait on the player.
        /// </summary>
        public void Authenticate (Action<bool> callback) {
            authenticated = true;
            callback (true);
        }

        public void ReportScore (long score, string board, Action<bool> callback) {
            best_scores.TryGetValue (board, out long best);
            best_scores[board] = Math.Max (best, score);
            callback (true);
        }

        public void ReportProgress (string achievementID, double progress, Action<bool> callback) {
            this.progress[achievementID] = progress;
            callback (true);
        }

        public void IncrementAchievement (string achievementID, int steps, Action<bool> callback) {
            this.steps.TryGetValue (achievementID, out int done);
            this.steps[achievementID] = done + steps;
            callback (true);
        }

        /// <summary>
        /// Logs the best scores where the real service opens a leaderboard screen.
        /// </summary>
        public void ShowLeaderboardUI () {
            Debug.Log ("Leaderboard: " + string.Join (", ", best_scores.Select (p => p.Key + " " + p.Value)));
        }

        public void ShowAchievementsUI () {
            Debug.Log ("Achievements: " + string.Join (", ", progress.Select (p => p.Key + " " + p.Value)
                .Concat (steps.Select (p => p.Key + " " + p.Value + " steps"))));
        }
    }
}
