/*
 * Rotates needles in response to touches while TimerCount's timer_play flag is set. Only a touch
 * in its Began phase is used, and it is raycast into 2D physics. A hit on a roller rotates every
 * needle-tagged Transform under it, and a hit on a needle rotates only that needle. Rotate_needle
 * plays the click sound, turns the needle a quarter turn and moves the shared particle effect to
 * it before restarting the effect.
 */
using UnityEngine;

public class GamePlayScript : MonoBehaviour {
    Transform needle_obj, click_obj;
    public GameObject click_part;

    void Start () {
        Debug.Log ("GamePlayScript Initiated");
    }

    void Update () {
        if (TimerCount.Instance.timer_play) {
            if (Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Began) {
                Vector2 touchpos = Camera.main.ScreenToWorldPoint (Input.GetTouch (0).position);
                // A ray with zero direction returns the collider lying under the touch point.
                RaycastHit2D hit = Physics2D.Raycast (touchpos, Vector2.zero);
                if (hit.collider != null) {
                    if (hit.collider.tag == "point_roller") {
                        click_obj = GameObject.Find (hit.collider.name).GetComponent<Transform> ();
                        // GetComponentsInChildren includes the roller's own Transform, and the tag
                        // check filters it out.
                        Transform[] child = click_obj.GetComponentsInChildren<Transform> ();
                        foreach (Transform item in child) {
                            if (item.tag == "inner_needle" && item != null) {
                                Rotate_needle (item.name);
                            }
                        }
                    } else if (hit.collider.tag == "inner_needle") {
                        Rotate_needle (hit.collider.name);
                    }
                }
            }
        }
    }

    void Rotate_needle (string collidername) {
        AudioManager.Instance.Click_Play ();
        Debug.Log ("Name Of the Object:" + collidername);
        // The needle is looked up again by its name, so that name has to identify an active
        // object.
        needle_obj = GameObject.Find (collidername).GetComponent<Transform> ();
        needle_obj.Rotate (0, 0, 90);
        click_part.GetComponent<Transform> ().position = needle_obj.position;
        ParticleSystem click_particles = click_part.GetComponent<ParticleSystem> ();
        if (click_particles.isPlaying) {
            click_particles.Stop ();
        }
        click_particles.Play ();
    }
}
