using System.Linq;
using Scripts.Controler_CS;
using Scripts.DraraRex;
using Scripts.StoreAndRetrive;
using Scripts.UICtrl;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MatchTests {

    static string Text (string name) {
        return Play.Get<Text> (name).text;
    }

    /// <summary>
    /// Two named objects count as in the same place when their positions lie within 0.01 of each
    /// other. Both objects must exist and be active, or Find gives null.
    /// </summary>
    static bool Near (string name, string other) {
        return Vector2.Distance (GameObject.Find (name).transform.position, GameObject.Find (other).transform.position) < 0.01f;
    }

    [Fact]
    public void BoardIsBuiltFromItsOwnLevelBlock () {
        Play.Start (Scense_Manager.puzzleScense1, "Level2");
        Assert.Equal (24, Object.FindObjectsOfType<GameObject> ().Count (o => o.name.StartsWith ("boardBox")));
        Assert.Equal ("enemy", GameObject.Find ("boardBox11").tag);
        Assert.Equal ("enemy", GameObject.Find ("boardBox33").tag);
        Assert.Null (GameObject.Find ("boardBox22"));
        Assert.Equal ("point_roller", GameObject.Find ("boardBox21").tag);
        // Angles are compared with the wrapped values 45 and 315, because eulerAngles keeps angles
        // in 0..360: a needle turned to -45 reads 315.
        foreach (GameObject needle in Object.FindObjectsOfType<GameObject> ().Where (o => o.tag == "inner_needle")) {
            Assert.Contains (needle.transform.eulerAngles.z, new[] { 45f, 315f });
        }
        Assert.InRange (Object.FindObjectsOfType<Goldbar> ().Length, 0, 3);
        // The check accepts any colour with one full channel and no channel under 141, so it holds
        // for every tint in that band rather than one fixed colour.
        Color32 background = Play.Get<SpriteRenderer> ("Background").color;
        Assert.Contains ((byte) 255, new[] { background.r, background.g, background.b });
        Assert.True (background.r >= 141 && background.g >= 141 && background.b >= 141);
    }

    [Fact]
    public void BallsArePushedFromASideAndDropThroughAfterTwoToFourSeconds () {
        Play.Start (Scense_Manager.puzzleScense1);
        Commands.Wait (3.1f);
        GameObject ball = BallController.Instance.ballsInGame.Single ();
        TimerCount.Instance.push_time = 100;
        // The ball is renamed so that Commands.Hit can address it by name.
        ball.name = "Pushed";
        float speed = ball.GetComponent<Rigidbody2D> ().velocity.x;
        // The sign is flipped by side: a ball at x = -1 must move right and any other ball left.
        // With fixedDeltaTime 0.02 the allowed speed is 0.8 to 2.1.
        Assert.InRange (ball.transform.position.x == -1 ? speed : -speed, 40f * Time.fixedDeltaTime, 105f * Time.fixedDeltaTime);
        Commands.Wait (1.5f);
        // Commands.Hit is still true 1.5 s after the speed check and false 2.5 s later, so the
        // drop-through falls between those two times.
        Assert.True (Commands.Hit ("Pushed", "BallController"));
        Commands.Wait (2.5f);
        Assert.False (Commands.Hit ("Pushed", "BallController"));
    }

    [Fact]
    public void TappingANeedleTurnsItAQuarterWithClickAndBurst () {
        Play.Start (Scense_Manager.puzzleScense1);
        Transform needle = GameObject.Find ("Board_needle00").transform;
        float angle = needle.eulerAngles.z;
        Commands.Tap ("Board_needle00");
        // The modulo matches the wrap in eulerAngles: a needle at 315 tapped once must read 45,
        // not 405.
        Assert.Equal ((angle + 90) % 360, needle.eulerAngles.z);
        Assert.True (AudioManager.Instance.click_sound.isPlaying);
        Assert.True (Play.Get<ParticleSystem> ("ClickPart").isPlaying);
        // A tap between needles turns none of them.
        needle = GameObject.Find ("Board_needle11").transform;
        angle = needle.eulerAngles.z;
        Input.SetTouch (new Vector2 (0.5f, 0.5f));
        // One Step is needed, because the touch is read within the frame and cleared at its end.
        EngineLoop.Step ();
        Assert.Equal (angle, needle.eulerAngles.z);
    }

    [Fact]
    public void BasketsScoreCountExchangeAndNeverCountUnderZero () {
        Play.Start (Scense_Manager.puzzleScense1);
        Commands.Wait (2.5f);
        Assert.True (Near ("BugetPos0", "Buget_red"));
        for (int i = 1; i <= 5; i++) {
            Play.Ball ("redball");
            // Each red ball in the red basket adds 50, so after the fifth the score is 250.
            Commands.Hit ("TestBall", "Buget_red");
            Assert.Equal (50 * i, SetGetStore.match_score);
            // The count text is checked only for the first four hits, because the fifth completes
            // the basket.
            if (i < 5) Assert.Equal (i + "/5", Play.Get<TextMesh> ("Buget_red").text);
        }
        // After the fifth hit, baskets and balls both rotate in the same order: red goes from
        // first to last and pink comes first. One second later the pink basket has moved to
        // BugetPos0.
        Assert.Equal (new[] { "pinkball", "greenball", "blueball", "yellowball", "redball" }, Buget_controller.Instance.bugets.Select (b => b.tag));
        Assert.Equal (new[] { "pinkball", "greenball", "blueball", "yellowball", "redball" }, BallController.Instance.balls.Select (b => b.tag));
        Commands.Wait (1f);
        Assert.True (Near ("BugetPos0", "Buget_pink"));

        Play.Ball ("greenball");
        Commands.Hit ("TestBall", "Buget_pink");
        // A wrong colour takes 40 off, 250 to 210, while the pink basket's count stays 0/5 instead
        // of going negative.
        Assert.Equal (210, SetGetStore.match_score);
        Assert.Equal ("0/5", Play.Get<TextMesh> ("Buget_pink").text);
    }

    [Fact]
    public void BallTouchingAGoldCoinSendsItToTheScoreCoin () {
        // A level may hold no coins at all, since the board test allows 0 to 3 Goldbars. The scene
        // is therefore started again, up to 20 times, until a Coin(Clone) is shown. The tries == 0
        // term makes sure the first start always happens.
        for (int tries = 0; tries == 0 || (tries < 20 && !Play.Shown ("Coin(Clone)")); tries++) Play.Start (Scense_Manager.puzzleScense1);
        int coins = Object.FindObjectsOfType<Goldbar> ().Length;
        Play.Ball ("blueball");
        Commands.Hit ("TestBall", "Coin(Clone)");
        Commands.Wait (1.5f);
        Assert.Equal (coins - 1, Object.FindObjectsOfType<Goldbar> ().Length);
        Assert.Equal ("5", Text ("ScoreText"));
    }

    [Fact]
    public void EnemyBurstsTheBallInItsColourAndTakesALife () {
        Play.Start (Scense_Manager.puzzleScense1);
        GameObject ball = Play.Ball ("greenball");
        Commands.Hit ("TestBall", "boardBox21");
        // The == here is Object's operator, which is true once the ball has been destroyed, even
        // though the reference itself is kept.
        Assert.True (ball == null);
        Assert.Equal ("4", Text ("LifeText"));
        ParticleSystem burst = Play.Get<ParticleSystem> ("ExposionPart");
        Assert.True (burst.isPlaying);
        Assert.Equal (Color.green, burst.main.startColor);
        Assert.True (AudioManager.Instance.Explotion_sound.isPlaying);
        // Four more hits take the lives from 4 to 0. The countdown panel must stay hidden before
        // each of them, so it opens exactly on the hit that takes the last life.
        for (int life = 3; life >= 0; life--) {
            Assert.False (Play.Shown ("CountDownPanel"));
            Play.Ball ("redball");
            Commands.Hit ("TestBall", "boardBox21");
        }
        Assert.True (Play.Shown ("CountDownPanel"));
        Assert.False (TimerCount.Instance.timer_play);
    }

    [Fact]
    public void ClockTimesOutIntoThePausedCountdownAndTheTimeGiftResumes () {
        Play.Start (Scense_Manager.puzzleScense1);
        Commands.Wait (3.1f);
        Assert.Equal ("2:36", Text ("TimerText"));
        Play.Get<Timer_CS> ("TimeManager").toConvert = 2;
        Commands.Wait (1.1f);
        Assert.True (Play.Shown ("CountDownPanel"));
        Assert.False (TimerCount.Instance.timer_play);
        Assert.Equal (RigidbodyType2D.Kinematic, BallController.Instance.ballsInGame[0].GetComponent<Rigidbody2D> ().bodyType);

        // Cointinue_ads shows the time gift first. ContinuePlaying must then close ContinuePanel,
        // and the clock must count again from the 2:40 it was given.
        Commands.Click ("ScoreManagerWinLose", "Cointinue_ads");
        Assert.Equal ("+2:40 Timing", Text ("GiftText"));
        Commands.Click ("ScoreManagerWinLose", "ContinuePlaying");
        Assert.False (Play.Shown ("ContinuePanel"));
        Commands.Wait (0.9f);
        Assert.Equal ("2:39", Text ("TimerText"));
        Assert.True (TimerCount.Instance.timer_play);
    }

    [Fact]
    public void ReachingTheTargetWinsAddsTheTotalAndUnlocksTheNextLevel () {
        Play.Start (Scense_Manager.puzzleScense1);
        // Starting at 450, one red ball adds 50 and reaches 500, which must win on that hit.
        SetGetStore.match_score = 450;
        Play.Ball ("redball");
        Commands.Hit ("TestBall", "Buget_red");
        Assert.True (Play.Shown ("WinPanel"));
        Assert.False (TimerCount.Instance.timer_play);
        Assert.Equal (1, Admob_cs.Instance.interstitials_shown);
        Assert.Equal (500, SetGetStore.total_score);
        Assert.Equal ("Level2", PlayerPrefs.GetString ("unlockLevel2"));
        Assert.Equal (1, PlayerPrefs.GetInt ("current_Level"));
    }

    // A replay adds a flat 100; 375 is the least that wins; the last level unlocks nothing.
    [Fact]
    public void WinRulesForReplaysThresholdAndTheLastLevel () {
        Play.Start (Scense_Manager.puzzleScense1, "Level5");
        PlayerPrefs.SetInt ("current_Level", 2);
        SetGetStore.match_score = 375;
        Commands.Click ("ScoreManagerWinLose", "Close_CountDown_Panel");
        Assert.True (Play.Shown ("WinPanel"));
        Assert.Equal (375, SetGetStore.total_score);
        Assert.Equal (2, PlayerPrefs.GetInt ("current_Level"));

        Commands.Open (Scense_Manager.puzzleScense1);
        SetGetStore.match_score = 400;
        Commands.Click ("ScoreManagerWinLose", "Close_CountDown_Panel");
        // 375 + 100 = 475: this second win adds the flat 100, not its 400.
        Assert.Equal (475, SetGetStore.total_score);

        Commands.Open (Scense_Manager.puzzleScense1);
        SetGetStore.match_score = 374;
        Commands.Click ("ScoreManagerWinLose", "Close_CountDown_Panel");
        Assert.True (Play.Shown ("LosePanel"));
        // 374, one below the threshold, loses and leaves the total at 475.
        Assert.Equal (475, SetGetStore.total_score);
    }

    [Fact]
    public void ContinueCountdownEndsNoEndsAtOnceAndTheAdGivesTheGift () {
        Play.Start (Scense_Manager.puzzleScense1);
        Play.Get<ScoreManagerWinLose> ("ScoreManagerWinLose").Open_CountDown_Panel ();
        // The three waits bracket the end of the countdown: it reads 1 at 9.4 s, is still open at
        // 10.4 s and has lost by 10.6 s.
        Commands.Wait (9.4f);
        Assert.Equal ("1", Text ("CountText"));
        Commands.Wait (1f);
        Assert.False (Play.Shown ("LosePanel"));
        Commands.Wait (0.2f);
        Assert.True (Play.Shown ("LosePanel"));

        Commands.Open (Scense_Manager.puzzleScense1);
        // -70 less the 40 for a wrong colour gives -110. That hit must open the countdown panel,
        // and closing it then loses at once.
        SetGetStore.match_score = -70;
        Play.Ball ("greenball");
        Commands.Hit ("TestBall", "Buget_red");
        Assert.True (Play.Shown ("CountDownPanel"));
        Commands.Click ("ScoreManagerWinLose", "Close_CountDown_Panel");
        Assert.True (Play.Shown ("LosePanel"));

        // Lives come before score in the gift's order; continue resumes play.
        Commands.Open (Scense_Manager.puzzleScense1);
        SetGetStore.match_score = -90;
        SetGetStore.Ball_crash_count = 1;
        Play.Ball ("redball");
        Commands.Hit ("TestBall", "boardBox21");
        Commands.Click ("ScoreManagerWinLose", "Cointinue_ads");
        Assert.Equal ("+3 Life", Text ("GiftText"));
        Assert.Equal ("3", Text ("LifeText"));
        Assert.Equal (-90, SetGetStore.match_score);
        Assert.False (Play.Shown ("CountDownPanel"));
        Commands.Click ("ScoreManagerWinLose", "ContinuePlaying");
        Assert.False (Play.Shown ("ContinuePanel"));
        Assert.True (TimerCount.Instance.timer_play);
        // The panel is opened again by hand. With the lives already given, the next gift must set
        // the negative score to 0.
        Play.Get<ScoreManagerWinLose> ("ScoreManagerWinLose").Open_CountDown_Panel ();
        Commands.Click ("ScoreManagerWinLose", "Cointinue_ads");
        Assert.Equal ("Score Set To 0", Text ("GiftText"));
        Assert.Equal (0, SetGetStore.match_score);
    }

    [Fact]
    public void PauseAndResumeKeepTheBallsMotion () {
        Play.Start (Scense_Manager.puzzleScense1);
        Commands.Wait (3.1f);
        Rigidbody2D body = BallController.Instance.ballsInGame[0].GetComponent<Rigidbody2D> ();
        Vector2 velocity = body.velocity;
        Commands.Click ("BallController", "PauseTheGame");
        Assert.Equal (new Vector2 (), body.velocity);
        Commands.Wait (3.1f);
        // 3.1 s is the wait after which the first ball is in play in the other tests, so a second
        // ball showing up here would mean balls keep being added during the pause.
        Assert.Single (BallController.Instance.ballsInGame);
        Commands.Click ("BallController", "PausedRelease");
        Assert.Equal (velocity, body.velocity);
        Assert.Equal (RigidbodyType2D.Dynamic, body.bodyType);
    }

    [Fact]
    public void WinLosePanelLeadsToTheNextLevelOrTheMainMenu () {
        Play.Start (Scense_Manager.puzzleScense1);
        SetGetStore.match_score = 500;
        Commands.Click ("ScoreManagerWinLose", "Close_CountDown_Panel");
        Commands.Click ("ScoreManagerWinLose", "PlayNextLevel");
        // A scene asked for with LoadSceneAsync switches only at the start of a later
        // EngineLoop.Step, so each check of the new scene comes after a wait.
        Commands.Wait (1.7f);
        Assert.Equal ("Level2", SetGetStore.current_level_name);
        Assert.False (Play.Shown ("WinPanel"));
        Assert.Equal ("enemy", GameObject.Find ("boardBox11").tag);
        Commands.Click ("SceneManger", "LoadMainMenu");
        Commands.Wait (1.7f);
        Assert.True (Play.Shown ("UIManager"));
    }

    [Fact]
    public void TutorialWallStepsBallsWaitAndItEndsAtSeventy () {
        Play.Start (Scense_Manager.puzzleTutorial, null);
        Assert.All (Object.FindObjectsOfType<GameObject> ().Where (o => o.tag == "inner_needle"), n => Assert.Equal (45f, n.transform.eulerAngles.z));
        GamePlaytutorial tutorial = Play.Get<GamePlaytutorial> ("GamePlaytutorial");
        Transform wall = GameObject.Find ("TutWall").transform;
        Commands.Wait (1.1f);
        Input.SetTouch (new Vector2 (3.5f, 3.5f));
        EngineLoop.Step ();
        // TutWall's position shows which stick the tutorial waits on. Taps follow stick_names in
        // order, and the clock must stay stopped until each waited-on stick is tapped.
        for (int step = 0; step < 4; step++) {
            Assert.Equal (GameObject.Find (tutorial.stick_names[step]).transform.position, wall.position);
            Assert.False (TimerCount.Instance.timer_play);
            Commands.Tap (tutorial.stick_names[step]);
        }
        Assert.True (TimerCount.Instance.timer_play);
        // The ball must not reach the red basket right after the fourth tap, only after the 3.1 s
        // wait, which also stops the clock again for the next run of sticks.
        Assert.False (Commands.Hit ("TutBall0", "Buget_red"));
        Commands.Wait (3.1f);
        Assert.True (Commands.Hit ("TutBall0", "Buget_red"));
        Assert.False (TimerCount.Instance.timer_play);
        Assert.Equal (GameObject.Find (tutorial.stick_names[4]).transform.position, wall.position);
        for (int step = 4; step < 10; step++) Commands.Tap (tutorial.stick_names[step]);
        Assert.True (TimerCount.Instance.timer_play);
        Commands.Wait (3.1f);
        Commands.Hit ("TutBall1", "Buget_green");
        Assert.Equal (90, SetGetStore.match_score);
        Assert.True (Play.Shown ("WinPanel"));
    }
}
