// A plain stand-in for the Unity engine's math, 2D, animation, audio and UI types and for TextMesh Pro,
// not Unity itself: they hold their values for the host to read; nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color white => new Color(1, 1, 1, 1);
        public static Color blue => new Color(0, 0, 1, 1);
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class SpriteRenderer : Component
    {
        public bool enabled = true;
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// Any name is accepted, and floats and integers share one table, unlike Unity, which warns
        /// about parameters its controller lacks.
        /// </summary>
        Dictionary<string, float> parameters = new Dictionary<string, float>();
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.GetValueOrDefault(name);
        public int GetInteger(string name) => (int)parameters.GetValueOrDefault(name);
    }

    public class AudioSource : Behaviour
    {
        public AudioClip lastPlayed;
        /// <summary>
        /// Nothing plays and volumeScale is ignored; the clip is only kept in lastPlayed, where
        /// Unity plays it once.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) => lastPlayed = clip;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour { }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Behaviour
    {
        public string text;
    }

    public class TextMeshPro : TMP_Text { }
    public class TextMeshProUGUI : TMP_Text { }
}
