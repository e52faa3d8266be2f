// Stand-in for the Unity engine's player loop (driven by a host), Time and Application.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    // The host calls Step() once a frame, or Run() until Application.Quit.
    public static class EngineLoop
    {
        internal sealed class Invocation
        {
            public MonoBehaviour owner;
            public string name;
            public float due, rate;
        }

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> Routines = new List<Coroutine>();
        internal static readonly List<Invocation> Invokes = new List<Invocation>();
        static readonly List<Object> _doomed = new List<Object>();
        static readonly ConcurrentQueue<Action> _posted = new ConcurrentQueue<Action>();
        static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();

        public static bool QuitRequested => Application._quit;

        // Runs an action on the loop's thread at the start of the next frame (safe from any thread).
        public static void Post(Action action) => _posted.Enqueue(action);

        public static void Step()
        {
            Time.Advance();
            while (_posted.TryDequeue(out var action))
            {
                try { action(); }
                catch (Exception e) { Debug.LogException(e); }
            }
            foreach (var b in Behaviours.ToArray())
            {
                if (b._started || !b._on) continue;
                b._started = true;
                Send(b, "Start");
            }
            Each("FixedUpdate");
            Each("Update");
            foreach (var i in Invokes.ToArray())
            {
                if (Time.time < i.due || !Invokes.Contains(i)) continue;
                if (i.rate > 0) i.due += i.rate; else Invokes.Remove(i);
                Send(i.owner, i.name);
            }
            Routines.RemoveAll(r => r._done);
            foreach (var r in Routines.ToArray())
                if (!r._done && !r._eof && r._frame != Time.frameCount && (r._wait == null || r._wait())) r.Advance();
            Each("LateUpdate");
            foreach (var r in Routines.ToArray())
                if (!r._done && r._eof) r.Advance();
            while (_doomed.Count > 0)
            {
                var o = _doomed[0];
                _doomed.RemoveAt(0);
                o.DestroyNow();
            }
        }

        // Steps at Application.targetFrameRate (60 when unset) until Quit, or until `until` returns true.
        public static void Run(Func<bool> until = null)
        {
            while (!Application._quit && (until == null || !until()))
            {
                var start = Time.realtimeSinceStartup;
                Step();
                var rate = Application.targetFrameRate > 0 ? Application.targetFrameRate : 60;
                var wait = 1f / rate - (Time.realtimeSinceStartup - start);
                if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
            }
        }

        // Destroys every root object not kept by DontDestroyOnLoad (what unloading a scene does).
        public static void DestroyScene()
        {
            foreach (var go in Objects.ToArray())
                if (go.transform.parent == null && !go._keep && !go._asset) go.DestroyNow();
        }

        // Destroys everything, drops pending work and quit state, and clears the Application events.
        public static void Reset()
        {
            foreach (var go in Objects.ToArray())
                if (go.transform.parent == null && !go._asset) go.DestroyNow();
            Routines.Clear();
            Invokes.Clear();
            _doomed.Clear();
            while (_posted.TryDequeue(out _)) { }
            Application.ResetState();
        }

        // Calls the [RuntimeInitializeOnLoadMethod] methods of the given load type found in the assemblies.
        public static void RunInitializers(RuntimeInitializeLoadType loadType, params Assembly[] assemblies)
        {
            foreach (var a in assemblies)
                foreach (var t in a.GetTypes())
                    foreach (var m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>()?.loadType == loadType) m.Invoke(null, null);
        }

        // Sends a message (e.g. "OnApplicationPause", true) to every awake behaviour on an active object.
        public static void Broadcast(string message, params object[] args)
        {
            foreach (var b in Behaviours.ToArray())
                if (b._awoken && b.gameObject.activeInHierarchy) Send(b, message, args);
        }

        static void Each(string message)
        {
            foreach (var b in Behaviours.ToArray())
                if (b._started && b._on) Send(b, message);
        }

        internal static void QueueDestroy(Object o)
        {
            if (!_doomed.Contains(o)) _doomed.Add(o);
        }

        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            var m = Find(b.GetType(), message, args.Length);
            if (m == null) return;
            try { m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null); }
            catch (Exception e) { Debug.LogException(e); }
        }

        // The most derived instance method of that name (any access) declared below MonoBehaviour.
        internal static MethodInfo Find(Type type, string name, int argCount)
        {
            if (_methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; m == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                m = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    x => x.Name == name && x.GetParameters().Length == argCount);
            return _methods[(type, name)] = m;
        }
    }

    public static class Time
    {
        static readonly System.Diagnostics.Stopwatch _clock = System.Diagnostics.Stopwatch.StartNew();
        static double _time, _unscaled;

        public static float time => (float)_time;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get; private set; }
        public static float realtimeSinceStartup => (float)_clock.Elapsed.TotalSeconds;

        internal static void Advance()
        {
            var now = _clock.Elapsed.TotalSeconds;
            unscaledDeltaTime = (float)(now - _unscaled);
            _unscaled = now;
            deltaTime = unscaledDeltaTime * timeScale;
            _time += deltaTime;
            frameCount++;
        }
    }

    public enum RuntimePlatform
    {
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11
    }

    public static class Application
    {
        internal static bool _quit;

        public static event Action quitting;
        public static event Func<bool> wantsToQuit;

        // Settings a host may change; the defaults describe a Windows player.
        public static string version { get; set; } = "1.0.0";
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsPlayer;
        public static string identifier { get; set; } = "com.local.client";
        public static bool isEditor => false;
        public static int targetFrameRate { get; set; } = -1;
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');
        // A player not opened from a web link has no URL.
        public static string absoluteURL => "";
        // UNITY_PERSISTENT_DATA_PATH, else a folder under the user's local application data; created on first use.
        public static string persistentDataPath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    var local = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    path = Path.Combine(string.IsNullOrEmpty(local) ? Path.GetTempPath() : local, identifier);
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);

        // Asks every wantsToQuit handler (the first false cancels), then sends OnApplicationQuit,
        // raises quitting and stops the loop after the current frame.
        public static void Quit()
        {
            if (_quit) return;
            if (wantsToQuit != null)
                foreach (Func<bool> handler in wantsToQuit.GetInvocationList())
                {
                    try { if (!handler()) return; }
                    catch (Exception e) { Debug.LogException(e); }
                }
            _quit = true;
            EngineLoop.Broadcast("OnApplicationQuit");
            quitting?.Invoke();
        }

        internal static void ResetState()
        {
            _quit = false;
            quitting = null;
            wantsToQuit = null;
        }
    }
}
