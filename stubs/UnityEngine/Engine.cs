// Stand-in for the Unity engine's player loop (Engine, a class of the stand-in's own), with Application,
// Time, coroutines and WaitForSeconds. A host registers scene builders by name and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float due)> pending = new List<(Object, float)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static int frameCount;
        static float time;

        public static IEnumerable<GameObject> Objects => objects;

        public static void AddScene(string name, Action build) => scenes[name] = build;

        /// <summary>
        /// Destroys and builds at once, while Unity loads the level in the next frame; a name never
        /// added throws KeyNotFoundException here.
        /// </summary>
        internal static void Load(string name)
        {
            foreach (var obj in objects.ToArray())
                obj.Kill();
            coroutines.Clear();
            pending.Clear();
            scenes[name]();
        }

        internal static void DestroyLater(Object obj, float t) => pending.Add((obj, time + t));

        // Awake on the active, then Start, then Update on the enabled; then coroutines, then delayed Destroys.
        public static void Frame(float seconds)
        {
            frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            var behaviours = components.OfType<MonoBehaviour>().ToArray();
            // Unlike Unity, where AddComponent on an active object calls Awake at once, Awake here
            // runs only in this pass, on the first frame the object is active.
            foreach (var b in behaviours.Where(b => !b.awake))
                if (b && b.gameObject.activeInHierarchy)
                {
                    b.awake = true;
                    Call(b, "Awake", null);
                }
            foreach (var b in behaviours.Where(b => b.awake && !b.started))
                if (b && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Call(b, "Start", null);
                }
            foreach (var b in behaviours.Where(b => b.started))
                if (b && b.enabled && b.gameObject.activeInHierarchy)
                    Call(b, "Update", null);
            foreach (var coroutine in coroutines.ToArray())
                if (!coroutine.done && coroutine.owner && coroutine.Due())
                    coroutine.Step();
            coroutines.RemoveAll(c => c.done || !c.owner);
            foreach (var (obj, due) in pending.Where(p => p.due <= time).ToArray())
                if (obj)
                    obj.Kill();
            pending.RemoveAll(p => p.due <= time);
        }

        public static void Quit()
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToArray())
                Call(b, "OnApplicationQuit", null);
        }

        // Calls the method of that name, public or not, with value (or none for null); false where there is none.
        internal static bool Call(Component target, string methodName, object value)
        {
            int given = value == null ? 0 : 1;
            var method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length >= given && m.GetParameters().Count(p => !p.HasDefaultValue) <= given);
            if (method == null)
                return false;
            var args = method.GetParameters().Select((p, i) => i < given ? Convert(value, p.ParameterType) : p.DefaultValue).ToArray();
            method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            return true;
        }

        /// <summary>
        /// Unity's SendMessage passes the value unchanged; here a string is parsed into an enum,
        /// number or bool parameter, so typed words can reach typed methods.
        /// </summary>
        static object Convert(object value, Type type)
        {
            if (value is not string text || type == typeof(string))
                return value;
            return type.IsEnum ? Enum.Parse(type, text) : System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }

    public static class Application
    {
        // Destroys every object, then builds the scene registered under that name.
        public static void LoadLevel(string name) => Engine.Load(name);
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

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool done;
        object waitingFor;
        float waited;
        int yieldFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal void Step()
        {
            done = !routine.MoveNext();
            waitingFor = done ? null : routine.Current;
            waited = 0;
            yieldFrame = Engine.frameCount;
        }

        // From the frame after the yield: null waits one frame, WaitForSeconds scaled seconds, a Coroutine until it ends.
        internal bool Due()
        {
            if (Engine.frameCount == yieldFrame)
                return false;
            if (waitingFor is WaitForSeconds wait)
                return (waited += Time.deltaTime) >= wait.seconds;
            return waitingFor is not Coroutine other || other.done;
        }
    }
}
