using UnityEngine;

namespace Scripts.UICtrl {

    /// <summary>
    /// Shows the win or the lose panel and ends play, so balls arriving after the match is decided
    /// score nothing more.
    /// </summary>
    public class WiningPanel : MonoBehaviour {

        public static WiningPanel wp_ins = null;
        public static WiningPanel Instance {
            get { return wp_ins; }
        }

        public GameObject win_panel, lose_panel;

        void Awake () {
            wp_ins = this;
        }

        public void startWin () {
            BallController.Instance.PauseTheGame ();
            win_panel.SetActive (true);
        }

        public void startLose () {
            BallController.Instance.PauseTheGame ();
            lose_panel.SetActive (true);
        }
    }
}
