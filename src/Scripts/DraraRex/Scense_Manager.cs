/*
 * Handles scene loading and the exit prompt. Escape shows the exit panel, which ExitYes and ExitNo
 * act on. The three load methods all start AsynchronousLoad with a fixed scene name. That
 * coroutine shows the loading panel and loads the scene with activation held back. It updates the
 * percentage text and fill image every frame, and once progress reaches 0.9 it waits 1.5 seconds
 * and then lets the scene activate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace Scripts.DraraRex {

    public class Scense_Manager : MonoBehaviour {

        /// <summary>
        /// Every Awake overwrites this, so Instance returns the most recently awakened manager.
        /// </summary>
        public static Scense_Manager sc_ins = null;
        public static Scense_Manager Instance {
            get { return sc_ins; }
        }

        void Awake () {
            sc_ins = this;
        }

        [Header ("Loading UI")]
        public GameObject Loading_Panel;
        public Image loding_prograss_img;
        public Text loading_percentage_txt;
        public GameObject Exit_panel;

        public const string mainmenu = "MainMenu";
        public const string puzzleScense1 = "puzzleScense1";
        public const string puzzleTutorial = "tutorial";

        // Use this for initialization
        void Start () {

        }

        // Update is called once per frame
        void Update () {

            // GetKey is true on every frame the key is held, and setting the panel active again
            // has no further effect.
            if (Input.GetKey (KeyCode.Escape)) {
                Exit_panel.SetActive (true);
            }
        }

        public void ExitYes () {
            Application.Quit ();
        }

        public void ExitNo () {
            Exit_panel.SetActive (false);
        }
        public void LoadMainMenu () {
            StartCoroutine (AsynchronousLoad (mainmenu));
        }
        public void LoadScense () {
            StartCoroutine (AsynchronousLoad (puzzleScense1));
        }

        public void LoadTutorialScense () {
            StartCoroutine (AsynchronousLoad (puzzleTutorial));
        }

        public IEnumerator AsynchronousLoad (string scene) {
            Loading_Panel.SetActive (true);
            // Waiting one frame lets the loading panel appear before loading begins.
            yield return null;

            AsyncOperation ao = SceneManager.LoadSceneAsync (scene);
            // With activation held back, Unity stops progress at 0.9 and isDone stays false until
            // activation is allowed.
            ao.allowSceneActivation = false;

            while (!ao.isDone) {
                // [0, 0.9] > [0, 1]
                float progress = Mathf.Clamp01 (ao.progress / .9f);
                // For example, a progress of 0.45 becomes 0.5 and shows "50".
                loading_percentage_txt.text = "" + Mathf.CeilToInt (progress * 100);

                // The fill adds the progress on every frame rather than setting it, so two frames
                // at 0.5 already fill the image.
                loding_prograss_img.fillAmount += progress;

                Debug.Log ("Loading progress: " + (Mathf.CeilToInt (progress * 100)) + "%");

                // Loading completed
                if (ao.progress == 0.9f) {
                    loading_percentage_txt.text = "99";
                    yield return new WaitForSeconds (1.5f);

                    ao.allowSceneActivation = true;

                    Debug.Log ("Press a key to start");
                }

                yield return null;
            }
        }
    }
}
