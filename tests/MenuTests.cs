/*
 * These tests drive the main menu scene with the Play and Commands helpers. Each test restarts the
 * scene with empty prefs, clicks named methods on named objects, waits a set number of seconds,
 * and then checks which objects exist, the state of their components, and the scores and
 * achievements the Play Games platform has recorded. Waits that are split in two bracket when
 * something happens.
 */
using GooglePlayGames;
using Scripts.DraraRex;
using Scripts.StoreAndRetrive;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests {

    [Fact]
    public void MainMenuOpensAndSignsInOneSecondLater () {
        Play.Start (Scense_Manager.mainmenu);
        Assert.True (Play.Shown ("UIManager"));
        // Sign-in is checked at 0.9 s and again at 0.9 + 0.2 = 1.1 s, so it must complete after
        // 0.9 s and no later than 1.1 s.
        Commands.Wait (0.9f);
        Assert.False (Social.localUser.authenticated);
        Commands.Wait (0.2f);
        Assert.True (Social.localUser.authenticated);
    }

    [Fact]
    public void RulesPanelOpensAndCloses () {
        Play.Start (Scense_Manager.mainmenu);
        Commands.Click ("UIManager", "Rules_open");
        Assert.True (Play.Shown ("RulesPanel"));
        Commands.Click ("UIManager", "Rules_Close");
        Assert.False (Play.Shown ("RulesPanel"));
    }

    [Fact]
    public void SoundToggleFlipsTheSpriteAndMutes () {
        Play.Start (Scense_Manager.mainmenu);
        UIManager ui = Play.Get<UIManager> ("UIManager");
        // Play.Start sets OnOffAudio to 0, so the first click switches to sprite 1 and mutes the
        // click sound, and the second click brings back sprite 0 and the sound.
        Commands.Click ("UIManager", "AudioOnOFF");
        Assert.Same (ui.Audio_sprite[1], ui.AudioImg.sprite);
        AudioManager.Instance.Click_Play ();
        Assert.False (AudioManager.Instance.click_sound.isPlaying);
        Commands.Click ("UIManager", "AudioOnOFF");
        Assert.Same (ui.Audio_sprite[0], ui.AudioImg.sprite);
        AudioManager.Instance.Click_Play ();
        Assert.True (AudioManager.Instance.click_sound.isPlaying);
    }

    [Fact]
    public void PlayOpensTheTutorialFirstThenTheLevelPanel () {
        Play.Start (Scense_Manager.mainmenu);
        Commands.Click ("UIManager", "Level_Panel_open");
        // With empty prefs the first Play click does not show the level panel; 1.7 s later the
        // tutorial scene is up.
        Assert.False (Play.Shown ("LevelPanel"));
        Commands.Wait (1.7f);
        Assert.True (Play.Shown ("GamePlaytutorial"));

        // Commands.Open, unlike Play.Start, keeps the prefs written during the first run, and this
        // time the panel opens at once; Escape then closes it.
        Commands.Open (Scense_Manager.mainmenu);
        Commands.Click ("UIManager", "Level_Panel_open");
        Assert.True (Play.Shown ("LevelPanel"));
        Commands.Key ("Escape");
        Assert.False (Play.Shown ("LevelPanel"));
    }

    [Fact]
    public void LevelPickerShowsStatesSnapsWrapsAndWaitsForDragging () {
        Play.Start (Scense_Manager.mainmenu);
        // These prefs mark the tutorial as done, level 2 as unlocked and level 1 as scored, so the
        // cards should read completed/yellow, unlocked/green and locked for level 3.
        PlayerPrefs.SetString ("Tut", "SceneTut");
        PlayerPrefs.SetString ("unlockLevel2", "Level2");
        PlayerPrefs.SetString ("ScoreLevel1", "Level1");
        PlayerPrefs.SetInt ("current_Level", 1);
        Commands.Click ("UIManager", "Level_Panel_open");
        Commands.Wait (0.1f);
        LevelUISetUP first = Play.Get<LevelUISetUP> ("Level1"), second = Play.Get<LevelUISetUP> ("Level2");
        Assert.Equal ("This Level Completed", first.Lock_Txt.text);
        Assert.Equal (Color.yellow, first.Level_Txt.color);
        Assert.Equal ("Unlocked", second.Lock_Txt.text);
        Assert.Equal (Color.green, second.Level_Txt.color);
        Assert.True (Play.Get<LevelUISetUP> ("Level3").UI_Lock.activeSelf);

        RectTransform panel = Play.Get<RectTransform> ("Content");
        // While dragging, the content keeps the position it had at the start. After EndDragging it
        // still holds at 0.9 s and has moved by 1.1 s.
        Commands.Click ("LevelUIManager", "StartDraging");
        float held = panel.anchoredPosition.x;
        Commands.Wait (0.5f);
        Commands.Click ("LevelUIManager", "EndDragging");
        Commands.Wait (0.9f);
        Assert.Equal (held, panel.anchoredPosition.x);
        Commands.Wait (0.2f);
        Assert.NotEqual (held, panel.anchoredPosition.x);

        Commands.Open (Scense_Manager.mainmenu);
        Commands.Click ("UIManager", "Level_Panel_open");
        // After 3 s of snapping, Level2 sits within 5 units of x = 0. Level5 lies to the left of
        // Level1, so the row wraps around.
        Commands.Wait (3f);
        Assert.InRange (GameObject.Find ("Level2").transform.position.x, -5f, 5f);
        Assert.True (GameObject.Find ("Level5").transform.position.x < GameObject.Find ("Level1").transform.position.x);
    }

    [Fact]
    public void CardPlayLoadsItsLevelThroughTheLoadingPanel () {
        Play.Start (Scense_Manager.mainmenu);
        PlayerPrefs.SetString ("Tut", "SceneTut");
        Commands.Click ("UIManager", "Level_Panel_open");
        Commands.Wait (0.1f);
        // The loading panel shows at once. After 1 s it reads "99" with a full bar, and by 1.6 s
        // Level3 is stored as the current level and gameplay has replaced the menu.
        Commands.Click ("Level3", "PlayLevel");
        Assert.True (Play.Shown ("LoadingPanel"));
        Commands.Wait (1f);
        Assert.Equal ("99", Play.Get<Text> ("LoadingText").text);
        Assert.Equal (1f, Play.Get<Image> ("LoadingBar").fillAmount);
        Commands.Wait (0.6f);
        Assert.Equal ("Level3", SetGetStore.current_level_name);
        Assert.True (Play.Shown ("GamePlayScript"));
        Assert.False (Play.Shown ("UIManager"));
    }

    [Fact]
    public void EscapeShowsTheExitPanelNoHidesItYesQuits () {
        Play.Start (Scense_Manager.mainmenu);
        Commands.Key ("Escape");
        Assert.True (Play.Shown ("ExitPanel"));
        // ExitNo only hides the panel, so ExitYes is still reachable afterwards and quits.
        Commands.Click ("ScenseManager", "ExitNo");
        Assert.False (Play.Shown ("ExitPanel"));
        Commands.Click ("ScenseManager", "ExitYes");
        Assert.True (Application.has_quit);
    }

    [Fact]
    public void PlayGamesReportsScoreWhenSignedInAndEveryMilestone () {
        Play.Start (Scense_Manager.mainmenu);
        SetGetStore.total_score = 2300;
        // Before sign-in (about 1 s) a leaderboard click records nothing. After sign-in a score of
        // 0 is still skipped, and only 2300 is reported.
        Commands.Click ("AchieveLeader", "leaderBoard");
        Assert.Empty (PlayGamesPlatform.Instance.best_scores);
        Commands.Wait (1.1f);
        SetGetStore.total_score = 0;
        Commands.Click ("AchieveLeader", "leaderBoard");
        Assert.Empty (PlayGamesPlatform.Instance.best_scores);
        SetGetStore.total_score = 2300;
        Commands.Click ("AchieveLeader", "leaderBoard");
        Assert.Equal (2300, PlayGamesPlatform.Instance.best_scores["YOUR_LEADERBOARD_ID"]);

        // 2300 passes the 500, 1000, 1500 and 2000 milestones, so those four ids get progress, and
        // each click adds 20 steps: 20, then 40.
        Commands.Click ("AchieveLeader", "updateAchieve");
        Assert.Equal (new[] { "YOUR_ACHIEVEMENT_ID_500", "YOUR_ACHIEVEMENT_ID_1000", "YOUR_ACHIEVEMENT_ID_1500", "YOUR_ACHIEVEMENT_ID_2000" },
            PlayGamesPlatform.Instance.progress.Keys);
        Assert.Equal (20, PlayGamesPlatform.Instance.steps["YOUR_INCREMENTAL_ACHIEVEMENT_ID"]);
        Commands.Click ("AchieveLeader", "updateAchieve");
        Assert.Equal (40, PlayGamesPlatform.Instance.steps["YOUR_INCREMENTAL_ACHIEVEMENT_ID"]);

        // Console output is captured only around the two show clicks, because the fake platform
        // prints what those views would display.
        System.IO.TextWriter output = System.Console.Out;
        System.IO.StringWriter shown = new System.IO.StringWriter ();
        System.Console.SetOut (shown);
        Commands.Click ("AchieveLeader", "showLeader");
        Commands.Click ("AchieveLeader", "showAchieve");
        System.Console.SetOut (output);
        Assert.Contains ("YOUR_LEADERBOARD_ID 2300", shown.ToString ());
        Assert.Contains ("YOUR_INCREMENTAL_ACHIEVEMENT_ID 40 steps", shown.ToString ());
    }
}
