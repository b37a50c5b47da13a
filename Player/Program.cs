// The text player: does what Unity's player would, without a screen. It builds the scenes, runs
// the frames and hands the scripts their input, one command a line from standard input.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program {

    /// <summary>
    /// Runs until standard input ends or a script sets Application.has_quit; the flag is checked
    /// before each read, so lines left after a quit are never read.
    /// </summary>
    static void Main () {
        // Both the current and the default thread culture become invariant, so float.TryParse in
        // Run always takes a point as the decimal mark and numbers print alike on every machine.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        PlayerPrefs.UseFile ("PlayerPrefs.txt");
        Commands.Open (Scripts.DraraRex.Scense_Manager.mainmenu);
        string line;
        while (!Application.has_quit && (line = Console.ReadLine ()) != null) {
            Console.WriteLine ("> " + line);
            Commands.Run (line);
        }
    }
}

/// <summary>
/// The player's commands; tests call the same functions.
/// </summary>
public static class Commands {

    /// <summary>
    /// Register fills SceneManager.scenes, and as a static constructor it runs before the first
    /// call into Commands, so Open always finds the scene builders in place.
    /// </summary>
    static Commands () {
        Scenes.Register ();
    }

    // A fresh start in the named scene, after its first frame.
    public static void Open (string scene) {
        Application.has_quit = false;
        EngineLoop.Reset ();
        SceneManager.LoadScene (scene);
        EngineLoop.Step ();
    }

    public static void Run (string line) {
        // Empty entries are dropped, so extra spaces do no harm and a blank line gives command ""
        // and prints nothing; an object name containing a space cannot be given.
        string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : "";
        // A known command with the wrong word count, or wait with an unparsable number, falls
        // through to the unknown-command message, as "click Menu" without a method does.
        if (command == "list") List ();
        else if (command == "wait" && words.Length == 2 && float.TryParse (words[1], out float seconds)) Wait (seconds);
        else if (command == "click" && words.Length == 3) Click (words[1], words[2]);
        else if (command == "tap" && words.Length == 2) Tap (words[1]);
        else if (command == "key" && words.Length == 2) Key (words[1]);
        else if (command == "hit" && words.Length == 3) Hit (words[1], words[2]);
        else if (command == "show" && words.Length == 2) Show (words[1]);
        else if (command != "") Console.WriteLine ("unknown command; use click, tap, key, hit, wait, show or list");
    }

    static GameObject Find (string name) {
        GameObject found = GameObject.Find (name);
        if (found == null) Console.WriteLine ("no active object named " + name);
        return found;
    }

    // A UI button: the public method of that name on the object's script that has it.
    public static void Click (string name, string method) {
        GameObject target = Find (name);
        if (target == null) return;
        foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour> ()) {
            // Type.EmptyTypes matches only a public instance overload with no parameters; scripts
            // are tried in component order and only the first that has it is called.
            MethodInfo found = script.GetType ().GetMethod (method, BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes);
            if (found == null) continue;
            try {
                found.Invoke (script, null);
            } catch (TargetInvocationException e) {
                Debug.LogException (e.InnerException);
            }
            return;
        }
        Console.WriteLine (name + " has no method " + method);
    }

    // A touch begins at the object's screen point for one frame.
    public static void Tap (string name) {
        GameObject target = Find (name);
        if (target == null) return;
        Input.SetTouch (Camera.main.WorldToScreenPoint (target.transform.position));
        EngineLoop.Step ();
    }

    public static void Key (string name) {
        // Enum.TryParse also accepts a number, so "key 1" parses too; an unknown name prints the
        // message and no frame is stepped.
        if (!Enum.TryParse (name, out KeyCode key)) {
            Console.WriteLine ("no key named " + name);
            return;
        }
        Input.SetKey (key);
        EngineLoop.Step ();
    }

    // The two objects touch in the next frame; says whether they did.
    public static bool Hit (string name, string other) {
        GameObject first = Find (name), second = Find (other);
        if (first == null || second == null) return false;
        Collider2D a = first.GetComponent<Collider2D> (), b = second.GetComponent<Collider2D> ();
        if (a == null || b == null) {
            Console.WriteLine ("both need a collider");
            return false;
        }
        bool touched = false;
        // touched is set only by the callback handed to Step, so it stays false unless that
        // callback runs and Touch reports contact.
        EngineLoop.Step (() => touched = Physics2D.Touch (a, b));
        if (!touched) Console.WriteLine ("no contact");
        return touched;
    }

    public static void Wait (float seconds) {
        // The bound is seconds over frame_time, rounded to the nearest whole number; with a
        // frame_time of 0.02, wait 1 runs 50 frames. Zero or negative seconds run none, and a quit
        // ends the loop early.
        for (int i = 0; i < Math.Round (seconds / EngineLoop.frame_time) && !Application.has_quit; i++) EngineLoop.Step ();
    }

    public static void Show (string name) {
        GameObject target = Find (name);
        if (target == null) return;
        Console.WriteLine ("{0}: active {1}, tag {2}, position {3}, z {4}", target.name, target.activeSelf,
            target.tag, target.transform.position, target.transform.eulerAngles.z);
        // Transform is skipped because its position and z were printed above; DeclaredOnly keeps
        // only the members the component's own class declares, leaving out inherited ones such as
        // name and tag.
        foreach (Component component in target.GetComponents<Component> ().Where (c => !(c is Transform))) {
            Type type = component.GetType ();
            BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            var values = type.GetFields (flags).Select (f => f.Name + " " + Format (f.GetValue (component)))
                .Concat (type.GetProperties (flags).Where (p => p.GetIndexParameters ().Length == 0)
                    .Select (p => p.Name + " " + Format (p.GetValue (component))));
            Console.WriteLine ("  " + type.Name + ": " + string.Join (", ", values));
        }
    }

    static string Format (object value) {
        // Engine objects print as their name, collections as a bracketed space-separated list
        // formatted recursively, such as [a b]; a string is kept out of the list case because it
        // is itself an IEnumerable of characters.
        if (value is UnityEngine.Object obj) return obj == null ? "null" : obj.name;
        if (value is IEnumerable list && !(value is string)) return "[" + string.Join (" ", list.Cast<object> ().Select (Format)) + "]";
        return value == null ? "null" : value.ToString ();
    }

    public static void List () {
        Console.WriteLine (string.Join (" ", UnityEngine.Object.FindObjectsOfType<GameObject> ().Select (o => o.name)));
    }
}
