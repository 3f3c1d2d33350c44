// Stand-in for the Unity engine: the frame loop, coroutines, Time, logging and scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    // Host side: the host calls Frame with a time step, and NewScene when a new world starts.
    public static class Engine
    {
        // Every MonoBehaviour in creation order.
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        public static void Frame(float deltaTime)
        {
            Time.Advance(deltaTime);
            Input.NextFrame();
            Input.DeliverText();
            List<MonoBehaviour> all = Behaviours.ToList();
            foreach (MonoBehaviour mb in all.Where(Running).Where(mb => !mb.started))
            {
                mb.started = true;
                Call(mb, "Start");
            }
            foreach (MonoBehaviour mb in all) if (Running(mb) && mb.started) Call(mb, "Update");
            // Coroutines step here even on disabled behaviours and inactive objects, while Unity
            // stops a behaviour's coroutines when its GameObject is deactivated.
            foreach (MonoBehaviour mb in all)
                foreach (Coroutine co in mb.coroutines.ToList())
                    if (!co.done && co.startFrame != Time.frameCount && (co.waitFor == null || co.waitFor.done)) Step(mb, co);
            foreach (MonoBehaviour mb in all) if (Running(mb) && mb.started) Call(mb, "LateUpdate");
        }

        // Destroys every root object that isn't marked DontDestroyOnLoad.
        public static void NewScene()
        {
            foreach (GameObject go in Object.Live.OfType<GameObject>().Where(g => g.transform.parent is null && !g.keepOnLoad).ToList())
                Object.DestroyImmediate(go);
        }

        private static bool Running(MonoBehaviour mb) => mb && mb.enabled && mb.gameObject.activeInHierarchy;

        // Runs a coroutine to its next yield: null waits a frame, an IEnumerator runs nested first, a Coroutine is waited for.
        internal static void Step(MonoBehaviour owner, Coroutine co)
        {
            co.waitFor = null;
            while (co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    break;
                }
                if (!more) { co.stack.Pop(); continue; }
                if (top.Current is IEnumerator nested) { co.stack.Push(nested); continue; }
                // Any other yielded value resumes on the next frame, while Unity gives its yield
                // instructions, such as WaitForSeconds, their own timing.
                if (top.Current is Coroutine other && !other.done) co.waitFor = other;
                return;
            }
            co.done = true;
            owner.coroutines.Remove(co);
        }

        // Awake, Start, Update... found by name, public or private, and invoked so Harmony patches on them run.
        internal static void Call(MonoBehaviour mb, string message)
        {
            Type type = mb.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                        null, Type.EmptyTypes, null);
                messages[(type, message)] = method;
            }
            if (method == null) return;
            // Calling a Start that returns IEnumerator runs none of its body here, while Unity
            // runs it as a coroutine.
            try { method.Invoke(mb, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
        }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }

        /// <summary>
        /// No timeScale or wall clock: time, unscaledTime and realtimeSinceStartup all advance by
        /// the host's step, while Unity's realtimeSinceStartup follows real time.
        /// </summary>
        internal static void Advance(float dt)
        {
            deltaTime = dt;
            time += dt;
            unscaledTime += dt;
            realtimeSinceStartup += dt;
            frameCount++;
        }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;

        internal static void Raise(string condition, string stackTrace, LogType type) =>
            logMessageReceived?.Invoke(condition, stackTrace, type);
    }

    public static class Debug
    {
        public static void Log(object message) => Application.Raise(message?.ToString() ?? "Null", "", LogType.Log);
        public static void LogWarning(object message) => Application.Raise(message?.ToString() ?? "Null", "", LogType.Warning);
        public static void LogError(object message) => Application.Raise(message?.ToString() ?? "Null", "", LogType.Error);
        public static void LogException(Exception exception) =>
            Application.Raise($"{exception.GetType().Name}: {exception.Message}", exception.StackTrace ?? "", LogType.Exception);
    }
}
