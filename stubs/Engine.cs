// Stand-in for the Unity engine (not Unity itself): the frame loop, coroutines and messages.
// Engine is the stand-in's own entry for the engine's caller: it runs frames, makes prefabs and
// clears the world. Time, Debug and Application are the engine's.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>A GameObject kept as an asset: no messages, not found; Instantiate makes live copies.</summary>
        public static GameObject Prefab(string name) => new GameObject(name) { asset = true };

        /// <summary>Runs one frame of the given length in seconds (scaled by Time.timeScale).</summary>
        public static void Frame(float seconds)
        {
            Time.frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.now += Time.deltaTime;
            Time.realNow += seconds;
            var all = objects.Where(go => go.Live).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
            foreach (var mb in all)
                if (!mb.started && Ready(mb))
                {
                    mb.started = true;
                    if (Call(mb, "Start") is IEnumerator routine) StartCoroutine(mb, routine);
                }
            // Unity runs FixedUpdate on its own fixed timestep, zero or several times in a frame;
            // this stub calls it once per frame whenever timeScale is above zero, whatever the
            // frame's length.
            if (Time.timeScale > 0) Send(all, "FixedUpdate");
            Send(all, "Update");
            foreach (var due in invokes.Where(i => i.at <= Time.time).ToList())
            {
                invokes.Remove(due);
                if (Ready(due.owner)) Call(due.owner, due.method);
            }
            foreach (var c in coroutines.ToList())
                if (!c.done && c.frame < Time.frameCount && Now(c) >= c.resumeAt) Step(c);
            Send(all, "LateUpdate");
            foreach (var op in AsyncOperation.pending.ToList()) op.Advance();
            Input.EndFrame();
        }

        /// <summary>Runs frames of the given length until the given seconds have passed.</summary>
        public static void Run(float seconds, float frame = 0.05f)
        {
            for (int i = (int)Math.Round(seconds / frame); i > 0; i--) Frame(frame);
        }

        /// <summary>Clears the world: every object destroyed, time, input, scene and services reset.</summary>
        public static void Reset()
        {
            foreach (var go in objects) { go.destroyed = true; go.components.ForEach(c => c.destroyed = true); }
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            AsyncOperation.pending.Clear();
            Time.now = Time.realNow = Time.deltaTime = 0;
            Time.timeScale = 1;
            Time.frameCount = 0;
            Input.Clear();
            SceneManager.Clear();
            Advertisement.shown = 0;
            UnityPurchasing.pays = false;
        }

        static bool Ready(MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.gameObject.Live;

        static void Send(List<MonoBehaviour> all, string message)
        {
            foreach (var mb in all)
                if (mb.started && Ready(mb)) Call(mb, message);
        }

        internal static IEnumerable<MonoBehaviour> Behaviours(GameObject go) =>
            go.components.OfType<MonoBehaviour>().Concat(go.transform.children.SelectMany(t => Behaviours(t.gameObject)));

        /// <summary>Awake (once) and OnEnable for the scripts of an object that has become active.</summary>
        internal static void Wake(GameObject go)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList()) WakeOne(mb);
            foreach (var child in go.transform.children.ToList())
                if (child.gameObject.Live) Wake(child.gameObject);
        }

        internal static void WakeOne(MonoBehaviour mb)
        {
            if (!mb.awoken && !mb.destroyed && mb.gameObject.Live)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (Ready(mb)) Call(mb, "OnEnable");
        }

        /// <summary>OnDisable for scripts leaving the live scene; their coroutines end.</summary>
        internal static void Sleep(List<MonoBehaviour> behaviours)
        {
            foreach (var mb in behaviours)
                if (mb.enabled && mb.awoken) Call(mb, "OnDisable");
            StopCoroutines(c => behaviours.Contains(c.owner));
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(Predicate<Coroutine> match)
        {
            foreach (var c in coroutines.Where(c => match(c))) c.done = true;
            coroutines.RemoveAll(match);
        }

        static void Step(Coroutine c)
        {
            if (!c.routine.MoveNext() || c.done)
            {
                c.done = true;
                coroutines.Remove(c);
                return;
            }
            c.frame = Time.frameCount;
            // Only the two wait types set a delay here; any other yielded value, including a
            // nested coroutine, WaitForEndOfFrame or WaitForFixedUpdate, resumes on the next
            // frame, whereas Unity waits for a yielded coroutine to finish.
            c.resumeAt = Now(c) + (c.routine.Current is WaitForSecondsRealtime r ? r.seconds : c.routine.Current is WaitForSeconds w ? w.seconds : 0);
        }

        /// <summary>The clock a coroutine's wait runs on: real time for WaitForSecondsRealtime, else game time.</summary>
        static float Now(Coroutine c) => c.routine.Current is WaitForSecondsRealtime ? (float)Time.realNow : Time.time;

        /// <summary>Calls a script's own method by name, with or without one argument.</summary>
        internal static object Call(MonoBehaviour mb, string name, object value = null)
        {
            var method = Find(mb.GetType(), name, 1) ?? Find(mb.GetType(), name, 0);
            if (method == null) return null;
            try
            {
                return method.Invoke(mb, method.GetParameters().Length == 1 ? new[] { value } : null);
            }
            catch (TargetInvocationException e)
            {
                // Unity logs an exception thrown in a message or coroutine and carries on; this
                // stub rethrows it, so the rest of the frame does not run.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        static MethodInfo Find(Type type, string name, int parameters)
        {
            if (methods.TryGetValue((type, name, parameters), out var found)) return found;
            for (var t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
            return methods[(type, name, parameters)] = found;
        }

        /// <summary>Copies the serialized fields (public or [SerializeField]) of a component into its copy.</summary>
        internal static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField)))
                        f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var copy) ? copy : o;
            if (value is Object[] items)
            {
                var array = Array.CreateInstance(items.GetType().GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++) array.SetValue(Remap(items[i], map), i);
                return array;
            }
            return value;
        }
    }

    public static class Time
    {
        internal static double now;
        /// <summary>Time that passes whatever Time.timeScale is; WaitForSecondsRealtime waits on it.</summary>
        internal static double realNow;
        public static float time => (float)now;
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Application
    {
        /// <summary>The folder named by UNITY_PERSISTENT_DATA_PATH, else "persistent" under the temp folder.</summary>
        public static string persistentDataPath =>
            Directory.CreateDirectory(Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH") ?? Path.Combine(Path.GetTempPath(), "persistent")).FullName;

        /// <summary>
        /// Unity's Quit and OpenURL act on the player and the system; here they only print.
        /// </summary>
        public static void Quit() => Console.WriteLine("Application.Quit");
        public static void OpenURL(string url) => Console.WriteLine("Application.OpenURL " + url);
    }
}
