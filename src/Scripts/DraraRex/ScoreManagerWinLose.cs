/*
 * Scores a match and runs the end-of-round flow. Start resets the shared SetGetStore values to a
 * 500-point target, a score of 0 and five lives. scoreUpdate and scoreUpdate_nagative add or
 * subtract a ball's value, move a fill image and may end the round. Losing every life or falling
 * to -80 pauses play through BallController and opens a ten-second countdown. When that countdown
 * runs out, Open_WinorLosePanel shows an ad and the win or lose panel, and a win also banks the
 * score and unlocks the next level. GiveTheGiftToContinue grants extra time, lives or a score
 * reset.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Scripts.Controler_CS;
using Scripts.StoreAndRetrive;
using Scripts.DraraRex;
using Scripts.UICtrl;

namespace Scripts.DraraRex {
    public class ScoreManagerWinLose : MonoBehaviour {

        /// <summary>
        /// Awake and Start both assign this.
        /// </summary>
        public static ScoreManagerWinLose scwl_ins = null;
        public static ScoreManagerWinLose Instance {
            get { return scwl_ins; }
        }

        void Awake () {
            scwl_ins = this;
        }

        /// <summary>
        /// Ball names must match these keys exactly; an unknown name makes the indexer throw
        /// KeyNotFoundException.
        /// </summary>
        Dictionary<string, int> ball_value = new Dictionary<string, int> () {
            { "redball", 50},
                { "greenball", 40},
                { "blueball", 30},
                { "yellowball", 20},
                { "pinkball", 10},
                { "cyanball", 60},
                { "GoldCoin", 5}
        };
        public Image score_coin;
        public Text score_txt;
        public Animator coinCollect;

        float score;
        float win_score;

        public ParticleSystem stars_ani;
        public Timer_CS t_call;

        public Scense_Manager sm_call;
        public List<string> levels;

        [Header ("WinPanelAndLosePanel")]
        public GameObject Count_down_panel;
        public GameObject WinorLosePanel;
        public GameObject Continue_Panel;
        public Text GiftText;

        public Text Life_left;

        /// <summary>
        /// Seconds left on the countdown. Open_CountDown_Panel sets it to 10, and Update counts it
        /// down while timer_play is set.
        /// </summary>
        float start_time = 1f;
        float count_no;
        public Text count_txt;

        public bool timer_play;
        public bool Toutorial_ennabled;

        // Use this for initialization
        void Start () {
            // These objects are found by these exact names.
            sm_call = GameObject.Find ("SceneManger").GetComponent<Scense_Manager> ();
            t_call = GameObject.Find ("TimeManager").GetComponent<Timer_CS> ();

            SetGetStore.match_point = 500f;
            SetGetStore.match_score = 0;
            SetGetStore.Ball_crash_count = 5;
            Life_left.text = SetGetStore.Ball_crash_count.ToString ();
            // 500 / 100 * 75 gives a win threshold of 375.
            win_score = ((SetGetStore.match_point / 100) * 75);
            scwl_ins = this;
        }

        // Update is called once per frame
        void Update () {
            if (timer_play) {
                start_time -= Time.deltaTime;

                // Mathf.Round keeps 0 on the display until start_time drops below -0.5, so the
                // panel closes after about 10.5 seconds.
                count_no = Mathf.Round (start_time);
                if (count_no < 0) {
                    timer_play = false;
                    Open_WinorLosePanel ();
                } else {
                    count_txt.text = "" + count_no;
                }
            }
        }

        public void scoreUpdate (string ball_name) {

            score = ball_value[ball_name];

            SetGetStore.match_score += (int) score;
            Debug.Log ("vall" + (score / SetGetStore.match_point));

            if (SetGetStore.match_score > 0) {
                // Each value is divided by the 500 target, so a redball worth 50 adds 0.1 of fill.
                score_coin.fillAmount += (score / SetGetStore.match_point);
            }

            // Stars play only when the fill lands in this narrow band, for example at 350 points,
            // where the fill is 0.7.
            if (score_coin.fillAmount >= 0.7 && score_coin.fillAmount <= 0.75) {
                stars_ani.Play ();
            }

            score_txt.text = "" + SetGetStore.match_score;

            // A tutorial round ends at 70 points; a normal round ends on reaching match_point.
            if (Toutorial_ennabled) {
                if (SetGetStore.match_score >= 70) {
                    Open_WinorLosePanel ();
                }
            } else {
                if (SetGetStore.match_score >= SetGetStore.match_point) {
                    Open_WinorLosePanel ();
                }
            }

        }

        public void scoreUpdate_nagative (string ball_name) {
            score = ball_value[ball_name];

            SetGetStore.match_score -= (int) score;
            Debug.Log ("vall" + (score / SetGetStore.match_point));
            // The fill goes down even when the score is already negative, and Image holds it at 0.
            score_coin.fillAmount -= (score / SetGetStore.match_point);
            score_txt.text = "" + SetGetStore.match_score;

            // The round pauses and the countdown opens once penalties bring the score to -80.
            if (SetGetStore.match_score <= -80) {
                BallController.Instance.PauseTheGame ();
                Open_CountDown_Panel ();
            }
        }

        public void Play_coin_collect () {
            AudioManager.Instance.Coin_Collection_Play ();
            // Played from its start, so a collect during the last one shows again.
            coinCollect.Play ("CoinCollect", -1, 0f);
        }

        public void Ball_Crashed () {
            // Starting from 5, the fifth crash reaches 0 and pauses the game.
            SetGetStore.Ball_crash_count -= 1;
            Life_left.text = SetGetStore.Ball_crash_count.ToString ();
            if (SetGetStore.Ball_crash_count <= 0) {
                BallController.Instance.PauseTheGame ();
                Open_CountDown_Panel ();
            }

        }

        public void Open_CountDown_Panel () {
            Count_down_panel.SetActive (true);
            start_time = 10f;
            timer_play = true;
        }

        public void Close_CountDown_Panel () {
            timer_play = false;
            Open_WinorLosePanel ();
        }

        public void Continue_Countdown_close () {
            timer_play = false;
            Count_down_panel.SetActive (false);
        }

        public void ContinuePlaying () {
            BallController.Instance.PausedRelease ();
            Continue_Panel.SetActive (false);
        }

        public void Open_WinorLosePanel () {
            Count_down_panel.SetActive (false);
            // The win threshold is win_score, 375 at the usual 500; the tutorial's is its 70 points.
            if (SetGetStore.match_score >= (Toutorial_ennabled ? 70 : win_score)) {

                Admob_cs.Instance.ShowInterstitial ();
                WiningPanel.Instance.startWin ();

                // Replaying a level already won adds a flat 100. A first win adds the match score
                // and writes the completion key that LevelUISetUP reads.
                if (PlayerPrefs.GetString ("Score" + SetGetStore.current_level_name).Equals ("" + SetGetStore.current_level_name)) {
                    SetGetStore.total_score += 100;
                } else {
                    SetGetStore.total_score += SetGetStore.match_score;
                    PlayerPrefs.SetString ("Score" + SetGetStore.current_level_name, "" + SetGetStore.current_level_name);
                }

                UnlockTheNextLevel ();
            } else {
                Admob_cs.Instance.ShowInterstitial ();
                WiningPanel.Instance.startLose ();
            }
            Debug.Log ("win Are Lose Message Here");
        }

        public void GiveTheGiftToContinue () {
            Continue_Countdown_close ();
            // Grants one gift per call, checked in the order time, then lives, then score. If none
            // applies, only the panels change.
            if (t_call.GetTimeRemains () < 1f) {
                t_call.SetTime_Remain ();
                GiftText.text = "+2:40 Timing";
            } else if (SetGetStore.Ball_crash_count <= 0) {
                SetGetStore.Ball_crash_count = 3;
                Life_left.text = SetGetStore.Ball_crash_count.ToString ();
                GiftText.text = "+3 Life";
            } else if (SetGetStore.match_score < 0) {
                SetGetStore.match_score = 0;
                score_txt.text = "" + SetGetStore.match_score;
                score_coin.fillAmount = 0;
                GiftText.text = "Score Set To 0";
            }
            Continue_Panel.SetActive (true);
        }

        public void Cointinue_ads () {
            Admob_cs.Instance.ShowRewardBasedVideo ();
        }

        public void UnlockTheNextLevel () {
            int totalCount = levels.Count;
            // IndexOf gives -1 for a name not in levels, and then the first entry is the one
            // unlocked.
            int current_level = levels.IndexOf (SetGetStore.current_level_name);
            Debug.Log ("total Count:" + totalCount + " current_level:" + current_level);
            if (current_level != (totalCount - 1)) {
                PlayerPrefs.SetString ("unlock" + levels[current_level + 1], "" + levels[(current_level + 1)]);
                // Stores the list index that LevelUIManager uses as a card index; winning index 0
                // stores 1 and unlocks levels[1].
                PlayerPrefs.SetInt ("current_Level", (current_level + 1));
            }

        }

        public void PlayNextLevel () {
            int totalCount = levels.Count;
            int current_level = levels.IndexOf (SetGetStore.current_level_name);
            // On the last level in the list nothing loads.
            if (current_level != (totalCount - 1)) {
                SetGetStore.current_level_name = levels[current_level + 1];
                sm_call.LoadScense ();
            }
        }
    }
}
