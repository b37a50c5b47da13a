// The three scenes, built in code as the engine's scene loading would: only the objects and values
// that the scripts look up or are handed. Every sprite is a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Scripts;
using Scripts.Controler_CS;
using Scripts.DraraRex;
using Scripts.UICtrl;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each builder creates a scene's objects and sets the scripts' fields on them; Register maps
/// Scense_Manager's scene names to these builders.
/// </summary>
public static class Scenes {

    // The ball and basket colours, in the order of BallController.balls and Buget_controller.bugets.
    static readonly string[] colours = { "redball", "greenball", "blueball", "yellowball", "pinkball" };

    // The needles that the tutorial's hint wall steps through, in tap order.
    static readonly string[] tutorial_steps = {
        "Board_needle44", "Board_needle34", "Board_needle24", "Board_needle14", "Board_needle04",
        "Board_needle40", "Board_needle30", "Board_needle20", "Board_needle10", "Board_needle00", "Board_needle02"
    };

    public static void Register () {
        SceneManager.scenes[Scense_Manager.mainmenu] = MainMenu;
        SceneManager.scenes[Scense_Manager.puzzleScense1] = () => Puzzle (false);
        SceneManager.scenes[Scense_Manager.puzzleTutorial] = () => Puzzle (true);
    }

    /// <summary>
    /// localPosition makes a child's x and y relative to its parent, and a null parent leaves it at
    /// the root; SetActive comes last, so an inactive object still gets its tag, parent and
    /// position.
    /// </summary>
    static GameObject Make (string name, GameObject parent = null, float x = 0, float y = 0, string tag = "Untagged", bool active = true, bool ui = false) {
        GameObject made = new GameObject (name) { tag = tag };
        if (ui) made.AddComponent<RectTransform> ();
        made.transform.parent = parent == null ? null : parent.transform;
        made.transform.localPosition = new Vector3 (x, y, 0);
        made.SetActive (active);
        return made;
    }

    // Adds the component with its inspector values, set by name as the engine's loader would.
    static T Add<T> (GameObject target, params (string name, object value)[] values) where T : Component, new () {
        // Each name is tried as an instance field, public or not, then as a property; a name
        // matching neither makes GetProperty return null and the build throws. Private fields of a
        // base class are not found this way, and a value of the wrong type makes SetValue throw.
        T component = target.AddComponent<T> ();
        foreach (var (name, value) in values) {
            BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            FieldInfo field = typeof (T).GetField (name, flags);
            if (field != null) field.SetValue (component, value);
            else typeof (T).GetProperty (name, flags).SetValue (component, value);
        }
        return component;
    }

    static Sprite[] Blanks (int count) {
        return Enumerable.Range (0, count).Select (i => new Sprite { name = "blank" + i }).ToArray ();
    }

    static Text Label (string name, GameObject parent = null) {
        return Add<Text> (Make (name, parent, ui: true));
    }

    static void Common (string manager_name) {
        GameObject audio = Make ("AudioManager");
        // All argument expressions run before Add's body, so the four AudioSources, all on the
        // AudioManager object itself, exist before AudioManager is added and its fields are set.
        Add<AudioManager> (audio, ("click_sound", audio.AddComponent<AudioSource> ()), ("Explotion_sound", audio.AddComponent<AudioSource> ()),
            ("coin_collection_sound", audio.AddComponent<AudioSource> ()), ("wrong_coin_collection_sound", audio.AddComponent<AudioSource> ()));
        GameObject loading = Make ("LoadingPanel", active: false, ui: true);
        Add<Scense_Manager> (Make (manager_name), ("Loading_Panel", loading),
            ("loding_prograss_img", Add<Image> (Make ("LoadingBar", loading, ui: true), ("fillAmount", 0f))),
            ("loading_percentage_txt", Label ("LoadingText", loading)), ("Exit_panel", Make ("ExitPanel", active: false, ui: true)));
    }

