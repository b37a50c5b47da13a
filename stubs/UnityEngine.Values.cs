// Stand-in of the Unity engine's value types and maths, not the engine itself: only what the
// game's scripts and the text player use.
using System;
using System.Globalization;

namespace UnityEngine {

    public struct Vector2 {
        public float x, y;

        public Vector2 (float x, float y) {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero { get { return new Vector2 (); } }

        public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2 (a.x + b.x, a.y + b.y); }
        public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2 (a.x - b.x, a.y - b.y); }
        public static Vector2 operator * (Vector2 a, float d) { return new Vector2 (a.x * d, a.y * d); }
        public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
        public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }

        public static Vector2 Lerp (Vector2 a, Vector2 b, float t) {
            return new Vector2 (Mathf.Lerp (a.x, b.x, t), Mathf.Lerp (a.y, b.y, t));
        }

        public static float Distance (Vector2 a, Vector2 b) {
            return (float) Math.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
        }

        public override string ToString () {
            return string.Format (CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
        }
    }

    public struct Vector3 {
        public float x, y, z;

        public Vector3 (float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator - (Vector3 a) { return new Vector3 (-a.x, -a.y, -a.z); }
        public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }

        public override string ToString () {
            return string.Format (CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    // Holds the Euler angles: the stand-in turns about z only.
    public struct Quaternion {
        public Vector3 eulerAngles;
        public static Quaternion identity { get { return new Quaternion (); } }
    }

    public struct Color {
        public float r, g, b, a;

        public Color (float r, float g, float b, float a = 1f) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red { get { return new Color (1, 0, 0); } }
        public static Color green { get { return new Color (0, 1, 0); } }
        public static Color blue { get { return new Color (0, 0, 1); } }
        public static Color yellow { get { return new Color (1, 0.92f, 0.016f); } }
        public static Color cyan { get { return new Color (0, 1, 1); } }
        public static Color magenta { get { return new Color (1, 0, 1); } }
        public static Color white { get { return new Color (1, 1, 1); } }

        public static Color Lerp (Color a, Color b, float t) {
            return new Color (Mathf.Lerp (a.r, b.r, t), Mathf.Lerp (a.g, b.g, t), Mathf.Lerp (a.b, b.b, t), Mathf.Lerp (a.a, b.a, t));
        }

        public override string ToString () {
            return string.Format (CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    public struct Color32 {
        public byte r, g, b, a;

        public Color32 (byte r, byte g, byte b, byte a) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static implicit operator Color (Color32 c) { return new Color (c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
        /// <summary>
        /// Channels are not clamped first here; Unity clamps each one to 0 to 1 before scaling, so
        /// out-of-range colours convert differently.
        /// </summary>
        public static implicit operator Color32 (Color c) {
            return new Color32 ((byte) Math.Round (c.r * 255), (byte) Math.Round (c.g * 255), (byte) Math.Round (c.b * 255), (byte) Math.Round (c.a * 255));
        }
    }

    public static class Mathf {
        public static float Abs (float f) { return Math.Abs (f); }
        public static float Floor (float f) { return (float) Math.Floor (f); }
        public static float Round (float f) { return (float) Math.Round (f); }
        public static int CeilToInt (float f) { return (int) Math.Ceiling (f); }
        public static float Clamp01 (float f) { return Math.Clamp (f, 0f, 1f); }
        public static float Min (params float[] values) { return values.Length == 0 ? 0 : System.Linq.Enumerable.Min (values); }
        public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp01 (t); }
    }

    public static class Random {
        static System.Random generator = new System.Random ();

        // The maximum is excluded.
        public static int Range (int min, int max) {
            return generator.Next (min, max);
        }

        /// <summary>
        /// The maximum is excluded here because NextDouble stays below 1, whereas Unity's float
        /// Range can return it.
        /// </summary>
        public static float Range (float min, float max) {
            return min + (float) generator.NextDouble () * (max - min);
        }
    }

    /// <summary>
    /// Only None and Escape exist here, as 0 and 1; Unity's KeyCode names every key and numbers
    /// Escape 27, so a key given by number parses differently.
    /// </summary>
    public enum KeyCode { None, Escape }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }
}
