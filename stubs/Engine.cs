// Stand-in for the Unity player's frame loop and scene loading, which the engine does itself in
// Unity: the host registers a builder for each scene's build index, loads one and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The builders of the scenes, by build index.</summary>
        public static readonly List<Action> Scenes = new List<Action>();
        public const float FrameTime = 1 / 30f;
        public static bool quit;
        internal static int pendingScene = -1;
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float due)> coroutines = new List<(MonoBehaviour, IEnumerator, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool building;

        /// <summary>Replaces the scene: statics keep their values, objects, Invokes and coroutines go.</summary>
        public static void LoadScene(int index)
        {
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            pendingScene = -1;
            Application.loadedLevel = index;
            building = true;
            Scenes[index]();
            building = false;
            foreach (var o in objects.ToArray())
                if (o.transform.parent == null && o.activeSelf)
                    Wake(o);
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0 && !quit; i--)
                Frame();
        }

        /// <summary>Start, Update, due Invokes and coroutines, the animators, then a requested scene load.</summary>
        public static void Frame()
        {
            // Every frame here advances a fixed 1/30 s scaled by timeScale, whereas Unity measures
            // the real time each frame took.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            var scripts = Active().OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
            foreach (var b in scripts)
                if (!b.started && Live(b))
                {
                    b.started = true;
                    Send(b, "Start");
                }
            foreach (var b in scripts)
                if (Live(b))
                    Send(b, "Update");
            foreach (var i in invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ToList())
            {
                invokes.Remove(i);
                Send(i.owner, i.method);
            }
            foreach (var c in coroutines.Where(c => c.due <= Time.time).ToList())
            {
                coroutines.Remove(c);
                if (Live(c.owner))
                    Step(c.owner, c.routine);
            }
            foreach (var a in Active().OfType<Animator>().ToList())
                if (a.enabled && a.gameObject.activeInHierarchy)
                    a.Tick(Time.deltaTime);
            if (pendingScene >= 0)
                LoadScene(pendingScene);
        }

        static IEnumerable<Component> Active() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components);

        static bool Live(MonoBehaviour b) => b.enabled && b.gameObject.activeInHierarchy;

        /// <summary>Awake once and OnEnable on every activation, for the object and its active children.</summary>
        internal static void Wake(GameObject o)
        {
            if (building)
                return;
            foreach (var c in o.components.ToArray())
                if (c is MonoBehaviour b && o.activeInHierarchy)
                {
                    if (!b.awoken)
                    {
                        b.awoken = true;
                        Send(b, "Awake");
                    }
                    if (b.enabled)
                        Send(b, "OnEnable");
                }
            for (int i = 0; i < o.transform.childCount; i++)
                if (o.transform.GetChild(i).gameObject.activeSelf)
                    Wake(o.transform.GetChild(i).gameObject);
        }

        /// <summary>Calls a script's message by name; an exception is logged and the frame goes on.</summary>
        internal static void Send(MonoBehaviour b, string name, params object[] args)
        {
            var key = (b.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Call(() => m?.Invoke(b, m.GetParameters().Length == 0 ? null : args));
        }

        internal static void Call(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.Log(e is TargetInvocationException ? e.InnerException : e);
            }
        }

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            bool more = false;
            Call(() => more = routine.MoveNext());
            if (more)
                coroutines.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
        }
    }
}
