// Stand-in of the Unity engine's components, UI and social platform, not the engine itself: each
// keeps the state that the game's scripts set and read. Nothing renders, plays sound or moves.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {

    public class Sprite : Object { }

    public class TextAsset : Object {
        public TextAsset (string text) {
            this.text = text;
        }

        public string text { get; private set; }
    }

    public class Camera {
        // Screen points are world points.
        public static Camera main { get; } = new Camera ();

        public Vector3 ScreenToWorldPoint (Vector3 position) {
            return position;
        }

        public Vector3 WorldToScreenPoint (Vector3 position) {
            return position;
        }
    }

    public class SpriteRenderer : Component {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TextMesh : Component {
        public string text;
    }

    public class Animator : Component {
        public string state;

        public void Play (string stateName, int layer, float normalizedTime) {
            state = stateName;
        }
    }

    public class AudioSource : Component {
        /// <summary>
        /// isPlaying stays true until Stop is called; in Unity it turns false by itself once a clip
        /// that does not loop has ended.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play () {
            isPlaying = true;
        }

        public void Stop () {
            isPlaying = false;
        }
    }

    public class ParticleSystem : Component {
        Color start_color = Color.white;

        /// <summary>
        /// isPlaying stays true until Stop here; in Unity it also turns false on its own when a
        /// system that does not loop has finished.
        /// </summary>
        public bool isPlaying { get; private set; }
        public MainModule main { get { return new MainModule (this); } }

        public void Play () {
            isPlaying = true;
        }

        public void Stop () {
            isPlaying = false;
        }

        public struct MainModule {
            ParticleSystem system;

            internal MainModule (ParticleSystem system) {
                this.system = system;
            }

            public Color startColor { get { return system.start_color; } set { system.start_color = value; } }

            public override string ToString () {
                return "startColor " + startColor;
            }
        }
    }

    public class Rigidbody2D : Component {
        public Vector2 velocity;
        public float angularVelocity;
        public RigidbodyType2D bodyType;
        bool sleeping;

        // A force acts over one physics step on a body of mass 1.
        public void AddForce (Vector2 force) {
            velocity += force * Time.fixedDeltaTime;
        }

        public void Sleep () {
            velocity = new Vector2 ();
            angularVelocity = 0;
            sleeping = true;
        }

        /// <summary>
        /// Only WakeUp ends the sleep here, and AddForce leaves the flag set, whereas Unity wakes a
        /// sleeping body on its own when a force is added or another body touches it.
        /// </summary>
        public void WakeUp () {
            sleeping = false;
        }

        public bool IsSleeping () {
            return sleeping;
        }
    }

    public class Collider2D : Component {
        public bool isTrigger;
    }

    public class Collision2D {
        internal Collision2D (Collider2D collider) {
            this.collider = collider;
        }

        public Collider2D collider { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public struct RaycastHit2D {
        public Collider2D collider;
    }

    public static class Physics2D {
        static HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)> ();

        // The first collider along the ray from origin, each a disc of half a unit around its
        // active object; discs holding origin come first, the nearest centre first. A zero
        // direction tests origin alone.
        public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction) {
            RaycastHit2D hit = new RaycastHit2D ();
            float nearest = float.MaxValue, along = float.MaxValue;
            float length = Vector2.Distance (direction, Vector2.zero);
            foreach (Collider2D collider in Object.FindObjectsOfType<Collider2D> ()) {
                Vector2 offset = (Vector2) collider.transform.position - origin;
                float distance = Vector2.Distance (offset, Vector2.zero);
                float ahead = length == 0 ? 0 : (offset.x * direction.x + offset.y * direction.y) / length;
                float aside = 0.25f - (distance * distance - ahead * ahead);
                float reach = distance <= 0.5f ? 0 : ahead > 0 && aside >= 0 ? ahead - (float) Math.Sqrt (aside) : float.MaxValue;
                if (reach < along || (reach == along && reach < float.MaxValue && distance < nearest)) {
                    hit.collider = collider;
                    along = reach;
                    nearest = distance;
                }
            }
            return hit;
        }

        public static void IgnoreCollision (Collider2D collider1, Collider2D collider2) {
            ignored.Add ((collider1, collider2));
            ignored.Add ((collider2, collider1));
        }

        // Stand-in only: the player's contact between two colliders. A pair that ignores each
        // other, or a sleeping body, does not touch; a trigger gets OnTriggerEnter2D on both.
        public static bool Touch (Collider2D a, Collider2D b) {
            if (ignored.Contains ((a, b)) || Sleeping (a) || Sleeping (b)) return false;
            if (a.isTrigger || b.isTrigger) {
                a.gameObject.Send ("OnTriggerEnter2D", b);
                b.gameObject.Send ("OnTriggerEnter2D", a);
            } else {
                a.gameObject.Send ("OnCollisionEnter2D", new Collision2D (b));
                b.gameObject.Send ("OnCollisionEnter2D", new Collision2D (a));
            }
            return true;
        }

        static bool Sleeping (Collider2D collider) {
            Rigidbody2D body = collider.GetComponent<Rigidbody2D> ();
            return body != null && body.IsSleeping ();
        }
    }

    public static class Social {
        public static ISocialPlatform Active { get; set; }
        public static ILocalUser localUser { get { return Active.localUser; } }

        public static void ReportScore (long score, string board, Action<bool> callback) {
            Active.ReportScore (score, board, callback);
        }

        public static void ReportProgress (string achievementID, double progress, Action<bool> callback) {
            Active.ReportProgress (achievementID, progress, callback);
        }

        public static void ShowAchievementsUI () {
            Active.ShowAchievementsUI ();
        }

        public static void ShowLeaderboardUI () {
            Active.ShowLeaderboardUI ();
        }
    }
}

namespace UnityEngine.SocialPlatforms {

    public interface ILocalUser {
        bool authenticated { get; }
        void Authenticate (Action<bool> callback);
    }

    public interface ISocialPlatform {
        ILocalUser localUser { get; }
        void ReportScore (long score, string board, Action<bool> callback);
        void ReportProgress (string achievementID, double progress, Action<bool> callback);
        void ShowAchievementsUI ();
        void ShowLeaderboardUI ();
    }
}

namespace UnityEngine.UI {

    public class Text : Component {
        public string text;
        public Color color = new Color (0, 0, 0);
    }

    public class Image : Component {
        float fill_amount = 1;

        public Sprite sprite;
        public float fillAmount { get { return fill_amount; } set { fill_amount = Mathf.Clamp01 (value); } }
    }
}
