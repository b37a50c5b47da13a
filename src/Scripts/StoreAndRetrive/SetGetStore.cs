using UnityEngine;

namespace Scripts.StoreAndRetrive
{
    /// <summary>
    /// Values shared between scenes; the total score is kept in PlayerPrefs so it outlives a
    /// restart.
    /// </summary>
    public static class SetGetStore
    {
        public static string current_level_name;
        public static int match_score;
        public static float match_point;
        public static int Ball_crash_count;
        // 0 means sound on and 1 means muted.
        public static int OnOffAudio;

        public static int total_score
        {
            get { return PlayerPrefs.GetInt("total_score"); }
            set { PlayerPrefs.SetInt("total_score", value); }
        }
    }
}
