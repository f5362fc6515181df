// Stand-in for the Unity engine (no Unity here): the scripts' messages, coroutines, time, scenes,
// saved settings and application calls. Engine itself is for the host and the tests alone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        /// <summary>
        /// Returns nothing here, unlike Unity's StartCoroutine, which returns a Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);

        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Send(methodName));

        public void Invoke(string methodName, float time) => Engine.Run(this, Engine.Later(time, () => Send(methodName)));

        public static void print(object message) => Console.WriteLine(message);

        internal object Send(string methodName) =>
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
        internal static double sinceLoad;

        public static float timeSinceLevelLoad => (float)sinceLoad;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Saved values live in memory only and Engine.Begin clears them, unlike Unity, which keeps
        /// PlayerPrefs on disk between runs.
        /// </summary>
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value) => values[key] = value;
    }

    public static class Application
    {
        public static string identifier;

        public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);

        /// <summary>
        /// Only sets the flag that the host's loop checks, where Unity ends the player.
        /// </summary>
        public static void Quit() => Engine.Quitting = true;

        /// <summary>
        /// Prints the address instead of opening it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("open " + url);
    }

    // The frame loop, for the host and the tests: scenes in build order, each laid out in code.
    public static class Engine
    {
        class Routine
        {
            public Object owner;
            public IEnumerator steps;
            public long frame;
            public double at;
        }

        public static (string name, Action layout)[] Scenes;
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static bool Quitting;
        public static int ActiveScene;
        static readonly List<Routine> routines = new List<Routine>();
        static int pendingScene = -1;
        static long frameCount;

        // A new run: nothing saved, normal time, the given scene laid out.
        public static void Begin(int scene)
        {
            PlayerPrefs.values.Clear();
            Time.timeScale = 1;
            Quitting = false;
            Load(scene);
            Finish();
        }

        public static void Load(int scene) => pendingScene = scene;

        // Runs one frame of the given seconds: Awake, then Start, then Update on active objects,
        // then the coroutines that are due. A scene asked for loads at the end of the frame, or, when
        // asked for between frames, before this one.
        public static void Frame(float seconds)
        {
            Finish();
            frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.sinceLoad += Time.deltaTime;
            List<MonoBehaviour> behaviours = Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            // Awake is sent on the first frame that finds the object active, not when the object
            // is created as in Unity, so a new object gets Awake and Start in the same frame.
            foreach (MonoBehaviour behaviour in Live(behaviours).Where(b => !b.awoken))
            {
                behaviour.awoken = true;
                behaviour.Send("Awake");
            }
            foreach (MonoBehaviour behaviour in Live(behaviours).Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            foreach (MonoBehaviour behaviour in Live(behaviours))
            {
                behaviour.Send("Update");
            }
            foreach (Routine routine in routines.ToList())
            {
                if (routine.owner.destroyed || (frameCount >= routine.frame && Time.sinceLoad + 1e-6 >= routine.at && !Step(routine)))
                {
                    routines.Remove(routine);
                }
            }
            Finish();
        }

        static IEnumerable<MonoBehaviour> Live(List<MonoBehaviour> behaviours) =>
            behaviours.Where(b => !b.destroyed && b.gameObject.activeInHierarchy);

        // Loads the scene asked for, if any: the old scene's objects go, the new one is laid out.
        static void Finish()
        {
            if (pendingScene < 0)
            {
                return;
            }
            Objects.ToList().ForEach(g => g.Kill());
            routines.Clear();
            Time.sinceLoad = 0;
            ActiveScene = pendingScene;
            pendingScene = -1;
            Scenes[ActiveScene].layout();
        }

        internal static void Run(Object owner, IEnumerator steps)
        {
            Routine routine = new Routine { owner = owner, steps = steps };
            if (Step(routine))
            {
                routines.Add(routine);
            }
        }

        static bool Step(Routine routine)
        {
            if (!routine.steps.MoveNext())
            {
                return false;
            }
            routine.frame = frameCount + 1;
            routine.at = Time.sinceLoad + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
            return true;
        }

        internal static IEnumerator Later(float seconds, Action action)
        {
            yield return new WaitForSeconds(seconds);
            action();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.Load(sceneBuildIndex);

        public static void LoadScene(string sceneName) => Engine.Load(Array.FindIndex(Engine.Scenes, s => s.name == sceneName));

        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.ActiveScene };
    }
}
