// Stand-in for the Unity engine's player loop, time, input, prefs, log and random numbers. There is
// no physics and no renderer: a host plays contacts and visibility changes with SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// The player loop. A host runs it for a given time at a fixed step; real time here is the loop's
    /// unscaled time, so that a run is quick and repeatable.
    /// </summary>
    public static class Engine
    {
        class Scheduled
        {
            public MonoBehaviour owner;
            public Action call;
            public IEnumerator routine;
            public double due;
            public bool realtime;
        }

        const double Epsilon = 1e-6;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Scheduled> scheduled = new List<Scheduled>();
        static readonly List<(Object obj, double due)> removals = new List<(Object, double)>();
        static double time, realtime;
        static bool loading;

        public static void Run(float seconds, float step = 0.02f)
        {
            for (int i = (int)Math.Round(seconds / step); i > 0; i--)
            {
                Frame(step);
            }
        }

        /// <summary>
        /// One frame: Start where it is due, Update, the navmesh agents, due invokes and coroutines,
        /// LateUpdate, removals, then a pending scene load.
        /// </summary>
        public static void Frame(float step)
        {
            Time.deltaTime = step * Time.timeScale;
            time += Time.deltaTime;
            realtime += step;
            var live = objects.Where(g => g.InScene && g.activeInHierarchy).SelectMany(g => g.components).ToList();
            var behaviours = live.OfType<MonoBehaviour>().ToList();
            foreach (var b in behaviours.Where(Runs).Where(b => !b.started))
            {
                b.started = true;
                b.Call("Start");
            }
            foreach (var b in behaviours.Where(Runs))
            {
                b.Call("Update");
            }
            foreach (var c in live.OfType<Behaviour>().Where(c => c.enabled && !c.destroyed))
            {
                c.Tick(Time.deltaTime);
            }
            foreach (var s in scheduled.ToList())
            {
                if (!scheduled.Contains(s) || (s.realtime ? realtime : time) + Epsilon < s.due)
                {
                    continue;
                }
                scheduled.Remove(s);
                if (s.owner)
                {
                    if (s.call != null) s.call(); else Resume(s.owner, s.routine);
                }
            }
            foreach (var b in behaviours.Where(Runs))
            {
                b.Call("LateUpdate");
            }
            foreach (var r in removals.Where(r => time + Epsilon >= r.due).ToList())
            {
                removals.Remove(r);
                Remove(r.obj);
            }
            Input.down.Clear();
            GvrViewer.Instance.Triggered = false;
            SceneManager.LoadPending();
        }

        static bool Runs(MonoBehaviour b) => b.enabled && b && b.gameObject.activeInHierarchy;

        internal static void Schedule(MonoBehaviour owner, Action call, IEnumerator routine, float wait, bool real) =>
            scheduled.Add(new Scheduled { owner = owner, call = call, routine = routine, realtime = real, due = (real ? realtime : time) + wait });

        /// <summary>
        /// Runs a coroutine to its next wait: WaitForSeconds in game time, WaitForSecondsRealtime in
        /// real time.
        /// </summary>
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                var real = routine.Current as WaitForSecondsRealtime;
                Schedule(owner, null, routine, real?.seconds ?? (routine.Current as WaitForSeconds)?.seconds ?? 0, real != null);
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner) => scheduled.RemoveAll(s => s.owner == owner && s.routine != null);

        internal static void Destroy(Object obj, float t) => removals.Add((obj, time + t));

        static void Remove(Object obj)
        {
            if (obj is GameObject go)
            {
                foreach (var g in go.Tree().ToList())
                {
                    g.destroyed = true;
                    g.components.ForEach(c => c.destroyed = true);
                    objects.Remove(g);
                }
                go.transform.parent = null;
            }
            else if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        /// <summary>
        /// Awake for each behaviour of an active object in the scene that has not woken yet.
        /// </summary>
        internal static void Wake(GameObject go)
        {
            if (loading || !go.InScene)
            {
                return;
            }
            foreach (var b in go.Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
            {
                if (!b.awoken)
                {
                    b.awoken = true;
                    b.Call("Awake");
                }
            }
        }

        /// <summary>
        /// The loaded scene's objects go; the builder creates the new scene's objects, which then wake.
        /// </summary>
        internal static void Load(Action build)
        {
            foreach (var g in objects.Where(g => g.transform.parent is null).ToList())
            {
                Remove(g);
            }
            scheduled.Clear();
            removals.Clear();
            loading = true;
            build();
            loading = false;
            objects.ToList().ForEach(Wake);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) => seconds = time;
    }

    /// <summary>
    /// Axes and presses set by the host. A press lasts one frame; an axis keeps its value.
    /// </summary>
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<string> down = new HashSet<string>();

        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
        public static bool GetMouseButtonDown(int button) => down.Contains("Mouse" + button);

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        /// <summary>Presses a button, or a mouse button as "Mouse0", for the next frame.</summary>
        public static void Press(string buttonName) => down.Add(buttonName);
    }

    /// <summary>
    /// Kept for the run; a missing key reads 0.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static void SetInt(string key, int value) => ints[key] = value;
        public static int GetInt(string key) => ints.GetValueOrDefault(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed) => random = new System.Random(seed);
        /// <summary>Both ends included.</summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * random.Next(0, (1 << 24) + 1) / (float)(1 << 24);
        /// <summary>The top is left out.</summary>
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }
}
