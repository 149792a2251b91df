// A plain stand-in for the Unity engine's player loop, time, input, random, prefs and scenes, not Unity
// itself: no rendering, physics or sound. The host feeds time (Frame, Run), input (Input.axes) and
// collisions (Collide), and builds the scenes that SceneManager.LoadScene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static List<Transform> roots = new List<Transform>();
        static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static List<(MonoBehaviour owner, IEnumerator routine, float at)> routines = new List<(MonoBehaviour, IEnumerator, float)>();

        // A fresh world: no objects, time 0, no input, empty prefs.
        public static void Reset()
        {
            roots = new List<Transform>();
            started.Clear();
            routines.Clear();
            Time.fixedTime = 0;
            Input.axes.Clear();
            PlayerPrefs.values.Clear();
        }

        // One frame of one fixed step: Start once for new behaviours, then Update, then due coroutines.
        public static void Frame()
        {
            Time.fixedTime += Time.deltaTime;
            var behaviours = roots.SelectMany(t => t.gameObject.ActiveTree())
                .SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
            foreach (var b in behaviours)
                if (started.Add(b))
                    Send(b, "Start");
            foreach (var b in behaviours)
                Send(b, "Update");
            foreach (var r in routines.ToList())
                if (r.at <= Time.fixedTime && routines.Remove(r) && r.owner.gameObject.activeInHierarchy)
                    Resume(r.owner, r.routine);
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < (int)(seconds / Time.deltaTime); i++)
                Frame();
        }

        // Each object's behaviours get OnCollisionEnter2D with the other object.
        public static void Collide(GameObject a, GameObject b)
        {
            foreach (var (self, other) in new[] { (a, b), (b, a) })
                foreach (var m in self.components.OfType<MonoBehaviour>())
                    Send(m, "OnCollisionEnter2D", new Collision2D { gameObject = other });
        }

        // As the engine does, an exception in a script is logged and the game goes on.
        static void Send(MonoBehaviour b, string method, params object[] args)
        {
            if (!b.gameObject.activeInHierarchy)
                return;
            try
            {
                b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((owner, routine, Time.fixedTime + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
        }
    }

    public static class Time
    {
        public static float fixedTime;
        public static float deltaTime = 1;
    }

    public static class Input
    {
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    }

    public static class Random
    {
        static System.Random generator = new System.Random();
        public static void InitState(int seed) => generator = new System.Random(seed);
        public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> values = new Dictionary<string, int>();
        public static int GetInt(string key) => values.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => values[key] = value;
    }

    public class WaitForSeconds
    {
        public float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The host's scenes by name, as the build settings list them.
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        public static void LoadScene(string sceneName)
        {
            foreach (var t in Engine.roots.ToList())
                Object.Destroy(t.gameObject);
            scenes[sceneName]();
        }
    }
}
