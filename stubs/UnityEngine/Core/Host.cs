// Stand-in for Unity's engine: the player's frame loop, coroutines, Time, Application, Screen.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    // Host only: what Unity's player does around the game's code (frames, paths, native messages).
    public static class EngineHost
    {
        public static RuntimePlatform Platform = RuntimePlatform.LinuxPlayer;
        public static NetworkReachability InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int ScreenWidth = 1280, ScreenHeight = 720;
        public static bool QuitRequested { get; private set; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(Object o, float t)> destroys = new List<(Object, float)>();
        static readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static Thread main;
        static bool inFrame;
        internal static string dataPath = Path.Combine(Environment.CurrentDirectory, "Data"), persistentPath = Path.Combine(dataPath, "Persistent");
        internal static event Action BeforeRender;

        public static void SetDataPath(string dataPath, string persistentDataPath) { EngineHost.dataPath = dataPath; persistentPath = persistentDataPath; }

        internal static bool IsMainThread => main == null || main == Thread.CurrentThread;
        // Runs the action on the main thread at the start of the next frame (callable from any thread).
        internal static void Post(Action a) => posted.Enqueue(a);
        internal static void Quit() => QuitRequested = true;

        static float FixedStep => Application.targetFrameRate > 0 ? 1f / Application.targetFrameRate : 1f / 60;

        // Runs one frame of the fixed step, 1/targetFrameRate (60 when unset).
        public static void RunFrame() => RunFrame(FixedStep);

        static void RunFrame(float step)
        {
            main = Thread.CurrentThread;
            inFrame = true;
            Time.unscaledDeltaTime = step;
            Time.deltaTime = step * Time.timeScale;
            while (posted.TryDequeue(out var a)) Guard(a);
            var bs = behaviours.ToArray();
            foreach (var b in bs) if (!b.started && b.live) { b.started = true; Message(b, "Start"); }
            // No FixedUpdate is sent and no physics is stepped here, unlike Unity, which runs
            // FixedUpdate before Update at its own fixed timestep.
            foreach (var b in bs) if (b.started && b.live) Message(b, "Update");
            foreach (var c in coroutines.ToArray()) if (c.Ready()) Step(c);
            foreach (var b in bs) if (b.started && b.live) Message(b, "LateUpdate");
            Guard(BeforeRender);
            foreach (var b in bs) if (b.live && b.GetComponent<Camera>() is Camera cam && cam.isActiveAndEnabled) Render(b, cam);
            // OnGUI is sent once per frame here, with no Layout, Repaint or input events behind
            // it; Unity calls it once for each GUI event, so at least twice a frame.
            foreach (var b in bs) if (b.live) Message(b, "OnGUI");
            // Due destroys are carried out only after rendering and OnGUI here, so a destroyed
            // object still gets OnPreRender, OnRenderImage and OnGUI in that frame; Unity carries
            // them out right after the Update loop, before rendering.
            for (List<(Object o, float t)> due; (due = destroys.Where(d => d.t <= Time.time).ToList()).Count > 0;)
            {
                destroys.RemoveAll(due.Contains);
                foreach (var d in due) DestroyNow(d.o);
            }
            coroutines.RemoveAll(c => c.done);
            behaviours.RemoveAll(b => b.destroyed);
            Time.time += Time.deltaTime;
            Time.unscaledTime += step;
            Time.frameCount++;
            inFrame = false;
        }

        // Runs frames until Application.Quit or frameLimit frames (0: no limit), then OnApplicationQuit and teardown.
        // Paced, a frame starts no sooner than one step after the previous one's due time (no catching up on
        // late frames), and its time step is the real time since the previous frame started.
        public static void Run(int frameLimit, bool paced)
        {
            var clock = Stopwatch.StartNew();
            double last = 0, due = 0;
            for (int n = 0; (frameLimit <= 0 || n < frameLimit) && !QuitRequested; n++)
            {
                var now = clock.Elapsed.TotalSeconds;
                // A paced step is the raw elapsed time with no cap, unlike Unity, which clamps
                // Time.deltaTime to Time.maximumDeltaTime (a third of a second by default).
                if (paced && n > 0) RunFrame((float)(now - last)); else RunFrame();
                last = now;
                due = Math.Max(due + FixedStep, clock.Elapsed.TotalSeconds);
                var ahead = due - clock.Elapsed.TotalSeconds;
                if (paced && ahead > 0) Thread.Sleep(TimeSpan.FromSeconds(ahead));
            }
            // The player ends as Unity's does: the scripts hear OnApplicationQuit, then every object goes.
            ApplicationQuit(); DestroyAll();
        }

        // Destroys every object and clears the loop's state, time, frame rate and log switch (for tests).
        public static void Reset()
        {
            DestroyAll();
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); destroys.Clear();
            while (posted.TryDequeue(out _)) { }
            QuitRequested = false;
            main = Thread.CurrentThread;
            Time.time = Time.unscaledTime = 0; Time.frameCount = 0; Time.timeScale = 1;
            Application.targetFrameRate = -1;
            Debug.unityLogger.logEnabled = true;
            Platform = RuntimePlatform.LinuxPlayer;
            InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            ScreenWidth = 1280; ScreenHeight = 720;
            Application.ClearLowMemory();
            AssetBundle.ForgetAll();
        }

        static void DestroyAll() { foreach (var g in objects.ToArray()) if (g.tr.par is null) DestroyNow(g); }

        // What UnitySendMessage does: the named object's scripts get the method with the string.
        public static void SendNativeMessage(string objectName, string method, string arg)
        {
            if (!IsMainThread) { Post(() => SendNativeMessage(objectName, method, arg)); return; }
            var g = GameObject.Find(objectName);
            if (g == null) Debug.LogError($"SendMessage: object {objectName} not found!");
            else g.SendMessage(method, arg);
        }
        public static void ApplicationPause(bool paused) => Broadcast("OnApplicationPause", paused);
        public static void ApplicationFocus(bool focused) => Broadcast("OnApplicationFocus", focused);
        public static void ApplicationQuit() => Broadcast("OnApplicationQuit");
        public static void LowMemory() => Application.RaiseLowMemory();
        static void Broadcast(string m, params object[] args) { foreach (var b in behaviours.ToArray()) if (!b.destroyed && b.go.activeInHierarchy) Message(b, m, args); }

        // A camera's scripts get OnPreRender, then OnRenderImage(the camera's image, its target texture).
        static void Render(MonoBehaviour b, Camera c)
        {
            // Only OnPreRender and OnRenderImage are sent here; Unity also sends OnPostRender to a
            // camera's scripts.
            Message(b, "OnPreRender");
            var m = b.GetType().GetMethod("OnRenderImage", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { m?.Invoke(b, new object[] { new RenderTexture(Screen.width, Screen.height, 24), c.targetTexture }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        static void Guard(Action a) { try { a?.Invoke(); } catch (Exception e) { Debug.LogException(e); } }

        internal static MethodInfo Method(Type t, string name)
        {
            lock (methods)
            {
                if (methods.TryGetValue((t, name), out var m)) return m;
                for (var x = t; m == null && x != null && x != typeof(Component); x = x.BaseType)
                    m = x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(i => i.Name == name && i.GetParameters().Length <= 1);
                return methods[(t, name)] = m;
            }
        }

        // Calls a message method found by reflection; an IEnumerator result starts as a coroutine.
        internal static bool Message(Component c, string name, params object[] args)
        {
            var m = Method(c.GetType(), name);
            if (m == null) return false;
            try
            {
                var r = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { args?.Length > 0 ? args[0] : null });
                if (r is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (ArgumentException e) { Debug.LogException(e); }
            return true;
        }

        internal static void Step(Coroutine c)
        {
            while (!c.done)
            {
                if (!c.owner || !c.owner.go.activeInHierarchy) { c.done = true; return; }
                var e = c.stack.Peek();
                try
                {
                    if (!e.MoveNext())
                    {
                        c.stack.Pop();
                        c.done = c.stack.Count == 0;
                        continue;
                    }
                }
                catch (Exception x) { Debug.LogException(x); c.done = true; return; }
                var y = e.Current;
                if (y is IEnumerator n) { c.stack.Push(n); continue; }
                c.wait = y;
                // Started between frames, it counts as the previous frame's, so the next frame resumes it.
                c.frame = inFrame ? Time.frameCount : Time.frameCount - 1;
                if (y is WaitForSeconds w) c.until = Time.time + w.seconds;
                return;
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (!o) return;
            switch (o)
            {
                case GameObject g:
                    var was = g.activeInHierarchy;
                    g.dying = true;
                    if (was) g.Deactivate();
                    Kill(g);
                    g.tr.par?.children.Remove(g.tr);
                    break;
                case Transform _:
                    Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                    break;
                case Component c:
                    if (c is Behaviour b)
                    {
                        b.Refresh(true);
                        if (b.awoken) Message(b, "OnDestroy");
                        (b as MonoBehaviour)?.StopAllCoroutines();
                    }
                    c.go.comps.Remove(c);
                    c.destroyed = true;
                    c.OnDestroyInternal();
                    break;
                default:
                    o.destroyed = true;
                    o.OnDestroyInternal();
                    break;
            }
        }

        static void Kill(GameObject g)
        {
            foreach (var c in g.comps.ToArray())
                if (c is Behaviour b)
                {
                    if (b.awoken) Message(b, "OnDestroy");
                    (b as MonoBehaviour)?.StopAllCoroutines();
                }
            foreach (var t in g.tr.children.ToArray()) Kill(t.go);
            foreach (var c in g.comps) { c.destroyed = true; c.OnDestroyInternal(); }
            g.destroyed = true;
            objects.Remove(g);
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int frame;
        internal float until;
        internal bool done;
        internal Coroutine() { }

        // What the coroutine waits for has happened (always at least one frame after the yield).
        internal bool Ready()
        {
            if (done || Time.frameCount <= frame) return false;
            switch (wait)
            {
                case WaitForSeconds _: return Time.time >= until;
                case Coroutine o: return o.done;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; private set; }
        // Main thread only.
        internal void Finish()
        {
            if (isDone) return;
            isDone = true;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; } = 1f / 60;
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; } = 1f / 60;
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get; internal set; }
    }

    public enum RuntimePlatform { WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public delegate void LowMemoryCallback();
        public static event LogCallback logMessageReceived;
        public static event LowMemoryCallback lowMemory;
        public static RuntimePlatform platform => EngineHost.Platform;
        public static int targetFrameRate { get; set; } = -1;
        public static string dataPath => EngineHost.dataPath;
        /// <summary>
        /// This is dataPath plus /StreamingAssets whatever Platform is set to, while Unity's
        /// Android player points inside the APK with a jar: URL instead.
        /// </summary>
        public static string streamingAssetsPath => EngineHost.dataPath + "/StreamingAssets";
        public static string persistentDataPath => EngineHost.persistentPath;
        public static NetworkReachability internetReachability => EngineHost.InternetReachability;
        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.BelowNormal;
        public static void Quit() => EngineHost.Quit();

        internal static void RaiseLowMemory() => lowMemory?.Invoke();
        internal static void ClearLowMemory() => lowMemory = null;
        internal static void RaiseLog(string condition, string stack, LogType type)
        {
            if (EngineHost.IsMainThread) logMessageReceived?.Invoke(condition, stack, type);
            else EngineHost.Post(() => logMessageReceived?.Invoke(condition, stack, type));
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1, SystemSetting = -2;
    }

    public static class Screen
    {
        /// <summary>
        /// The size is whatever EngineHost holds (1280x720 unless set) and never follows a window,
        /// unlike Unity's Screen, which reports the current resolution.
        /// </summary>
        public static int width => EngineHost.ScreenWidth;
        public static int height => EngineHost.ScreenHeight;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public interface ILogger
    {
        bool logEnabled { get; set; }
    }

    public static class Debug
    {
        sealed class UnityLogger : ILogger { public bool logEnabled { get; set; } = true; }
        public static ILogger unityLogger { get; } = new UnityLogger();

        public static void Log(object message) => Write(LogType.Log, message);
        public static void LogFormat(string format, params object[] args) => Write(LogType.Log, string.Format(format, args));
        public static void LogWarning(object message) => Write(LogType.Warning, message);
        public static void LogError(object message) => Write(LogType.Error, message);
        public static void LogErrorFormat(string format, params object[] args) => Write(LogType.Error, string.Format(format, args));
        public static void LogException(Exception exception) =>
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "");

        static void Write(LogType type, object message, string stack = null)
        {
            if (!unityLogger.logEnabled) return;
            var text = message?.ToString() ?? "Null";
            if (type == LogType.Log) Console.WriteLine(text);
            else
            {
                stack = stack ?? (type == LogType.Warning ? "" : new StackTrace(2, true).ToString());
                Console.Error.WriteLine($"{type}: {text}" + (type == LogType.Exception ? "\n" + stack : ""));
            }
            Application.RaiseLog(text, stack ?? "", type);
        }
    }
}
