/*
 * Connects the game to Google Play Games services: on Start it configures and activates the Play
 * Games platform, then signs the local user in one second later. Other code calls the public
 * methods to open the leaderboard or achievements screens, post the stored total score, and unlock
 * score-threshold achievements. The score methods all read the shared static
 * SetGetStore.total_score, so they use whatever value was last stored there. Each achievement
 * unlock also advances one incremental achievement by 5 steps once the unlock call reports back.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using Scripts.StoreAndRetrive;

namespace Scripts
{
    public class AchieveLeader : MonoBehaviour
    {
        static System.Action<bool> OnDisconnect;
        static System.Action<bool> OnReady;
        static System.Action<bool> OnWaiting;

        void Start()
        {
            // Builds a client configuration with no extra options; InitializeInstance must run
            // before Activate so that the activated platform uses this configuration.
            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
            PlayGamesPlatform.InitializeInstance(config);
            PlayGamesPlatform.DebugLogEnabled = true;
            // Activate makes Play Games the implementation behind Unity's Social API, which is why
            // the methods below can call Social and reach Play Games.
            PlayGamesPlatform.Activate();

            // Sign-in is deferred by one second through Invoke, which looks the method up by name,
            // so renaming loginGP would silently stop the sign-in from running.
            Invoke("loginGP", 1);
        }
        void Update()
        {

        }
        public void loginGP()
        {
            Debug.Log("Success");
            // The callback only logs on success and ignores failure; if sign-in fails,
            // Social.localUser.authenticated stays false and leaderBoard posts nothing.
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    Debug.Log("Success");
                }
            });
        }

        public void showLeader()
        {
            Social.ShowLeaderboardUI();
        }

        public void showAchieve()
        {
            Social.ShowAchievementsUI();
        }

        public void leaderBoard()
        {
            // The score is posted only when it is above zero and the user is signed in; otherwise
            // nothing is sent and nothing is logged.
            if (SetGetStore.total_score > 0 && Social.localUser.authenticated)
            {
                // The callback only logs the outcome; a failed report is not retried.
                Social.ReportScore(SetGetStore.total_score, "YOUR_LEADERBOARD_ID", (bool success) =>
                {
                    if (success)
                    {
                        Debug.Log("Update Score Success");
                    }
                    else
                    {
                        Debug.Log("Update Score Fail");
                    }
                });


            }
        }
        /// <summary>
        /// Each threshold check is independent rather than else-if, so a score of 1200 reports both
        /// the 500 and 1000 achievements, and a score of 10000 reports all twenty. Progress 100
        /// marks an achievement fully unlocked. Calling this again re-reports every threshold
        /// already met.
        /// </summary>
        public void updateAchieve()
        {
            if (SetGetStore.total_score >= 500)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_500", 100, (bool success) =>
                {
                    // IncrementAchieve runs whatever success value the callback receives. A score
                    // of 1200 therefore produces two callbacks and adds 10 steps, even if a report
                    // failed, and repeated calls keep adding steps.
                    IncrementAchieve();

                });
            }
            if (SetGetStore.total_score >= 1000)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_1000", 100, (bool success) =>
                {
                    IncrementAchieve();

                });
            }
            if (SetGetStore.total_score >= 1500)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_1500", 100, (bool success) =>
                {
                    IncrementAchieve();

                });
            }
            if (SetGetStore.total_score >= 2000)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_2000", 100, (bool success) =>
                {
                    IncrementAchieve();

                });
            }
            if (SetGetStore.total_score >= 2500)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_2500", 100, (bool success) =>
                {
                    IncrementAchieve();

                });
            }
            if (SetGetStore.total_score >= 3000)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_3000", 100, (bool success) =>
                {
                    IncrementAchieve();

                });
            }
            if (SetGetStore.total_score >= 3500)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_3500", 100, (bool success) =>
                {
                    IncrementAchieve();

                });
            }
            if (SetGetStore.total_score >= 4000)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_4000", 100, (bool success) =>
                {
                    IncrementAchieve();

                });
            }
            if (SetGetStore.total_score >= 4500)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_4500", 100, (bool success) =>
                {
                    IncrementAchieve();

                });
            }
            if (SetGetStore.total_score >= 5000)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_5000", 100, (bool success) =>
                {
                    IncrementAchieve();

                });
            }
            if (SetGetStore.total_score >= 5500)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_5500", 100, (bool success) =>
                {
                    IncrementAchieve();

                });
            }
            if (SetGetStore.total_score >= 6000)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_6000", 100, (bool success) =>
                {
                    IncrementAchieve();

                });
            }
            if (SetGetStore.total_score >= 6500)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_6500", 100, (bool success) =>
                {
                    IncrementAchieve();

                });
            }
            if (SetGetStore.total_score >= 7000)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_7000", 100, (bool success) =>
                {
                    IncrementAchieve();

                });
            }
            if (SetGetStore.total_score >= 7500)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_7500", 100, (bool success) =>
                {
                    IncrementAchieve();

                });
            }
            if (SetGetStore.total_score >= 8000)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_8000", 100, (bool success) =>
                {
                    IncrementAchieve();

                });
            }
            if (SetGetStore.total_score >= 8500)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_8500", 100, (bool success) =>
                {
                    IncrementAchieve();

                });
            }
            if (SetGetStore.total_score >= 9000)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_9000", 100, (bool success) =>
                {
                    IncrementAchieve();

                });
            }
            if (SetGetStore.total_score >= 9500)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_9500", 100, (bool success) =>
                {
                    IncrementAchieve();

                });
            }
            // This is the highest threshold, so scores above 10000 unlock nothing further.
            if (SetGetStore.total_score >= 10000)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_10000", 100, (bool success) =>
                {
                    IncrementAchieve();

                });
            }
        }

        /// <summary>
        /// Advances the incremental achievement by 5 steps through PlayGamesPlatform.Instance
        /// rather than Social, and the empty callback discards the result.
        /// </summary>
        public void IncrementAchieve()
        {
            PlayGamesPlatform.Instance.IncrementAchievement("YOUR_INCREMENTAL_ACHIEVEMENT_ID", 5, (bool success) =>
            {
            });

        }

    }

}
