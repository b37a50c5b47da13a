// Stand-in of the Unity engine, not the engine itself: the plain parts of it that the game's
// scripts and the text player call, so that the scripts run without Unity. Nothing renders, plays
// sound or simulates physics; frames, objects, scenes and saved prefs do their simple real work.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

    public class Object {
        string object_name;
        internal bool destroyed;

        public virtual string name { get { return object_name; } set { object_name = value; } }
        internal virtual bool alive { get { return !destroyed; } }

        static bool Alive (Object obj) {
            return !ReferenceEquals (obj, null) && obj.alive;
        }

        // A destroyed object equals null, as in the engine.
        public static bool operator == (Object a, Object b) {
            if (ReferenceEquals (a, null)) return !Alive (b);
            if (ReferenceEquals (b, null)) return !Alive (a);
            return ReferenceEquals (a, b);
        }

        public static bool operator != (Object a, Object b) {
            return !(a == b);
        }

        public static implicit operator bool (Object obj) {
            return Alive (obj);
        }

        public override bool Equals (object other) {
            return ReferenceEquals (this, other);
        }

        public override int GetHashCode () {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode (this);
        }

        public override string ToString () {
            return name;
        }

        public static T Instantiate<T> (T original) where T : Object {
            // Only a GameObject can be copied here: a component passed in fails the cast, unlike
            // Unity, which clones the component's whole object and returns the copy's component.
            // The copy also starts active, while Unity's keeps the original's active state.
            return (T) (Object) EngineLoop.Copy ((GameObject) (Object) original);
        }

        public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object {
            GameObject copy = EngineLoop.Copy ((GameObject) (Object) original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return (T) (Object) copy;
        }

        // Takes effect at the end of the frame.
        public static void Destroy (Object obj) {
            // Destroying a component does nothing in this stub, while Unity removes that component
            // from its object.
            if (obj is GameObject game_object) EngineLoop.to_destroy.Add (game_object);
        }

        public static void DontDestroyOnLoad (Object obj) {
            ((GameObject) obj).transform.root.gameObject.kept = true;
        }

        public static T[] FindObjectsOfType<T> () where T : Object {
            return EngineLoop.objects.Where (o => o.activeInHierarchy)
                .SelectMany (o => o.components.Cast<Object> ().Prepend (o)).OfType<T> ().ToArray ();
        }
    }

    public sealed class GameObject : Object {
        public string tag = "Untagged";
        bool active_self = true;
        internal bool kept;
        internal List<Component> components = new List<Component> ();

        public GameObject (string name) {
            this.name = name;
            Attach (new Transform ());
            EngineLoop.objects.Add (this);
        }

        public Transform transform { get { return (Transform) components[0]; } }
        public bool activeSelf { get { return active_self; } }
        public bool activeInHierarchy {
            get { return active_self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// No OnEnable or OnDisable is sent here, unlike Unity, which sends them to the object's
        /// behaviours when this changes whether they are active.
        /// </summary>
        public void SetActive (bool value) {
            active_self = value;
        }

        internal void Attach (Component component) {
            component.gameObject = this;
            if (component is Transform && components.Count > 0) components[0] = component;
            else components.Add (component);
        }

        // Like the engine's serializer, null lists and arrays that it would save start out empty.
        public T AddComponent<T> () where T : Component, new () {
            T component = new T ();
            foreach (FieldInfo field in EngineLoop.OwnFields (typeof (T))) {
                bool saved = field.IsPublic || field.IsDefined (typeof (SerializeField));
                bool list = field.FieldType.IsArray || (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition () == typeof (List<>));
                if (saved && list && field.GetValue (component) == null) {
                    field.SetValue (component, field.FieldType.IsArray
                        ? Array.CreateInstance (field.FieldType.GetElementType (), 0)
                        : Activator.CreateInstance (field.FieldType));
                }
            }
            Attach (component);
            return component;
        }

        public T GetComponent<T> () {
            return components.OfType<T> ().FirstOrDefault ();
        }

        public T[] GetComponents<T> () {
            return components.OfType<T> ().ToArray ();
        }

        // This object and its active descendants.
        public T[] GetComponentsInChildren<T> () {
            return transform.Tree ().Where (t => t.gameObject.activeInHierarchy)
                .SelectMany (t => t.gameObject.components.OfType<T> ()).ToArray ();
        }

        public static GameObject Find (string name) {
            // Only exact names match here, while Unity also accepts a path with slashes.
            return EngineLoop.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
        }

        internal void Send (string method, object argument) {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour> ().ToList ()) behaviour.Call (method, argument);
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        internal override bool alive { get { return !destroyed && gameObject.alive; } }

        public T GetComponent<T> () {
            return gameObject.GetComponent<T> ();
        }

        public T[] GetComponentsInChildren<T> () {
            return gameObject.GetComponentsInChildren<T> ();
        }
    }

    public class Transform : Component {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3 (1, 1, 1);
        Vector3 euler;
        Transform parent_transform;
        internal List<Transform> children = new List<Transform> ();

        public Vector3 position {
            // The parent's rotation and scale are ignored here, unlike Unity, so the world
            // position is just the sum of local positions up the chain.
            get { return parent_transform == null ? localPosition : parent_transform.position + localPosition; }
            set { localPosition = parent_transform == null ? value : value - parent_transform.position; }
        }

        // Kept in 0..360, as the engine reports them.
        public Vector3 eulerAngles {
            get { return euler; }
            set { euler = new Vector3 (Wrap (value.x), Wrap (value.y), Wrap (value.z)); }
        }

        static float Wrap (float angle) {
            return (angle % 360 + 360) % 360;
        }

        public Quaternion rotation {
            get { return new Quaternion { eulerAngles = euler }; }
            set { eulerAngles = value.eulerAngles; }
        }

        public Vector3 right {
            // Only the z angle is used here, while Unity derives right from the whole rotation.
            get {
                double radians = euler.z * Math.PI / 180;
                return new Vector3 ((float) Math.Cos (radians), (float) Math.Sin (radians), 0);
            }
        }

        // Setting the parent keeps the world position.
        public Transform parent {
            get { return parent_transform; }
            set {
                Vector3 world = position;
                SetParent (value);
                position = world;
            }
        }

        internal void SetParent (Transform value) {
            if (parent_transform != null) parent_transform.children.Remove (this);
            parent_transform = value;
            if (value != null) value.children.Add (this);
        }

        public Transform root { get { return parent_transform == null ? this : parent_transform.root; } }

        public Transform GetChild (int index) {
            return children[index];
        }

        public void Rotate (float x, float y, float z) {
            eulerAngles = euler + new Vector3 (x, y, z);
        }

        internal IEnumerable<Transform> Tree () {
            return children.SelectMany (child => child.Tree ()).Prepend (this);
        }
    }

    public class RectTransform : Transform {
        public Vector2 sizeDelta;
        /// <summary>
        /// Equal to localPosition in this stub, whereas Unity measures it from the anchors'
        /// reference point.
        /// </summary>
        public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = value; } }
    }

    public class Coroutine { }

    public class WaitForSeconds {
        internal float seconds;

        public WaitForSeconds (float seconds) {
            this.seconds = seconds;
        }
    }

    public class MonoBehaviour : Component {
        internal bool awoken, started;
        List<(double due, string method)> invokes = new List<(double, string)> ();
        List<Routine> routines = new List<Routine> ();
        static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo> ();

        class Routine {
            public IEnumerator steps;
            public double wake;
            public int frame;
        }

        public void Invoke (string methodName, float time) {
            invokes.Add ((EngineLoop.time + time, methodName));
        }

        // Runs at once up to its first yield.
        public Coroutine StartCoroutine (IEnumerator routine) {
            Routine started_routine = new Routine { steps = routine };
            routines.Add (started_routine);
            Advance (started_routine);
            return new Coroutine ();
        }

        public Coroutine StartCoroutine (string methodName) {
            return StartCoroutine ((IEnumerator) Method (GetType (), methodName, 0).Invoke (this, null));
        }

        public void StopAllCoroutines () {
            routines.Clear ();
        }

        public static void print (object message) {
            Debug.Log (message);
        }

        void Advance (Routine routine) {
            try {
                if (!routine.steps.MoveNext ()) {
                    routines.Remove (routine);
                    return;
                }
            } catch (Exception e) {
                routines.Remove (routine);
                Debug.LogException (e);
                return;
            }
            routine.frame = EngineLoop.frame + 1;
            // Any yielded value other than WaitForSeconds, a Coroutine included, just waits one
            // frame here, while Unity waits for a yielded coroutine to finish.
            routine.wake = routine.steps.Current is WaitForSeconds wait ? EngineLoop.time + wait.seconds : 0;
        }

        // Due invokes, then coroutines whose wait is over.
        internal void RunDue () {
            foreach (var invoke in invokes.Where (i => i.due <= EngineLoop.time + 1e-6).ToList ()) {
                invokes.Remove (invoke);
                if (alive) Call (invoke.method);
            }
            foreach (Routine routine in routines.Where (r => r.frame <= EngineLoop.frame && r.wake <= EngineLoop.time + 1e-6).ToList ()) {
                if (alive) Advance (routine);
            }
        }

        static MethodInfo Method (Type type, string name, int arguments) {
            if (!methods.TryGetValue ((type, name, arguments), out MethodInfo method)) {
                method = type.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault (m => m.Name == name && m.GetParameters ().Length == arguments);
                methods[(type, name, arguments)] = method;
            }
            return method;
        }

        // Calls the script's own method of that name, if it has one; an error is logged and play goes on.
        internal void Call (string name, params object[] arguments) {
            MethodInfo method = Method (GetType (), name, arguments.Length);
            if (method == null || method.DeclaringType == typeof (MonoBehaviour)) return;
            try {
                method.Invoke (this, arguments);
            } catch (TargetInvocationException e) {
                Debug.LogException (e.InnerException);
            }
        }
    }

    /// <summary>
    /// Stand-in of the engine's player loop, which the text player drives: one Step is one frame
    /// of 0.02 seconds.
    /// </summary>
    public static class EngineLoop {
        public const float frame_time = 0.02f;
        internal static double time;
        internal static int frame;
        internal static List<GameObject> objects = new List<GameObject> ();
        internal static List<GameObject> to_destroy = new List<GameObject> ();

        // contacts runs in the frame's physics step, after FixedUpdate.
        public static void Step (Action contacts = null) {
            time += frame_time;
            frame++;
            SceneManagement.SceneManager.SwitchIfDue ();
            List<MonoBehaviour> behaviours = objects.Where (o => o.activeInHierarchy)
                .SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
            // Awake runs at the next Step here, while Unity calls it as soon as an active object
            // is created or the component is added.
            Run (behaviours, b => !b.awoken, b => { b.awoken = true; b.Call ("Awake"); });
            Run (behaviours, b => !b.started, b => { b.started = true; b.Call ("Start"); });
            Run (behaviours, b => true, b => b.Call ("FixedUpdate"));
            if (contacts != null) contacts ();
            Run (behaviours, b => true, b => b.Call ("Update"));
            Run (behaviours, b => true, b => b.RunDue ());
            Input.Clear ();
            foreach (GameObject game_object in to_destroy.ToList ()) Kill (game_object);
            to_destroy.Clear ();
        }

        static void Run (List<MonoBehaviour> behaviours, Func<MonoBehaviour, bool> due, Action<MonoBehaviour> call) {
            foreach (MonoBehaviour behaviour in behaviours) {
                if (behaviour.alive && behaviour.gameObject.activeInHierarchy && due (behaviour)) call (behaviour);
            }
        }

        // Takes a built object and its children out of the scene: a prefab for Instantiate.
        public static GameObject Prefab (GameObject original) {
            foreach (Transform part in original.transform.Tree ()) objects.Remove (part.gameObject);
            return original;
        }

        // Destroys every object, kept ones too: a fresh start.
        public static void Reset () {
            foreach (GameObject game_object in objects.ToList ()) Kill (game_object);
            to_destroy.Clear ();
        }

        internal static void Unload () {
            foreach (GameObject game_object in objects.Where (o => !o.transform.root.gameObject.kept).ToList ()) Kill (game_object);
        }

        static void Kill (GameObject game_object) {
            foreach (Transform part in game_object.transform.Tree ()) {
                part.gameObject.destroyed = true;
                objects.Remove (part.gameObject);
            }
        }

        // Copies the tree and its components field by field; references into the tree point at the copies.
        internal static GameObject Copy (GameObject original) {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object> ();
            GameObject copy = CopyTree (original, null, copies);
            foreach (var pair in copies.Where (p => p.Key is Component && !(p.Key is Transform)).ToList ()) {
                foreach (FieldInfo field in OwnFields (pair.Key.GetType ())) {
                    field.SetValue (pair.Value, CopyValue (field.GetValue (pair.Key), copies));
                }
            }
            copy.name = original.name + "(Clone)";
            copy.SetActive (true);
            return copy;
        }

        // A component's own fields, without the engine's bookkeeping in Component and MonoBehaviour.
        internal static IEnumerable<FieldInfo> OwnFields (Type type) {
            for (; type != typeof (MonoBehaviour) && type != typeof (Component); type = type.BaseType) {
                foreach (FieldInfo field in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) yield return field;
            }
        }

        static GameObject CopyTree (GameObject original, Transform parent, Dictionary<Object, Object> copies) {
            GameObject copy = new GameObject (original.name) { tag = original.tag };
            copy.SetActive (original.activeSelf);
            Transform transform = (Transform) Activator.CreateInstance (original.transform.GetType ());
            transform.localPosition = original.transform.localPosition;
            transform.localScale = original.transform.localScale;
            transform.eulerAngles = original.transform.eulerAngles;
            if (transform is RectTransform rect) rect.sizeDelta = ((RectTransform) original.transform).sizeDelta;
            copy.Attach (transform);
            transform.SetParent (parent);
            copies[original] = copy;
            copies[original.transform] = transform;
            foreach (Component component in original.components.Skip (1)) {
                Component component_copy = (Component) Activator.CreateInstance (component.GetType (), true);
                copy.Attach (component_copy);
                copies[component] = component_copy;
            }
            foreach (Transform child in original.transform.children) CopyTree (child.gameObject, transform, copies);
            return copy;
        }

        static object CopyValue (object value, Dictionary<Object, Object> copies) {
            if (value is Object obj && copies.TryGetValue (obj, out Object copy)) return copy;
            if (value is Array array) {
                Array new_array = Array.CreateInstance (array.GetType ().GetElementType (), array.Length);
                for (int i = 0; i < array.Length; i++) new_array.SetValue (CopyValue (array.GetValue (i), copies), i);
                return new_array;
            }
            if (value is IList list && value.GetType ().IsGenericType) {
                IList new_list = (IList) Activator.CreateInstance (value.GetType ());
                foreach (object item in list) new_list.Add (CopyValue (item, copies));
                return new_list;
            }
            return value;
        }
    }

    public class AsyncOperation {
        internal string scene;
        public bool allowSceneActivation = true;
        public bool isDone { get; internal set; }
        /// <summary>
        /// Progress is 0.9 as soon as the load is asked for, while in Unity it climbs from 0 toward
        /// 0.9 as the scene loads.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0.9f; } }
    }

    public static class Debug {
        public static void Log (object message) {
            Console.WriteLine (message);
        }

        public static void LogException (Exception exception) {
            // Only the type and message are printed, while Unity's console also shows the stack
            // trace.
            Console.WriteLine (exception.GetType ().Name + ": " + exception.Message);
        }
    }

    public static class Time {
        /// <summary>
        /// Both are fixed at 0.02 here, while Unity's deltaTime changes from frame to frame.
        /// </summary>
        public static float deltaTime { get { return EngineLoop.frame_time; } }
        public static float fixedDeltaTime { get { return EngineLoop.frame_time; } }
    }

    public static class Screen {
        public static int width { get { return 1080; } }
    }

    public static class Application {
        // Stand-in only: the text player stops once this is set.
        public static bool has_quit;

        public static void Quit () {
            has_quit = true;
        }
    }

    public struct Touch {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input {
        static List<Touch> touches = new List<Touch> ();
        static HashSet<KeyCode> keys = new HashSet<KeyCode> ();

        public static int touchCount { get { return touches.Count; } }

        public static Touch GetTouch (int index) {
            return touches[index];
        }

        public static bool GetKey (KeyCode key) {
            return keys.Contains (key);
        }

        // Stand-in only: the player's input, held for the next frame.
        public static void SetTouch (Vector2 position) {
            // Each touch here is in the Began phase and lasts one frame, since Input.Clear empties
            // the list at the end of each Step. Unity follows a touch through its Moved and Ended
            // phases.
            touches.Add (new Touch { position = position, phase = TouchPhase.Began });
        }

        public static void SetKey (KeyCode key) {
            keys.Add (key);
        }

        internal static void Clear () {
            touches.Clear ();
            keys.Clear ();
        }
    }

    public static class PlayerPrefs {
        static Dictionary<string, string> values = new Dictionary<string, string> ();
        static string file;

        // Stand-in only: keeps the prefs in this file, read now and written on each change.
        public static void UseFile (string path) {
            file = path;
            values.Clear ();
            if (File.Exists (path)) {
                foreach (string line in File.ReadAllLines (path)) {
                    string[] parts = line.Split ('\t');
                    values[parts[0]] = parts[1];
                }
            }
        }

        public static string GetString (string key) {
            return values.TryGetValue (key, out string value) ? value : "";
        }

        public static int GetInt (string key) {
            // Parsing the stored text lets GetInt read a value saved with SetString, unlike Unity,
            // which keeps ints and strings apart and gives 0 for a key of the other type.
            int.TryParse (GetString (key), out int value);
            return value;
        }

        public static void SetString (string key, string value) {
            values[key] = value;
            Save ();
        }

        public static void SetInt (string key, int value) {
            SetString (key, value.ToString ());
        }

        public static void DeleteAll () {
            values.Clear ();
            Save ();
        }

        static void Save () {
            if (file != null) File.WriteAllLines (file, values.Select (pair => pair.Key + "\t" + pair.Value));
        }
    }

    public class HeaderAttribute : Attribute {
        public HeaderAttribute (string header) { }
    }

    public class SerializeField : Attribute { }
}

namespace UnityEngine.SceneManagement {

    public static class SceneManager {
        // Stand-in only: the scene builders, registered by the text player.
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
        static AsyncOperation pending;

        public static AsyncOperation LoadSceneAsync (string sceneName) {
            pending = new AsyncOperation { scene = sceneName };
            return pending;
        }

        public static void LoadScene (string sceneName) {
            pending = null;
            // The switch happens at once here, while Unity's LoadScene completes in the next
            // frame.
            Switch (sceneName);
        }

        internal static void SwitchIfDue () {
            if (pending != null && pending.allowSceneActivation) {
                AsyncOperation done = pending;
                pending = null;
                Switch (done.scene);
                done.isDone = true;
            }
        }

        static void Switch (string sceneName) {
            EngineLoop.Unload ();
            // A name that is not registered throws KeyNotFoundException here, while Unity logs an
            // error and loads nothing.
            scenes[sceneName] ();
        }
    }
}
