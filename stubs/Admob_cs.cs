// Stand-in of the ad service, not the service itself: no ad is shown; an interstitial is only
// counted, and a rewarded video counts as watched and hands its reward on.
using UnityEngine;
using Scripts.DraraRex;

namespace Scripts.UICtrl {

    public class Admob_cs : MonoBehaviour {
        public static Admob_cs ad_ins = null;
        public static Admob_cs Instance {
            get { return ad_ins; }
        }

        public int interstitials_shown;
        public int videos_watched;

        void Awake () {
            ad_ins = this;
        }

        public void ShowInterstitial () {
            interstitials_shown++;
            Debug.Log ("Ad stand-in: an interstitial would show here");
        }

        public void ShowRewardBasedVideo () {
            videos_watched++;
            Debug.Log ("Ad stand-in: the rewarded video counts as watched");
            ScoreManagerWinLose.Instance.GiveTheGiftToContinue ();
        }
    }
}
