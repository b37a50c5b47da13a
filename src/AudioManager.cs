/*
 * Keeps one sound player alive across scene loads, and plays its four effect sources on request
 * while the shared SetGetStore.OnOffAudio setting is 0. Other scripts reach it through the static
 * Instance. Each play method follows the same pattern: it checks the setting, then stops its
 * source and plays it again.
 */
using UnityEngine;
using Scripts.StoreAndRetrive;

public class AudioManager : MonoBehaviour {

    /// <summary>
    /// Set by the first Awake that runs and null before then, so Instance returns null to any
    /// caller that runs earlier.
    /// </summary>
    public static AudioManager Audio_Ins = null;
    public static AudioManager Instance {
        get { return Audio_Ins; }
    }

    public AudioSource click_sound;
    public AudioSource Explotion_sound;

    public AudioSource coin_collection_sound;
    public AudioSource wrong_coin_collection_sound;

    void Awake () {
        // The first instance claims the slot and later copies destroy their own GameObject, so the
        // earliest one is the one that survives scene changes.
        if (Audio_Ins == null) {
            Audio_Ins = this;
        } else if (Audio_Ins != this) {
            Destroy (this.gameObject);
        }
        DontDestroyOnLoad (this.gameObject);
    }

    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update () {

    }
    public void Coin_Collection_Play () {
        // 0 means sound is on; UIManager.AudioOnOFF switches the value between 0 and 1.
        if (SetGetStore.OnOffAudio == 0) {
            // Stopping before Play makes a quick repeat restart the clip from its beginning.
            if (coin_collection_sound.isPlaying) {
                coin_collection_sound.Stop ();
            }
            coin_collection_sound.Play ();
        }
    }

    public void Explotion_Play () {
        if (SetGetStore.OnOffAudio == 0) {
            if (Explotion_sound.isPlaying) {
                Explotion_sound.Stop ();
            }
            Explotion_sound.Play ();
        }
    }
    public void Click_Play () {
        if (SetGetStore.OnOffAudio == 0) {
            if (click_sound.isPlaying) {
                click_sound.Stop ();
            }
            click_sound.Play ();
        }
    }

    public void wrong_collection_Play () {
        if (SetGetStore.OnOffAudio == 0) {
            if (wrong_coin_collection_sound.isPlaying) {
                wrong_coin_collection_sound.Stop ();
            }
            wrong_coin_collection_sound.Play ();
        }
    }
}
