/*
 * Shows floating text above a world object. Text_Animation places the text at the object's screen
 * point, shows the value and starts a timer. Update then lifts the text one unit each frame and
 * fades it for about 0.8 seconds. Afterwards it clears the text and resets its position and colour
 * for the next call.
 */
using UnityEngine;
using UnityEngine.UI;

public class TxtAni : MonoBehaviour {

    bool move_now;
    float start_time;
    [SerializeField]
    GameObject buget;

    Vector2 screen_pos;
    Color32 faded_color = new Color32 (255, 255, 255, 0);
    Color32 shown_color = new Color32 (255, 255, 255, 255);
    void Start () {
        screen_pos = Camera.main.WorldToScreenPoint (buget.GetComponent<Transform> ().position);
        GetComponent<Text> ().text = "";
        GetComponent<Transform> ().position = screen_pos;
    }

    void Update () {
        if (move_now) {
            start_time -= Time.deltaTime;
            // start_time begins at 1 and movement stops at 0.2, which gives about 0.8 seconds. The
            // rise is per frame, so its height depends on frame rate.
            if (start_time > 0.2f) {
                Vector3 new_pos = GetComponent<Transform> ().position;
                new_pos.y += 1;
                GetComponent<Transform> ().position = new_pos;
                // Lerping by deltaTime removes only a fraction of the alpha each frame, so the
                // text is cleared before it fully fades.
                GetComponent<Text> ().color = Color.Lerp (GetComponent<Text> ().color, faded_color, Time.deltaTime);
            } else {
                move_now = false;
                GetComponent<Text> ().text = "";
                GetComponent<Transform> ().position = screen_pos;
                GetComponent<Text> ().color = shown_color;
            }

        }
    }
    public void Text_Animation (string val) {
        // Recomputed on each call, so the text follows the object even if it or the camera has
        // moved.
        screen_pos = Camera.main.WorldToScreenPoint (buget.GetComponent<Transform> ().position);
        GetComponent<Transform> ().position = screen_pos;
        move_now = true;
        start_time = 1f;
        GetComponent<Text> ().color = shown_color;
        GetComponent<Text> ().text = "" + val;
        Debug.Log ("this" + val);
    }
}
