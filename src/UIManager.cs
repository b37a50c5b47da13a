/*
 * Runs the main menu buttons: the rules panel, the level panel and an audio toggle. The first time
 * the level panel is opened, the tutorial scene loads instead. Escape closes the level panel. The
 * toggle switches SetGetStore.OnOffAudio between 0, which AudioManager treats as sound on, and 1,
 * and swaps the icon to match.
 */
using UnityEngine;
using UnityEngine.UI;
using Scripts.StoreAndRetrive;
using Scripts.DraraRex;

public class UIManager : MonoBehaviour {

    public GameObject Rules_panel, Level_panel;

    [Header ("Audio UI")]
    public Image AudioImg;
    public Sprite[] Audio_sprite;

    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update () {
        if (Input.GetKey (KeyCode.Escape)) {
            Level_Panel_Close ();
        }
    }
    public void Rules_open () {
        Rules_panel.SetActive (true);
    }

    public void Rules_Close () {
        Rules_panel.SetActive (false);
    }

    public void Level_Panel_open () {
        // The key is set before loading, so the tutorial is shown only once.
        if (!PlayerPrefs.GetString ("Tut").Equals ("SceneTut")) {
            PlayerPrefs.SetString ("Tut", "SceneTut");
            Scense_Manager.Instance.LoadTutorialScense ();
        } else {
            Level_panel.SetActive (true);
        }
    }
    public void Level_Panel_Close () {
        Level_panel.SetActive (false);
    }

    public void AudioOnOFF () {
        // Any value other than 1 switches the setting to 1.
        if (SetGetStore.OnOffAudio == 1) {
            SetGetStore.OnOffAudio = 0;
            AudioImg.sprite = Audio_sprite[0];
        } else {
            SetGetStore.OnOffAudio = 1;
            AudioImg.sprite = Audio_sprite[1];
        }
    }
}
