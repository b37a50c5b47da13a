using UnityEngine;

/// <summary>
/// Releases a ball every push_time seconds while timer_play is true; pausing and the tutorial
/// switch it off.
/// </summary>
public class TimerCount : MonoBehaviour {

    public static TimerCount tc_ins = null;
    public static TimerCount Instance {
        get { return tc_ins; }
    }

    public bool timer_play = true;
    public float push_time;
    float count_time;

    void Awake () {
        tc_ins = this;
    }

    void Update () {
        if (timer_play) {
            count_time += Time.deltaTime;
            if (count_time >= push_time) {
                count_time = 0;
                BallController.Instance.push_the_ball ();
            }
        }
    }
}