    public static void MainMenu () {
        Common ("ScenseManager");
        GameObject level_panel = Make ("LevelPanel", active: false, ui: true);
        Add<UIManager> (Make ("UIManager"), ("Rules_panel", Make ("RulesPanel", active: false, ui: true)), ("Level_panel", level_panel),
            ("AudioImg", Add<Image> (Make ("AudioButton", ui: true))), ("Audio_sprite", Blanks (2)));

        // The card: child 0 the lock, child 1 the level text.
        GameObject card = Make ("Level", ui: true);
        GameObject card_lock = Make ("Lock", card, ui: true);
        Text level_text = Label ("LevelText", card);
        Add<LevelUISetUP> (card, ("UI_Lock", card_lock), ("Lock_Txt", Label ("LockText", card)), ("Level_Txt", level_text),
            ("vehile_top_side", Add<Image> (Make ("Top", card, ui: true)).gameObject), ("vehile_body_side", Add<Image> (Make ("Body", card, ui: true)).gameObject),
            ("myDoor", Blanks (6)), ("myBody", Blanks (6)));
        EngineLoop.Prefab (card);

        GameObject content = Make ("Content", level_panel, ui: true);
        // Five levels, as many as the puzzle scene's levels list names; Content is handed over
        // both as the object and as panel's transform.
        Add<LevelUIManager> (Make ("LevelUIManager", level_panel), ("howManyLevels", 5), ("Content_Obj", content), ("levelPrefabs", card),
            ("panel", content.transform), ("centertocompare", Make ("Center", level_panel, ui: true).transform),
            ("mydoller_txt", Label ("TotalScore", level_panel)));
        Add<AchieveLeader> (Make ("AchieveLeader"));
    }

    /// <summary>
    /// A ball's tag is its colour; the Rigidbody2D is what the player's Touch checks for sleep.
    /// </summary>
    static GameObject Ball (string name, string tag, float x, float y) {
        GameObject ball = Make (name, x: x, y: y, tag: tag);
        ball.AddComponent<Rigidbody2D> ();
        ball.AddComponent<Collider2D> ();
        ball.AddComponent<BallDetails> ();
        return ball;
    }

    static GameObject Basket (string tag, GameObject start) {
        // The names drop "ball" from the tag, so redball gives Buget_red and Txt_red, while the
        // tag stays whole, so a basket shares its tag with the balls of its colour.
        GameObject basket = Make ("Buget_" + tag.Replace ("ball", ""), x: start.transform.position.x, y: start.transform.position.y, tag: tag);
        basket.AddComponent<Collider2D> ();
        basket.AddComponent<Buget_move> ();
        GameObject text = Make ("Txt_" + tag.Replace ("ball", ""), ui: true);
        text.AddComponent<Text> ();
        Add<TxtAni> (text, ("buget", basket));
        Add<Bugket_CS> (basket, ("capture_ball", basket.AddComponent<ParticleSystem> ()), ("txtOBJ", text), ("count_show", basket.AddComponent<TextMesh> ()));
        return basket;
    }

