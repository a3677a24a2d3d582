// Stand-in for the Unity engine (no Unity here): the player loop, message dispatch and the host's controls.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        public static float FrameStep = 1f / 30f;
        public static string DataPath = AppContext.BaseDirectory;
        static readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();
        static bool inFrame;

        public static event Action Resetting;

        public static void Reset()
        {
            foreach (var g in Engine.Roots.ToArray())
            {
                Object.Destroy(g);
            }
            Engine.Roots.Clear();
            Engine.Routines.Clear();
            posted.Clear();
            PlayerPrefs.DeleteAll();
            SceneManager.Reset();
            Time.now = 0;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            Input.pending = Input.escape = false;
            UICamera.ignoreAllEvents = false;
            UIToggle.current = null;
            UIToggle.list.Clear();
            UIButton.current = null;
            Application.platform = RuntimePlatform.Android;
            Application.QuitRequested = false;
            Application.targetFrameRate = -1;
            Screen.Reset();
            AndroidDevice.Reset();
            UnityEngine.Analytics.Analytics.Reset();
            Resetting?.Invoke();
        }

        public static void Frame()
        {
            if (inFrame)
            {
                return;
            }
            inFrame = true;
            try
            {
                Input.escape = Input.pending;
                Input.pending = false;
                for (int n = posted.Count; n > 0 && posted.TryDequeue(out var action); n--)
                {
                    try
                    {
                        action();
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
                // Only Start, Update and coroutines run each frame; unlike Unity's player loop,
                // this stub never sends FixedUpdate or LateUpdate.
                var live = Engine.Live();
                foreach (var c in live)
                {
                    if (!c.started && c.awoken && Engine.Running(c))
                    {
                        c.started = true;
                        if (Engine.Send(c, "Start") is System.Collections.IEnumerator routine && c is MonoBehaviour mb)
                        {
                            mb.StartCoroutine(routine);
                        }
                    }
                }
                foreach (var c in live)
                {
                    if (c.started && Engine.Running(c))
                    {
                        Engine.Send(c, "Update");
                    }
                }
                SceneManager.Tick();
                foreach (var r in Engine.Routines.ToArray())
                {
                    if (r.done || r.frame == Time.frameCount)
                    {
                        continue;
                    }
                    if (!r.owner || !r.owner.gameObject.activeInHierarchy)
                    {
                        r.Stop();
                    }
                    else if (r.Ready)
                    {
                        r.Step();
                    }
                }
            }
            finally
            {
                // Time always advances by the fixed FrameStep times timeScale, with no link to
                // real elapsed time as in Unity.
                Time.now += FrameStep * Time.timeScale;
                Time.frameCount++;
                Input.escape = false;
                inFrame = false;
            }
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Frame();
            }
        }

        public static void Advance(float seconds)
        {
            Frames((int)Math.Ceiling(seconds / FrameStep - 1e-4));
        }

        public static bool RunUntil(Func<bool> condition, float timeoutSeconds = 10f)
        {
            var watch = Stopwatch.StartNew();
            while (!condition() && watch.Elapsed.TotalSeconds < timeoutSeconds)
            {
                Frame();
                Thread.Sleep(5);
            }
            return condition();
        }

        public static void Post(Action action)
        {
            posted.Enqueue(action);
        }

        public static void Pause()
        {
            Broadcast("OnApplicationPause", true);
        }

        public static void Resume()
        {
            Broadcast("OnApplicationPause", false);
        }

        public static void Quit()
        {
            Broadcast("OnApplicationQuit");
        }

        static void Broadcast(string message, params object[] args)
        {
            foreach (var c in Engine.Live())
            {
                if (c.awoken && !c.destroyed && c.go.activeInHierarchy)
                {
                    Engine.Send(c, message, args);
                }
            }
        }

        public static void Tap(GameObject target)
        {
            UICamera.Tap(target);
        }

        public static void Back()
        {
            Input.pending = true;
        }

        public static GameObject Find(string path)
        {
            var parts = path.Split('/');
            var root = Engine.Roots.Find(g => g.name == parts[0]);
            var t = root == null || parts.Length == 1 ? root?.transform : root.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
            return t == null ? null : t.gameObject;
        }
    }

    static class Engine
    {
        internal static readonly List<GameObject> Roots = new List<GameObject>();
        internal static readonly List<Coroutine> Routines = new List<Coroutine>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal static void AddRoot(GameObject g)
        {
            g.live = true;
            Roots.Add(g);
        }

        internal static List<Component> Live()
        {
            var r = new List<Component>();
            foreach (var g in Roots.ToArray())
            {
                r.AddRange(g.GetComponentsInChildren<Component>(true));
            }
            return r;
        }

        internal static bool Running(Component c)
        {
            return !c.destroyed && c.go.activeInHierarchy && (!(c is Behaviour b) || b.enabled);
        }

        internal static MethodInfo Method(Type type, string name, int argc)
        {
            lock (methods)
            {
                if (!methods.TryGetValue((type, name, argc), out var found))
                {
                    for (var t = type; t != null && found == null; t = t.BaseType)
                    {
                        foreach (var m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                        {
                            if (m.Name == name && (argc < 0 || m.GetParameters().Length == argc))
                            {
                                found = m;
                                break;
                            }
                        }
                    }
                    methods[(type, name, argc)] = found;
                }
                return found;
            }
        }

        internal static object Send(Component c, string message, params object[] args)
        {
            var m = Method(c.GetType(), message, args.Length);
            if (m == null)
            {
                return null;
            }
            try
            {
                return m.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static void Wake(Component c)
        {
            if (c.destroyed)
            {
                return;
            }
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
            }
            if (!c.enabledNow && Running(c))
            {
                c.enabledNow = true;
                Send(c, "OnEnable");
            }
        }

        internal static void StopRoutines(Component c)
        {
            foreach (var r in Routines.ToArray())
            {
                if (ReferenceEquals(r.owner, c))
                {
                    r.Stop();
                }
            }
        }

        internal static void Kill(Component c)
        {
            StopRoutines(c);
            if (c.awoken && !c.destroyed)
            {
                Send(c, "OnDestroy");
            }
            c.destroyed = true;
        }
    }
}
