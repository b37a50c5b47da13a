using System.Linq;
using Scripts.StoreAndRetrive;
using UnityEngine;
using Xunit;

// The tests share the scripts' static state, so they run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

static class Play {

    // A fresh start in the scene, with empty prefs and the match store cleared.
    public static void Start (string scene, string level = "Level1") {
        PlayerPrefs.DeleteAll ();
        SetGetStore.OnOffAudio = 0;
        SetGetStore.current_level_name = level;
        Commands.Open (scene);
    }

    public static T Get<T> (string name) {
        return GameObject.Find (name).GetComponent<T> ();
    }

    public static bool Shown (string name) {
        return GameObject.Find (name) != null;
    }

    // A ball of that colour, made from BallController's own prefab, named TestBall.
    public static GameObject Ball (string colour) {
        GameObject ball = Object.Instantiate (BallController.Instance.balls.First (b => b.tag == colour));
        ball.name = "TestBall";
        return ball;
    }
}
