// A stand-in for the Unity engine: the frame loop, scenes, time, input and the static helpers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's handle on the engine: it registers scene builders, loads scenes and steps frames.</summary>
    public static class Engine
    {
        internal const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        public static readonly List<GameObject> scene = new List<GameObject>();
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static bool quit;
        internal static string sceneToLoad;
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        static HashSet<(Component, Component)> touching = new HashSet<(Component, Component)>();
        static int frame;

        /// <summary>Empties the engine: no objects, no time gone by, no keys held.</summary>
        public static void Reset()
        {
            foreach (var go in scene.ToList())
                Kill(go);
            routines.Clear();
            doomed.Clear();
            touching.Clear();
            sceneToLoad = null;
            quit = false;
            frame = 0;
            Time.time = 0;
            // Twice: no keys held now nor in the frame before.
            Input.Hold(new KeyCode[0]);
            Input.Hold(new KeyCode[0]);
        }

        /// <summary>A prefab: an object kept out of the running scene, as an asset is.</summary>
        public static GameObject Asset(string name)
        {
            var go = new GameObject(name);
            scene.Remove(go);
            return go;
        }

        /// <summary>Removes what DontDestroyOnLoad did not keep, then builds the named scene.</summary>
        public static void Load(string name)
        {
            foreach (var go in scene.Where(g => !g.transform.root.gameObject.kept).ToList())
                Kill(go);
            scenes[name]();
        }

        /// <summary>One frame with the given keys held.</summary>
        public static void Step(IEnumerable<KeyCode> held)
        {
            Input.Hold(held);
            Time.time = ++frame * Time.deltaTime;
            var scripts = Live<MonoBehaviour>().Where(s => s.enabled).ToList();
            foreach (var s in scripts.Where(s => !s.started))
            {
                s.started = true;
                Call(s, "Start");
            }
            Physics();
            foreach (var s in scripts.Where(s => s && s.enabled && s.gameObject.activeInHierarchy))
                Call(s, "Update");
            foreach (var r in routines.ToList())
            {
                if (!r.owner || !r.owner.gameObject.activeInHierarchy)
                    routines.Remove(r);
                else if (r.frame < frame && Time.time >= r.wake)
                    Advance(r);
            }
            foreach (var go in doomed.OfType<GameObject>().ToList())
                Kill(go);
            doomed.Clear();
            if (sceneToLoad != null)
            {
                var next = sceneToLoad;
                sceneToLoad = null;
                Load(next);
            }
        }

        internal static List<T> Live<T>() => scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToList();

        internal static void Call(Component c, string method, params object[] args) => c.GetType().GetMethod(method, Fields)?.Invoke(c, args);

        internal static void Advance(Coroutine c)
        {
            c.frame = frame;
            if (!c.routine.MoveNext())
                routines.Remove(c);
            else
                c.wake = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }

        /// <summary>Destroys an object with its children; the scripts destroy only whole objects.</summary>
        static void Kill(GameObject go)
        {
            go.transform.parent = null;
            foreach (var t in go.transform.Tree().ToList())
            {
                scene.Remove(t.gameObject);
                t.gameObject.destroyed = true;
                t.gameObject.components.ForEach(c => c.destroyed = true);
            }
        }

        static bool Overlap(Component a, Component b)
        {
            Vector3 p = a.transform.position, q = b.transform.position, s = a.transform.localScale, t = b.transform.localScale;
            return Math.Abs(p.x - q.x) * 2 < Math.Abs(s.x) + Math.Abs(t.x) && Math.Abs(p.y - q.y) * 2 < Math.Abs(s.y) + Math.Abs(t.y);
        }

        static void Send(Component to, string message, Component other)
        {
            if (to)
                foreach (var s in to.gameObject.components.OfType<MonoBehaviour>().Where(s => s.enabled))
                    Call(s, message, other);
        }

        /// <summary>
        /// Bodies fall under gravity and rest on top of a solid 2D collider below them; triggers report
        /// overlaps with colliders of other root objects to the scripts on both sides.
        /// </summary>
        static void Physics()
        {
            var colliders2D = Live<Collider2D>().Where(c => c.enabled).ToList();
            foreach (var body in Live<Rigidbody2D>())
            {
                var t = body.transform;
                float half = Math.Abs(t.localScale.y) / 2, bottom = t.position.y - half;
                body.velocity.y -= 9.81f * Time.deltaTime;
                t.position += (Vector3)(body.velocity * Time.deltaTime);
                var own = body.GetComponent<Collider2D>();
                if (own == null || !own.enabled || own.isTrigger || body.velocity.y > 0)
                    continue;
                // Only landing on top is resolved: a body moving sideways passes through solid
                // colliders, unlike Unity's 2D physics, which blocks contact from every side.
                foreach (var floor in colliders2D.Where(c => !c.isTrigger && c.transform.root != t.root && Overlap(own, c)))
                {
                    float top = floor.transform.position.y + Math.Abs(floor.transform.localScale.y) / 2;
                    if (bottom >= top - 0.001f)
                    {
                        t.position = new Vector3(t.position.x, top + half, t.position.z);
                        body.velocity.y = 0;
                    }
                }
            }
            var now = new HashSet<(Component, Component)>();
            var colliders3D = Live<Collider>().Where(c => c.enabled);
            foreach (var kind in new[] { colliders2D.Select(c => (c as Component, c.isTrigger)).ToList(), colliders3D.Select(c => (c as Component, c.isTrigger)).ToList() })
                for (int i = 0; i < kind.Count; i++)
                    for (int j = i + 1; j < kind.Count; j++)
                    {
                        var ((a, aTrigger), (b, bTrigger)) = (kind[i], kind[j]);
                        if ((aTrigger || bTrigger) && a.transform.root != b.transform.root && Overlap(a, b))
                            now.Add((a, b));
                    }
            foreach (var (a, b) in now)
            {
                // 2D pairs get only OnTriggerStay2D and OnTriggerExit2D, and 3D pairs only
                // OnTriggerEnter, whereas Unity sends enter, stay and exit messages for both
                // kinds.
                if (a is Collider2D)
                {
                    Send(a, "OnTriggerStay2D", b);
                    Send(b, "OnTriggerStay2D", a);
                }
                else if (!touching.Contains((a, b)))
                {
                    Send(a, "OnTriggerEnter", b);
                    Send(b, "OnTriggerEnter", a);
                }
            }
            foreach (var (a, b) in touching.Where(p => p.Item1 is Collider2D && !now.Contains(p)))
            {
                Send(a, "OnTriggerExit2D", b);
                Send(b, "OnTriggerExit2D", a);
            }
            touching = now;
        }
    }

    public static class Time
    {
        /// <summary>
        /// deltaTime is a fixed 1/60 s here, so Time.time is the frame count divided by 60; in
        /// Unity it is the measured length of the last frame.
        /// </summary>
        public static float deltaTime => 1f / 60;
        public static float time { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public enum KeyCode { A, B, D, M, S, W, Alpha1, Space, Return, Escape, LeftArrow, RightArrow, Mouse0, Mouse1 }

    public static class Input
    {
        /// <summary>The project's input settings: each axis or button name with its negative and positive keys.</summary>
        public static readonly Dictionary<string, (KeyCode[] negative, KeyCode[] positive)> axes = new Dictionary<string, (KeyCode[], KeyCode[])>();
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();

        internal static void Hold(IEnumerable<KeyCode> keys)
        {
            before = held;
            held = new HashSet<KeyCode>(keys);
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !held.Contains(key) && before.Contains(key);
        /// <summary>
        /// A raw -1, 0 or 1 comes back at once, unlike Unity's GetAxis, which eases toward the
        /// value according to the axis settings.
        /// </summary>
        public static float GetAxis(string name) => (axes[name].positive.Any(GetKey) ? 1 : 0) - (axes[name].negative.Any(GetKey) ? 1 : 0);
        public static bool GetButtonDown(string name) => axes[name].positive.Any(GetKeyDown);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) => random = new System.Random(seed);
        public static int Range(int min, int max) => random.Next(min, max);
        /// <summary>
        /// NextDouble stays below 1, so max is never returned, while Unity's float Range includes
        /// max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Screen
    {
        public static bool fullScreen;
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.sceneToLoad = sceneName;
    }
}
