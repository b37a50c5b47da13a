/*
 * Counts a level timer down each frame while Timing_status is set and shows it as minutes and
 * seconds. Once one second or less remains, it stops, pauses the balls through BallController and
 * opens the countdown panel. SetTiming starts it, and the pause methods only toggle the flag,
 * keeping the remaining time.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Scripts.Controler_CS
{
    public class Timer_CS : MonoBehaviour
    {
        public float toConvert;
        public bool Timing_status=false;
        public Text timing_txt;
    
        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            if (Timing_status == true)
            {
                if (toConvert > 1)
                {
                    toConvert -= Time.deltaTime;
                    // For example, 125.4 seconds shows as 2:05.
                    timing_txt.text=string.Format("{0:#0}:{1:00}",Mathf.Floor(toConvert/60),Mathf.Floor(toConvert)%60);
                    
                }
                else
                {
                    Timing_status = false;
                    Debug.Log("Time Out");
                    BallController.Instance.PauseTheGame();
                    DraraRex.ScoreManagerWinLose.Instance.Open_CountDown_Panel();
                }
            }
        }
    
        public void SetTiming(float setTime)
        {
            toConvert = setTime;
            Timing_status = true;
        }

        public void pause_time()
        {
            Timing_status = false;
        }

        public void pause_release_time()
        {
            Timing_status = true;
        }

        public float GetTimeRemains()
        {
            return toConvert;
        }

        public void SetTime_Remain()
        {
            // Sets 160 seconds (2:40) without restarting the countdown; SetTiming or
            // pause_release_time is still needed to run it.
            toConvert = 160;
        }
    }
}
