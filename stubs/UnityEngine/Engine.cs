// A stand-in for the Unity engine: the scene and its frames, time, input, the cursor, the screen and scene loading.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    // The host's side: the running scene, and the frame that Unity runs on it.
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly List<Component> components = new List<Component>();

        public static void Clear()
        {
            foreach (var g in objects) g.inScene = false;
            Leave();
        }

        // Takes an object the host built, with its children, out of the scene: a prefab.
        public static void Prefab(GameObject g)
        {
            TakeOut(g);
            Leave();
        }

        static void TakeOut(GameObject g)
        {
            foreach (var t in g.transform.Tree()) t.gameObject.inScene = false;
        }

        static void Leave()
        {
            objects.RemoveAll(g => !g.inScene);
            components.RemoveAll(c => !c.gameObject.inScene);
        }

        internal static bool Live(Component c) => c.gameObject.inScene && c.gameObject.activeInHierarchy;

        public static void Step(float dt)
        {
            Time.deltaTime = dt;
            Time.time += dt;
            var live = components.Where(Live).OfType<MonoBehaviour>().ToList();
            foreach (var b in live.Where(b => !b.awoke)) { b.awoke = true; Call(b, "Awake"); }
            foreach (var b in live.Where(b => !b.started && b.enabled)) { b.started = true; Call(b, "Start"); }
            Physics.Step(dt);
            foreach (var b in live.Where(b => b.enabled && Live(b))) Call(b, "Update");
            foreach (var cam in components.OfType<Camera>().Where(c => c.enabled && Live(c)).ToList())
                foreach (var b in cam.gameObject.GetComponents<MonoBehaviour>())
                    Call(b, "OnRenderImage", new RenderTexture(), new RenderTexture());
            foreach (var g in objects.Where(g => g.destroyed).ToList()) TakeOut(g);
            Leave();
        }

        // The scripts' messages are private: Unity calls them by name, and logs what they throw.
        internal static void Call(object target, string message, params object[] args)
        {
            try
            {
                target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime, time;
    }

    public enum KeyCode
    {
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Escape, LeftAlt, Mouse0, Mouse1, Mouse2
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), last = new HashSet<KeyCode>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        // The host says which keys are held in the coming frame.
        public static void Hold(IEnumerable<KeyCode> keys)
        {
            last = held;
            held = new HashSet<KeyCode>(keys);
        }

        // Unity's key names: "e", "1", "escape", and the host's "leftalt" and "mouse0".
        public static KeyCode Key(string name) => Enum.Parse<KeyCode>(char.IsDigit(name[0]) ? "Alpha" + name : name, true);

        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !last.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !held.Contains(key) && last.Contains(key);
        public static bool GetKeyDown(string name) => GetKeyDown(Key(name));
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);

        public static float GetAxisRaw(string axis) => axis switch
        {
            "Horizontal" => Pair(KeyCode.D, KeyCode.A),
            "Vertical" => Pair(KeyCode.W, KeyCode.S),
            _ => axes.GetValueOrDefault(axis),
        };

        /// <summary>
        /// Returns the raw value, unlike Unity, whose GetAxis smooths keyboard axes over several
        /// frames.
        /// </summary>
        public static float GetAxis(string axis) => GetAxisRaw(axis);
        static float Pair(KeyCode plus, KeyCode minus) => (held.Contains(plus) ? 1 : 0) - (held.Contains(minus) ? 1 : 0);
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class Screen
    {
        /// <summary>
        /// Settable here for the host; in Unity, Screen.width and Screen.height are read-only.
        /// </summary>
        public static int width = 1024, height = 768;
    }

    public static class Application
    {
        public static bool quitCalled;
        /// <summary>
        /// Only sets a flag that the host checks; Unity's Quit ends the player.
        /// </summary>
        public static void Quit() => quitCalled = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static int? requested;
        public static void LoadScene(int sceneBuildIndex) => requested = sceneBuildIndex;
    }
}
