// Stand-in for the Unity engine: the player loop and the scene manager. The example hosts the game
// through Engine; the scripts see only Unity's own members.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Runs the frames in Unity's order, one frame being 1/30 s of scaled time.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine, double until, int frame)> routines = new List<(MonoBehaviour, IEnumerator, double, int)>();
        internal static readonly List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static double now;
        static int frame;
        static bool building;
        public static bool quit;

        // Scaled waits are compared with this margin, since the frame time adds up inexactly.
        const double Margin = 1e-4;

        /// <summary>
        /// A fresh launch: no scene, no build list, time at zero, PlayerPrefs read from the file.
        /// </summary>
        public static void Reset(string prefsFile)
        {
            objects.Clear();
            routines.Clear();
            invokes.Clear();
            keys.Clear();
            SceneManager.build.Clear();
            SceneManager.pending = null;
            now = 0;
            frame = 0;
            Time.timeScale = 1;
            quit = false;
            TouchScreenKeyboard.open = null;
            PlayerPrefs.Load(prefsFile);
        }

        public static void Press(KeyCode key) => keys.Add(key);

        /// <summary>
        /// The on-screen keyboard: the open one gets the text and is done.
        /// </summary>
        public static void Type(string text)
        {
            if (TouchScreenKeyboard.open != null)
            {
                TouchScreenKeyboard.open.text = text;
                TouchScreenKeyboard.open.done = true;
                TouchScreenKeyboard.open = null;
            }
        }

        public static void Frame()
        {
            frame++;
            now += Time.deltaTime * Time.timeScale;
            var live = Behaviours();
            foreach (var b in live.Where(b => !b.started && Live(b)))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (var b in live.Where(b => b.started && Live(b)))
            {
                Call(b, "Update");
            }
            foreach (var r in routines.Where(r => r.frame < frame && now >= r.until - Margin).ToList())
            {
                if (routines.Remove(r))
                {
                    Step(r.owner, r.routine);
                }
            }
            foreach (var i in invokes.Where(i => now >= i.at - Margin).ToList())
            {
                if (invokes.Remove(i))
                {
                    Call(i.owner, i.method);
                }
            }
            keys.Clear();
            if (SceneManager.pending is int index)
            {
                Load(index);
            }
        }

        static MonoBehaviour[] Behaviours() => Object.FindObjectsOfType(typeof(MonoBehaviour), false).Cast<MonoBehaviour>().ToArray();

        static bool Live(MonoBehaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;

        static void Load(int index)
        {
            SceneManager.pending = null;
            objects.ToList().ForEach(Object.Destroy);
            routines.Clear();
            invokes.Clear();
            SceneManager.active = new Scene { name = SceneManager.build[index].name, buildIndex = index };
            Console.WriteLine($"scene {SceneManager.active.name} {index}");
            building = true;
            SceneManager.build[index].builder();
            building = false;
            Awake();
        }

        /// <summary>
        /// Awake for each behaviour of an object active in hierarchy that has not awoken, in creation
        /// order; held back while a scene is being built, so that every reference is set first.
        /// </summary>
        internal static void Awake()
        {
            if (building)
            {
                return;
            }
            foreach (var b in Behaviours())
            {
                if (!b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
            }
        }

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            // An iterator's class is named <Method>d__N.
            var type = routine.GetType().Name;
            var more = false;
            Safe(owner, type.Substring(1, type.IndexOf('>') - 1), () => more = routine.MoveNext());
            if (more)
            {
                routines.Add((owner, routine, now + ((routine.Current as WaitForSeconds)?.seconds ?? 0), frame));
            }
        }

        static void Call(MonoBehaviour b, string method)
        {
            var m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null)
            {
                Safe(b, method, () => m.Invoke(b, null));
            }
        }

        /// <summary>
        /// A script that throws is reported and the game goes on, as in Unity.
        /// </summary>
        static void Safe(MonoBehaviour b, string method, Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                var cause = (e as TargetInvocationException)?.InnerException ?? e;
                Console.WriteLine($"error {b.GetType().Name}.{method}: {cause.Message}");
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        internal static readonly List<(string name, Action builder)> build = new List<(string, Action)>();
        internal static Scene active;
        internal static int? pending;

        /// <summary>
        /// Adds a scene to the build list; the builder creates its objects as the scene file would.
        /// </summary>
        public static void AddToBuild(string name, Action builder) => build.Add((name, builder));

        public static Scene GetActiveScene() => active;

        /// <summary>
        /// The load happens at the end of the frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;

        public static void LoadScene(string sceneName) => pending = build.FindIndex(s => s.name == sceneName);
    }
}
