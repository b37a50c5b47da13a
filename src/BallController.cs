/*
 * Spawns balls and handles their pause state. push_the_ball launches a random ball prefab from one
 * of two sides, or the next pre-placed tutorial ball. After a 2 to 4 second countdown in Update,
 * Fall_ball_now lets that ball drop through this object's collider. Ball_change_now reorders the
 * prefab list in step with the buckets. PauseTheGame and PausedRelease freeze and restore every
 * ball in ballsInGame, together with the Timer_CS and TimerCount timers.
 */
using System.Collections.Generic;
using Scripts.Controler_CS;
using UnityEngine;

public class BallController : MonoBehaviour
{
    public static BallController ball_ins=null;

    /// <summary>
    /// Only the first four entries are spawned; index 4 is the spare that Ball_change_now swaps in,
    /// so the list needs at least five.
    /// </summary>
    public List<GameObject> balls;
    public List<GameObject> ballsInGame;
    public List<Vector2> balls_velocity;
    public List<float> balls_Angularvelocity;
    public Transform [] sides;
    private bool  fall_status = false;
    private float time_start;
    private int selected_side;
    private GameObject selected_ball;
    public Timer_CS time_call;
    [Header("Tutorial")]
    [SerializeField]
    private bool Tutorial_bool=false;
    public GameObject[] Ball_For_Tutorails;
    private int ball_count;
    public static BallController Instance
    {
        get { return ball_ins; }
    }

    private void Awake()
    {
        // The first instance wins; later ones leave the static reference unchanged.
        if (ball_ins == null)
        {
            ball_ins = this;
        }

        ball_count = 0;
    }

    void Start()
    {
       time_call = GameObject.Find("TimeManager").GetComponent<Timer_CS>();
    }
    
    void Update()
    {
        if (fall_status == true)
        {
            time_start -= Time.deltaTime;
            if (time_start <= 0)
            {
                fall_status = false;
                Fall_ball_now();
            }
        }
    }

    public void push_the_ball()
    {
        if (Tutorial_bool == false)
        {
            selected_side = Random.Range(0, 2);
            // Side 0 is pushed along this object's right and side 1 against it, so the ball
            // travels across from whichever side it starts at.
            selected_ball = Instantiate(balls[Random.Range(0, 4)], sides[selected_side].position, this.transform.rotation);
            if (selected_side == 0)
            {
                selected_ball.GetComponent<Rigidbody2D>().AddForce(this.transform.right * Random.Range(40f, 105f));
            }
            else
            {
                selected_ball.GetComponent<Rigidbody2D>().AddForce(-this.transform.right * Random.Range(40f, 105f));
            }

            selected_ball.GetComponent<Rigidbody2D>().WakeUp();
            ballsInGame.Add(selected_ball);
            // The range is integer, so the drop delay is 2, 3 or 4 seconds.
            time_start = Random.Range(2, 5);
            fall_status = true;
        }
        else
        {
            if (ball_count < Ball_For_Tutorails.Length)
            {
                TimerCount.Instance.timer_play = false;
                
                selected_ball = Ball_For_Tutorails[ball_count];
                
                ball_count++;
                selected_ball.GetComponent<Rigidbody2D>().WakeUp();
                ballsInGame.Add(selected_ball);
                time_start = Random.Range(2, 5);
                fall_status = true;
            }
        }
    }

    public void Fall_ball_now()
    {
        // Acts only on the most recently pushed ball; a new push replaces selected_ball and
        // restarts the countdown.
        Physics2D.IgnoreCollision(selected_ball.GetComponent<Collider2D>(),GetComponent<Collider2D>()); 
    }

    public void Ball_change_now(int index_no)
    {
        // Swaps the prefab at index_no with the spare at index 4 and moves the old one to the end:
        // [A,B,C,D,E] with index 1 becomes [A,E,C,D,B].
        GameObject holder = balls[index_no];
        balls[index_no] = balls[4];
        balls.RemoveAt(4);
        balls.Add(holder);
    }  
    

    public void PauseTheGame()
    {
        // Velocities are saved in the order of the non-null balls in ballsInGame. PausedRelease
        // reads them back in that same order, so the list must not change between the two calls.
        balls_velocity.Clear();
        balls_Angularvelocity.Clear();
        TimerCount.Instance.timer_play = false;
        time_call.pause_time();
        foreach (GameObject ball in ballsInGame)
        {

            if (ball != null)
            {
                ball.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
                balls_velocity.Add(ball.GetComponent<Rigidbody2D>().velocity);
                balls_Angularvelocity.Add(ball.GetComponent<Rigidbody2D>().angularVelocity);
                ball.GetComponent<Rigidbody2D>().Sleep();
            }
        }
    }

    public void PausedRelease()
    {
        TimerCount.Instance.timer_play = true;
        time_call.pause_release_time();
        // i counts only non-null balls, matching how the lists were filled at pause time.
        int i = 0;
        foreach (GameObject ball in ballsInGame)
        {
            if (ball != null)
            {
                ball.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
                // The saved velocities are given back as they were, so the motion carries on.
                ball.GetComponent<Rigidbody2D>().velocity = balls_velocity[i];
                ball.GetComponent<Rigidbody2D>().angularVelocity = balls_Angularvelocity[i];
                ball.GetComponent<Rigidbody2D>().WakeUp();
                i++;
            }
        }
    }
}
