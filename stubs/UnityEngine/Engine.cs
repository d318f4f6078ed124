// A stand-in for the Unity engine: the frame loop, time, input and scene loading, and the few
// members the host (the example) runs it through (see README.md).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    // The host's side: it builds scenes, keeps prefabs out of the running scene and runs frames.
    public static class Engine
    {
        internal const float FrameLength = 1f / 60;

        // Asked to build a scene that a script loads; false when the host does not hold it.
        public static Func<string, bool> BuildScene;
        // Set when a scene the host does not hold was loaded.
        public static bool Ended;

        internal static List<GameObject> Objects = new List<GameObject>();
        internal static List<Coroutine> Coroutines = new List<Coroutine>();
        internal static List<(Object Target, double At)> Destroys = new List<(Object, double)>();
        internal static string SceneToLoad;

        static readonly Dictionary<(Type, string), MethodInfo> Methods = new Dictionary<(Type, string), MethodInfo>();

        // The live objects of the running scene.
        public static IEnumerable<GameObject> Scene => GameObject.Running;

        // Takes the object out of the running scene: it gets no messages and is only cloned.
        public static GameObject Prefab(GameObject obj)
        {
            obj.IsPrefab = true;
            return obj;
        }

        // A fresh start: no objects, clocks at zero, no keys held, Random seeded anew.
        public static void Reset()
        {
            Unload();
            Ended = false;
            Time.timeScale = 1;
            Time.GameTime = Time.RealTime = 0;
            Input.Held = Input.Before = new HashSet<KeyCode>();
            Random.Generator = new System.Random(0);
        }

        // Runs one frame of 1/60 s with these keys held.
        public static void Frame(params KeyCode[] held)
        {
            Input.Before = Input.Held;
            Input.Held = new HashSet<KeyCode>(held);
            Time.deltaTime = FrameLength * Time.timeScale;
            Time.GameTime += Time.deltaTime;
            Time.RealTime += FrameLength;

            // Start comes first, so a script is set up before its first trigger message too.
            foreach (MonoBehaviour m in Scripts())
                if (!m.Started && Runs(m))
                {
                    m.Started = true;
                    Call(m, "Start");
                }
            if (Time.deltaTime > 0)
                Physics2D.Step(Time.deltaTime);
            foreach (MonoBehaviour m in Scripts())
                if (m.Started && Runs(m))
                    Call(m, "Update");
            foreach (Coroutine c in Coroutines.ToArray())
            {
                if (!Coroutines.Contains(c))
                    continue;
                if (!Runs(c.Owner, false))
                    Coroutines.Remove(c);
                else if ((c.Realtime ? Time.RealTime : Time.GameTime) >= c.Until - 1e-6 && !Advance(c))
                    Coroutines.Remove(c);
            }
            foreach (MonoBehaviour m in Scripts())
                if (m.Started && Runs(m))
                    Call(m, "LateUpdate");

            foreach (var d in Destroys.Where(d => d.At <= Time.GameTime + 1e-6).ToArray())
            {
                Destroys.Remove(d);
                Remove(d.Target);
            }

            if (SceneToLoad != null)
            {
                string scene = SceneToLoad;
                Unload();
                Console.WriteLine("Scene: " + scene);
                Ended = BuildScene == null || !BuildScene(scene);
            }
        }

        // Every object of the running scene is destroyed; static fields keep their values.
        static void Unload()
        {
            foreach (GameObject g in Objects)
                Kill(g);
            Objects.Clear();
            Coroutines.Clear();
            Destroys.Clear();
            Physics2D.Clear();
            SceneToLoad = null;
        }

        static IEnumerable<MonoBehaviour> Scripts() =>
            Objects.Where(g => g.InScene).SelectMany(g => g.Components.OfType<MonoBehaviour>()).ToArray();

        static bool Runs(MonoBehaviour m, bool needsEnabled = true) =>
            !m.Destroyed && m.gameObject.InScene && m.gameObject.activeInHierarchy && (m.enabled || !needsEnabled);

        static void Remove(Object target)
        {
            if (target.Destroyed)
                return;
            target.Destroyed = true;
            if (target is Component c)
                c.gameObject.Components.Remove(c);
            if (target is GameObject g)
            {
                Kill(g);
                foreach (Transform child in g.transform.Children.ToArray())
                    Remove(child.gameObject);
                g.transform.parent?.Children.Remove(g.transform);
                Objects.Remove(g);
            }
        }

        // The object and its components compare equal to null from now on.
        static void Kill(GameObject g)
        {
            g.Destroyed = true;
            foreach (Component c in g.Components)
                c.Destroyed = true;
        }

        // Resumes the coroutine up to its next yield; false once it has ended.
        internal static bool Advance(Coroutine c)
        {
            bool more;
            try
            {
                more = c.Routine.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
                return false;
            }
            // A null yield waits one frame of real time.
            c.Realtime = !(c.Routine.Current is WaitForSeconds);
            c.Until = c.Routine.Current switch
            {
                WaitForSeconds w => Time.GameTime + w.Seconds,
                WaitForSecondsRealtime w => Time.RealTime + w.Seconds,
                _ => Time.RealTime + FrameLength / 2
            };
            return more;
        }

        // Calls the script's method of that name, public or not, declared on its class or a base.
        internal static bool Call(MonoBehaviour script, string name, object value = null)
        {
            Type type = script.GetType();
            if (!Methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                Methods[(type, name)] = method;
            }
            if (method == null)
                return false;
            try
            {
                method.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
            return true;
        }

        // A script's exception is written out and the frame goes on.
        static void Report(Exception e) => Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
    }

    public static class Time
    {
        public static float deltaTime = Engine.FrameLength;
        // The physics step at normal speed: one frame.
        public static float fixedDeltaTime = Engine.FrameLength;
        public static float timeScale = 1;
        internal static double GameTime;
        internal static double RealTime;
    }

    public enum KeyCode
    {
        A, C, P, Q, X, Z, Space, Return, Escape, LeftShift, UpArrow, DownArrow, LeftArrow, RightArrow, Mouse0, Mouse1
    }

    public static class Input
    {
        internal static HashSet<KeyCode> Held = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> Before = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => Held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => Held.Contains(key) && !Before.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !Held.Contains(key) && Before.Contains(key);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The running scene ends at the end of this frame and the host builds the new one.
        public static void LoadScene(string sceneName) => Engine.SceneToLoad = sceneName;
    }
}
