/*
 * Sets up one level card from PlayerPrefs keys built from the card's GameObject name. An unlocked
 * card hides its lock and is coloured green, or yellow once the level has been won. It also picks
 * a random pair of matching door and body sprites. PlayLevel stores the name as the current level
 * and loads the puzzle scene through the Scense_Manager found by name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelUISetUP : MonoBehaviour {
    public GameObject UI_Lock;
    public Text Lock_Txt, Level_Txt;
    Scripts.DraraRex.Scense_Manager sc_call;

    //prifle Change
    public GameObject vehile_top_side, vehile_body_side;
    public Sprite[] myDoor, myBody;
    int ran_no;
    void Start () {
        // The upper bound is exclusive, so the index falls in 0 to 5 and both sprite arrays need
        // six entries.
        ran_no = Random.Range (0, 6);
        vehile_body_side.GetComponent<Image> ().sprite = myDoor[ran_no];
        vehile_top_side.GetComponent<Image> ().sprite = myBody[ran_no];

        sc_call = GameObject.Find ("ScenseManager").GetComponent<Scripts.DraraRex.Scense_Manager> ();

        // Cards without this key keep UI_Lock in whatever state the prefab gives it.
        if (PlayerPrefs.GetString ("unlock" + this.name).Equals ("" + this.name)) {
            LockedOrUnlocked (false);
            // ScoreManagerWinLose writes this key on the first win of the level.
            if (PlayerPrefs.GetString ("Score" + this.name).Equals ("" + this.name)) {
                SetLockText ("This Level Completed");
                setLevelColor (Color.yellow);
            } else {
                SetLockText ("Unlocked");
                setLevelColor (Color.green);
            }
        }
    }
    void Update () {

    }

    public void LockedOrUnlocked (bool locked) {
        UI_Lock.SetActive (locked);
    }

    public void SetLockText (string locktxt) {
        Lock_Txt.text = locktxt;
    }

    public void setLevelColor (Color level_color) {
        Level_Txt.GetComponent<Text> ().color = level_color;
    }

    public void PlayLevel () {
        Scripts.StoreAndRetrive.SetGetStore.current_level_name = this.name;
        sc_call.LoadScense ();
    }
}
