/*
 * Tutorial form of the needle game. It reads touches like GamePlayScript, but each rotation also
 * moves a guide wall to the next stick listed in stick_names. The round timer is off at Start and
 * is switched on, with the guide image moved away, when the wall reaches its 5th and 11th entries.
 * When the match score first reaches 20, the wall goes back to the last stick used and the timer
 * stops.
 */
using UnityEngine;

public class GamePlaytutorial : MonoBehaviour {

    Transform needle_obj, click_obj;
    public GameObject click_part;
    public string[] stick_names;
    public Transform pos;
    public GameObject[] balls;

    public GameObject tut_wall;
    public Transform tut_wall_pos;

    /// <summary>
    /// Index of the next stick_names entry. It climbs by one per placement and stops at
    /// stick_names.Length.
    /// </summary>
    public int count_wall;
    public GameObject Img_tut_wall;

    /// <summary>
    /// Lets the score-20 step in Update run only once.
    /// </summary>
    bool once_enable;

    void Start () {
        once_enable = true;
        // Places the wall on the first stick after one second, unless a tap has already moved it.
        Invoke ("Change_the_position_wall", 1f);
        Debug.Log ("GamePlayScript Initiated");

        // Balls pass through the guide wall, so it marks a stick without blocking play.
        foreach (GameObject item in balls) {
            Physics2D.IgnoreCollision (item.GetComponent<Collider2D> (), tut_wall.GetComponent<Collider2D> ());
        }

        TimerCount.Instance.timer_play = false;
    }

    void Update () {
        if (Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Began) {
            Vector2 touchpos = Camera.main.ScreenToWorldPoint (Input.GetTouch (0).position);
            RaycastHit2D hit = Physics2D.Raycast (touchpos, Vector2.zero);
            if (hit.collider != null) {
                if (hit.collider.tag == "point_roller") {
                    click_obj = GameObject.Find (hit.collider.name).GetComponent<Transform> ();
                    Transform[] child = click_obj.GetComponentsInChildren<Transform> ();
                    foreach (Transform item in child) {
                        if (item.tag == "inner_needle" && item != null) {
                            Rotate_needle (item.name);
                            // This call sits inside the loop, so a roller with two needle children
                            // moves the wall on by two entries for one tap.
                            Change_the_position_wall ();
                        }
                    }
                } else if (hit.collider.tag == "inner_needle") {
                    Rotate_needle (hit.collider.name);
                    Change_the_position_wall ();
                }
            }
        }

        // match_score is reset to 0 by ScoreManagerWinLose.Start.
        if (Scripts.StoreAndRetrive.SetGetStore.match_score >= 20 && once_enable) {
            once_enable = false;
            Push_the_Ball_enable_wall ();
            TimerCount.Instance.timer_play = false;
        }
    }

    void Rotate_needle (string collidername) {
        AudioManager.Instance.Click_Play ();
        Debug.Log ("Name Of the Object:" + collidername);
        needle_obj = GameObject.Find (collidername).GetComponent<Transform> ();
        needle_obj.Rotate (0, 0, 90);
        click_part.GetComponent<Transform> ().position = needle_obj.position;
        ParticleSystem click_particles = click_part.GetComponent<ParticleSystem> ();
        if (click_particles.isPlaying) {
            click_particles.Stop ();
        }
        click_particles.Play ();
    }

    public void Change_the_position_wall () {
        // Once every name has been used, later taps leave the wall where it is.
        if (count_wall < stick_names.Length) {
            pos = GameObject.Find (stick_names[count_wall]).GetComponent<Transform> ();
            tut_wall_pos.position = new Vector2 (pos.position.x, pos.position.y);

            count_wall++;
            // For example, the fifth placement takes count_wall from 4 to 5, which starts the
            // timer and moves the guide image away. The eleventh placement does the same again.
            if (count_wall == 5) {
                TimerCount.Instance.timer_play = true;
                Push_the_Ball_Disable_wall ();
            } else if (count_wall == 11) {
                TimerCount.Instance.timer_play = true;
                Push_the_Ball_Disable_wall ();
            }
        }
    }

    public void Push_the_Ball_enable_wall () {
        // Goes back to the stick used last. This needs at least one earlier placement, because at
        // count_wall 0 the index would be -1.
        pos = GameObject.Find (stick_names[count_wall - 1]).GetComponent<Transform> ();
        tut_wall_pos.position = new Vector2 (pos.position.x, pos.position.y);
    }

    public void Push_the_Ball_Disable_wall () {
        Img_tut_wall.GetComponent<Transform> ().position = new Vector3 (30f, 0f, 0f);

    }
}