    // puzzleScense1, or the tutorial: the same objects with the tutorial's switches.
    static void Puzzle (bool tutorial) {
        // The puzzle scenes name the manager object SceneManger and the menu names it
        // ScenseManager, so click and show must use the name of the scene that is open.
        Common ("SceneManger");
        GameObject time = Make ("TimeManager");
        Add<Timer_CS> (time, ("toConvert", 160f), ("Timing_status", !tutorial), ("timing_txt", Label ("TimerText")));
        // TimerCount pushes a ball each time 3 seconds of frame time have added up, while its
        // timer_play is true.
        Add<TimerCount> (time, ("push_time", 3f));
        Make ("ExposionPart").AddComponent<ParticleSystem> ();
        GameObject click_part = Make ("ClickPart");
        click_part.AddComponent<ParticleSystem> ();

        GameObject score_coin = Make ("ScoreCoin", x: 2, y: 8, ui: true);
        GameObject count_down = Make ("CountDownPanel", active: false, ui: true);
        GameObject continue_panel = Make ("ContinuePanel", active: false, ui: true);
        // WiningPanel itself is active and its win and lose children start inactive; startWin and
        // startLose pause play and activate one of them.
        GameObject wining = Make ("WiningPanel", ui: true);
        Add<WiningPanel> (wining, ("win_panel", Make ("WinPanel", wining, active: false, ui: true)), ("lose_panel", Make ("LosePanel", wining, active: false, ui: true)));
        Add<ScoreManagerWinLose> (Make ("ScoreManagerWinLose"), ("score_coin", Add<Image> (score_coin, ("fillAmount", 0f))), ("score_txt", Label ("ScoreText")),
            ("coinCollect", score_coin.AddComponent<Animator> ()), ("stars_ani", Make ("Stars").AddComponent<ParticleSystem> ()),
            ("levels", new List<string> { "Level1", "Level2", "Level3", "Level4", "Level5" }), ("Count_down_panel", count_down),
            ("WinorLosePanel", wining), ("Continue_Panel", continue_panel), ("GiftText", Label ("GiftText", continue_panel)),
            ("Life_left", Label ("LifeText")), ("count_txt", Label ("CountText", count_down)), ("Toutorial_ennabled", tutorial));
        Add<Admob_cs> (Make ("Admob_cs"));

        GameObject left = Make ("LeftSide", x: -1, y: 6), right = Make ("RightSide", x: 5, y: 6);
        GameObject[] placed = new GameObject[0];
        if (tutorial) {
            // In the tutorial a red ball waits at the left side and a green one at the right, each
            // body asleep, so the player's Touch reports no contact for them until something wakes
            // them; otherwise placed stays empty.
            placed = new[] { Ball ("TutBall0", "redball", -1, 6), Ball ("TutBall1", "greenball", 5, 6) };
            foreach (GameObject ball in placed) ball.GetComponent<Rigidbody2D> ().Sleep ();
        }
        GameObject controller = Make ("BallController", x: 2, y: 6);
        controller.AddComponent<Collider2D> ();
        // balls follows the order of colours, each ball named and tagged by its colour and made at
        // the origin before going to Prefab.
        Add<BallController> (controller, ("balls", colours.Select (c => EngineLoop.Prefab (Ball (c, c, 0, 0))).ToList ()),
            ("sides", new[] { left.transform, right.transform }), ("Tutorial_bool", tutorial), ("Ball_For_Tutorails", placed));

        GameObject start = Make ("BugetStart", x: 2, y: -5);
        // Four basket positions at x = i * 1.5 - 0.25 give -0.25, 1.25, 2.75 and 4.25, all at y
        // -2, while all five baskets, one per colour, start at BugetStart, (2, -5).
        Add<Buget_controller> (Make ("Buget_controller"), ("buget_pos", Enumerable.Range (0, 4).Select (i => Make ("BugetPos" + i, x: i * 1.5f - 0.25f, y: -2)).ToList ()),
            ("bugets", colours.Select (c => Basket (c, start)).ToList ()), ("buget_from_pos", start));

        // Cell prefabs: 0 a needle cell, 1 an enemy cell; and the gold coin.
        GameObject cell = Make ("Cell", tag: "point_roller");
        cell.AddComponent<Collider2D> ();
        GameObject needle = Make ("Needle", cell, tag: "inner_needle");
        needle.AddComponent<Collider2D> ();
        needle.transform.eulerAngles = new Vector3 (0, 0, 45);
        GameObject enemy = Make ("Enemy", tag: "enemy");
        enemy.AddComponent<Collider2D> ();
        GameObject coin = Make ("Coin", tag: "GoldCoin");
        coin.AddComponent<SpriteRenderer> ();
        // The coin's collider is a trigger, so the player's Touch sends it OnTriggerEnter2D rather
        // than OnCollisionEnter2D.
        Add<Collider2D> (coin, ("isTrigger", true));
        Add<Goldbar> (coin, ("coin_sprites", Blanks (10)), ("ui_coin", score_coin.transform));
        // Levels.txt is read from the program's directory each time a puzzle scene is built; if it
        // is missing, File.ReadAllText throws and the build stops.
        string levels = File.ReadAllText (Path.Combine (AppContext.BaseDirectory, "Levels.txt"));
        // A 5 by 5 board, cells one unit apart, with three coins; board_object holds the cell at
        // index 0 and the enemy at index 1.
        Add<ArrayBoardPoint> (Make ("ArrayBoardPoint"), ("BoardCoin", EngineLoop.Prefab (coin)), ("howmanycoin", 3),
            ("board_object", new[] { EngineLoop.Prefab (cell), EngineLoop.Prefab (enemy) }), ("board_pos", Make ("BoardPos")),
            ("col", 5), ("row", 5), ("distance", 1f), ("my_background", Make ("Background").AddComponent<SpriteRenderer> ()),
            ("myLevelTxt", new TextAsset (levels)), ("tutorial_bool", tutorial));

        if (!tutorial) {
            Add<GamePlayScript> (Make ("GamePlayScript"), ("click_part", click_part));
            return;
        }
        // The hint wall sits just above the needle it points at, so a tap on the needle reaches it.
        GameObject wall_place = Make ("TutWall", x: -3);
        // Wall is a child at local y 0.6, so with TutWall at (-3, 0) it sits at (-3, 0.6) and
        // moves whenever TutWall does.
        GameObject wall = Make ("Wall", wall_place, y: 0.6f);
        wall.AddComponent<Collider2D> ();
        Add<GamePlaytutorial> (Make ("GamePlaytutorial"), ("click_part", click_part), ("stick_names", tutorial_steps), ("balls", placed),
            ("tut_wall", wall), ("tut_wall_pos", wall_place.transform), ("Img_tut_wall", Make ("TutHint", ui: true)));
    }
}
