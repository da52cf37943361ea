// Stand-in for the Unity engine: the host side that Unity's player would be. It keeps the
// current scene's objects, builds scenes, runs frames of 0.02 s and carries out coroutines,
// Invokes and Destroys when they are due. The start and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        const float frameTime = 0.02f;
        // Scene name to the action that builds its objects.
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        // The keys the host holds down.
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static string scene;
        internal static string pendingScene;
        static int frame;
        static readonly List<Routine> routines = new List<Routine>();

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public string name;
            public int after;
            public float due;
            public bool done;
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / frameTime); i > 0; i--) Frame();
        }

        public static void Frame()
        {
            frame++;
            Time.deltaTime = frameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            if (pendingScene != null) Load();
            foreach (var b in Scripts()) if (!b.awoken) Enable(b);
            foreach (var b in Scripts()) if (b.enabled && !b.started) { b.started = true; Call(b, "Start"); }
            foreach (var b in Scripts()) if (b.enabled && b.started) Call(b, "FixedUpdate");
            foreach (var b in Scripts()) if (b.enabled && b.started) Call(b, "Update");
            for (int i = 0; i < routines.Count; i++)
            {
                var r = routines[i];
                if (r.owner != null && !r.owner) r.done = true;
                else if (frame > r.after && Time.time >= r.due) Step(r);
            }
            routines.RemoveAll(r => r.done);
        }

        static void Load()
        {
            foreach (var o in objects.ToArray()) Kill(o);
            routines.Clear();
            scene = pendingScene;
            pendingScene = null;
            scenes[scene]();
        }

        static List<MonoBehaviour> Scripts() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static void Enable(MonoBehaviour b)
        {
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (b.enabled) Call(b, "OnEnable");
        }

        // An object has just become active in the hierarchy.
        internal static void Wake(GameObject o)
        {
            foreach (var b in o.components.OfType<MonoBehaviour>().ToArray()) Enable(b);
            foreach (var child in o.transform.children.ToArray()) if (child.gameObject.activeSelf) Wake(child.gameObject);
        }

        internal static void Kill(Object obj)
        {
            obj.destroyed = true;
            if (obj is not GameObject o) return;
            foreach (var child in o.transform.children.ToArray()) Kill(child.gameObject);
            foreach (var c in o.components) c.destroyed = true;
            o.transform.SetParent(null);
            objects.Remove(o);
        }

        // Calls a message method by name, private ones too, as Unity does; nothing when there is none.
        internal static object Call(object target, string methodName, object value = null)
        {
            var m = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return null;
            try { return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        internal static IEnumerator Delay(float seconds, Action action)
        {
            yield return new WaitForSeconds(seconds);
            action();
        }

        // Runs the routine at once up to its first yield.
        internal static void Schedule(MonoBehaviour owner, IEnumerator body, string name)
        {
            var r = new Routine { owner = owner, body = body, name = name };
            routines.Add(r);
            Step(r);
        }

        internal static void Stop(Predicate<Routine> match)
        {
            foreach (var r in routines) if (match(r)) r.done = true;
        }

        static void Step(Routine r)
        {
            if (r.done || !r.body.MoveNext()) { r.done = true; return; }
            r.after = frame;
            r.due = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }
    }
}
