// Stand-in for the Unity engine's player loop. The host (example/) registers the scenes' builders,
// loads the first scene, runs the frames and passes on keys and application events; this class
// calls the scripts' messages in Unity's order: Awake and OnEnable when an object becomes active,
// Start before the first Update, Update every frame, then the coroutines, LateUpdate, then scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Simulated seconds per frame.</summary>
        public const float FrameTime = 0.02f;

        internal const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(string name, Action build, bool inBuild)> scenes = new List<(string, Action, bool)>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static bool building;

        /// <summary>What the player would hear or the device would do: sounds, URLs, log lines.</summary>
        public static readonly List<string> events = new List<string>();

        public static void RegisterScene(string name, Action build, bool inBuild = true)
        {
            scenes.Add((name, build, inBuild));
        }

        /// <summary>Loads the first registered scene, as the player does when the app opens.</summary>
        public static void Boot() { LoadSceneNow(0); }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - FrameTime / 2; t += FrameTime) Frame();
        }

        public static void PressKey(KeyCode key) { keysDown.Add(key); }

        /// <summary>Sends a message such as OnApplicationPause to every active behaviour.</summary>
        public static void Send(string message, params object[] args)
        {
            foreach (var b in ActiveBehaviours()) Call(b, message, args);
        }

        public static void Frame()
        {
            // Every frame lasts exactly FrameTime here, where Unity's deltaTime is the real time
            // the last frame took.
            Time.deltaTime = FrameTime;
            Time.time += FrameTime;
            Time.frameCount++;
            foreach (var b in ActiveBehaviours().Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (var b in ActiveBehaviours().Where(b => b.started)) Call(b, "Update");
            foreach (var c in coroutines.ToList())
            {
                if (!c.done && c.ready()) Step(c);
            }
            coroutines.RemoveAll(c => c.done);
            foreach (var b in ActiveBehaviours().Where(b => b.started)) Call(b, "LateUpdate");
            keysDown.Clear();
            // Progress jumps to 0.9 on the next frame, where Unity raises it as the scene loads.
            // Once allowSceneActivation is set, the first queued load completes within the same
            // frame, at most one per frame.
            foreach (var op in loads) op.progress = 0.9f;
            if (loads.Count > 0 && loads[0].allowSceneActivation)
            {
                var op = loads[0];
                loads.RemoveAt(0);
                LoadSceneNow(op.buildIndex);
                op.progress = 1f;
                op.isDone = true;
            }
        }

        static List<Behaviour> ActiveBehaviours()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Behaviour>()
                .Where(b => b.enabled && b.awoken && !b.destroyed).ToList();
        }

        internal static void LoadSceneNow(int buildIndex)
        {
            foreach (var go in objects.Where(g => !g.kept && g.transform.parent == null).ToList()) Destroy(go);
            SceneManager.active = new Scene(scenes[buildIndex].name, buildIndex);
            int first = objects.Count;
            building = true;
            scenes[buildIndex].build();
            building = false;
            foreach (var go in objects.Skip(first).Where(g => g.transform.parent == null).ToList())
            {
                if (go.activeInHierarchy) Enable(go);
            }
        }

        internal static void Enable(GameObject go)
        {
            if (building) return;
            foreach (var b in go.components.OfType<Behaviour>().ToList())
            {
                if (!go.activeInHierarchy) return;
                Wake(b);
            }
            foreach (Transform child in go.transform)
            {
                if (child.gameObject.activeSelf && go.activeInHierarchy) Enable(child.gameObject);
            }
        }

        internal static void Wake(Behaviour b)
        {
            if (building || b.destroyed) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled && !b.destroyed) Call(b, "OnEnable");
        }

        internal static void Disable(GameObject go)
        {
            if (building) return;
            foreach (Transform child in go.transform)
            {
                if (child.gameObject.activeSelf) Disable(child.gameObject);
            }
            foreach (var b in go.components.OfType<Behaviour>().ToList())
            {
                if (b.awoken && b.enabled) Call(b, "OnDisable");
                if (b is MonoBehaviour m) StopCoroutines(m);
            }
        }

        internal static void Destroy(GameObject go)
        {
            if (go.destroyed) return;
            if (go.activeInHierarchy) Disable(go);
            go.destroyed = true;
            foreach (Transform child in go.transform) Destroy(child.gameObject);
            foreach (var b in go.components.OfType<Behaviour>().ToList())
            {
                if (b.awoken) Call(b, "OnDestroy");
                if (b is MonoBehaviour m) StopCoroutines(m);
            }
            foreach (var c in go.components) c.destroyed = true;
            go.transform.SetParent(null);
            objects.Remove(go);
        }

        static void Call(Behaviour b, string message, params object[] args)
        {
            var method = b.GetType().GetMethod(message, AnyInstance, null, args.Select(a => a.GetType()).ToArray(), null);
            if (method == null) return;
            try
            {
                method.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Report(b.GetType().Name + "." + message, e.InnerException);
            }
        }

        /// <summary>As Unity logs an exception that a script throws, and goes on.</summary>
        public static void Report(string where, Exception e)
        {
            events.Add("exception in " + where + ": " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace.Split('\n')[0].Trim());
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var c in coroutines.Where(c => c.owner == (object)owner)) c.done = true;
        }

        // Runs the coroutine to its next yield and sets what it waits for.
        static void Step(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Report(c.owner.GetType().Name + " coroutine", e);
                more = false;
            }
            if (!more)
            {
                c.done = true;
                return;
            }
            object yielded = c.routine.Current;
            if (yielded is WaitForSeconds wait)
            {
                float until = Time.time + wait.seconds - FrameTime / 2;
                c.ready = () => Time.time >= until;
            }
            else if (yielded is Coroutine other)
            {
                c.ready = () => other.done;
            }
            else if (yielded is IEnumerator nested)
            {
                var child = StartCoroutine(c.owner, nested);
                c.ready = () => child.done;
            }
            else
            {
                int frame = Time.frameCount;
                c.ready = () => Time.frameCount > frame;
            }
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal Func<bool> ready = () => true;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float deltaTime = Engine.FrameTime;
        public static float time;
        public static int frameCount;
    }
}
