// Stand-in for Unity's player loop and host side (UnityEngine): scenes, Awake/Start/Update, mouse
// messages, coroutines, Input, Screen, Application, Time, Debug, Resources and SceneManager.
// Plain code written for this project; not Unity's own. Player is the host's handle on it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        internal static List<GameObject> roots = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static string pendingScene;
        static bool building;
        static GameObject hovered;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public int frame;
            public float until;
        }

        public static void AddScene(string name, Action build) => scenes[name] = build;

        // builds a prefab out of the scene and registers it with Resources
        public static GameObject AddPrefab(string name, Func<GameObject> build)
        {
            building = true;
            var prefab = build();
            building = false;
            roots.Remove(prefab);
            prefab.isAsset = true;
            Resources.assets[name] = prefab;
            return prefab;
        }

        public static void LoadScene(string name)
        {
            foreach (var root in roots.ToArray()) Object.Destroy(root);
            routines.Clear();
            hovered = null;
            UI.InputField.focused = null;
            building = true;
            scenes[name]();
            building = false;
            foreach (var m in Components<MonoBehaviour>()) Awaken(m);
        }

        // every object of the scene in order, parents before children
        public static List<GameObject> Objects(bool includeInactive) => roots.ToList().SelectMany(r => Tree(r, includeInactive)).ToList();

        internal static IEnumerable<GameObject> Tree(GameObject go, bool includeInactive)
        {
            if (!go.destroyed && (includeInactive || go.activeInHierarchy))
            {
                yield return go;
                foreach (var child in go.transform.children.ToList())
                {
                    foreach (var g in Tree(child.gameObject, includeInactive)) yield return g;
                }
            }
        }

        internal static List<T> Components<T>() => Objects(false).SelectMany(g => g.components.OfType<T>()).ToList();

        internal static void Awaken(GameObject go)
        {
            foreach (var m in go.GetComponentsInChildren<MonoBehaviour>()) Awaken(m);
        }

        internal static void Awaken(MonoBehaviour m)
        {
            if (building || m.awoken || !m || !m.gameObject.activeInHierarchy || m.transform.Root().gameObject.isAsset) return;
            m.awoken = true;
            Send(m, "Awake");
        }

        public static void Frame()
        {
            Time.frameCount++;
            Time.time += Time.deltaTime;
            if (pendingScene != null)
            {
                var name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
            List<MonoBehaviour> waiting;
            while ((waiting = Components<MonoBehaviour>().Where(m => !m.started && m.enabled).ToList()).Count > 0)
            {
                foreach (var m in waiting.Where(m => m && m.enabled && m.gameObject.activeInHierarchy && !m.started))
                {
                    m.started = true;
                    Send(m, "Start");
                }
            }
            MouseMessages();
            foreach (var m in Components<MonoBehaviour>())
            {
                if (m && m.enabled && m.started && m.gameObject.activeInHierarchy) Send(m, "Update");
            }
            foreach (var r in routines.ToList())
            {
                if (!r.owner || !r.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(r);
                }
                else if (Time.frameCount > r.frame && Time.time >= r.until - 1e-4f || r.steps.Current is WaitForEndOfFrame)
                {
                    if (!Step(r)) routines.Remove(r);
                }
            }
            Input.EndFrame();
        }

        // OnMouseEnter, OnMouseExit and OnMouseDown to the collider under the pointer
        static void MouseMessages()
        {
            var cam = Camera.main;
            if (cam == null) return;
            var hit = Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out var info) ? info.collider.gameObject : null;
            if (hit != hovered)
            {
                if (hovered) SendAll(hovered, "OnMouseExit");
                if (hit) SendAll(hit, "OnMouseEnter");
                hovered = hit;
            }
            if (hit && Input.GetMouseButtonDown(0)) SendAll(hit, "OnMouseDown");
        }

        static void SendAll(GameObject go, string message)
        {
            foreach (var m in go.GetComponents<MonoBehaviour>()) Send(m, message);
        }

        // messages are found by name, private ones and those of base classes included
        static void Send(Component c, string message)
        {
            var key = (c.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
            {
                for (var t = c.GetType(); method == null && t != null; t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                messages[key] = method;
            }
            if (method != null) Try(() => method.Invoke(c, null));
        }

        // as Unity, an exception in a script is logged and the frame goes on
        public static void Try(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e is TargetInvocationException t ? t.InnerException : e);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            var r = new Routine { owner = owner, steps = steps };
            if (Step(r)) routines.Add(r);
            return new Coroutine();
        }

        static bool Step(Routine r)
        {
            bool more = false;
            Try(() => more = r.steps.MoveNext());
            r.frame = Time.frameCount;
            r.until = r.steps.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            return more;
        }
    }

    public class WaitForSeconds
    {
        public float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    public static class Time
    {
        /// <summary>
        /// A fixed 0.1 seconds per frame, added to time by Player.Frame; Unity measures the real
        /// time between frames.
        /// </summary>
        public static float deltaTime = 0.1f;
        public static float time;
        public static int frameCount;
    }

    public enum KeyCode { None = 0, Backspace = 8, Return = 13, S = 115, W = 119, Delete = 127 }

    public static class Input
    {
        public static Vector3 mousePosition;
        static Vector3 lastMousePosition;
        static float scroll;
        static readonly HashSet<int> held = new HashSet<int>(), down = new HashSet<int>(), up = new HashSet<int>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static bool GetMouseButton(int button) => held.Contains(button);
        public static bool GetMouseButtonDown(int button) => down.Contains(button);
        public static bool GetMouseButtonUp(int button) => up.Contains(button);
        /// <summary>
        /// Keys last one frame here, since EndFrame clears them, so GetKey matches GetKeyDown;
        /// Unity's GetKey stays true while the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

        /// <summary>
        /// An unknown axis name gives 0 here; Unity throws an ArgumentException for an axis that is
        /// not set up.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            switch (axisName)
            {
                case "Mouse X": return (mousePosition.x - lastMousePosition.x) * 0.1f;
                case "Mouse Y": return (mousePosition.y - lastMousePosition.y) * 0.1f;
                case "Mouse ScrollWheel": return scroll * 0.1f;
                default: return 0;
            }
        }

        // the host's side: what the person does during the next frame
        public static void Press(int button) { held.Add(button); down.Add(button); }
        public static void Release(int button) { held.Remove(button); up.Add(button); }
        public static void Key(KeyCode key) => keys.Add(key);
        public static void Scroll(float notches) => scroll += notches;

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            keys.Clear();
            scroll = 0;
            lastMousePosition = mousePosition;
        }
    }

    public struct DisplayInfo { }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
        public static bool fullScreen;
        public static Vector2Int mainWindowPosition;
        public static DisplayInfo mainWindowDisplayInfo;

        /// <summary>
        /// Takes effect at once; Unity applies a resolution change when the current frame ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }

        /// <summary>
        /// Only records the position and ignores the display; Unity moves the actual window.
        /// </summary>
        public static void MoveMainWindowTo(in DisplayInfo display, Vector2Int position) => mainWindowPosition = position;
    }

    public static class Application
    {
        /// <summary>
        /// The program's base directory without a trailing separator; Unity's dataPath is the
        /// game's data folder.
        /// </summary>
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');
        public static event Action quitting;
        /// <summary>
        /// Only raises quitting and nothing stops, unlike Unity, which closes the player.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.Error.WriteLine("Exception: " + exception);
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        /// <summary>
        /// Finds only prefabs registered by Player.AddPrefab; Unity loads assets from Resources
        /// folders.
        /// </summary>
        public static Object Load(string path) => assets.TryGetValue(path, out var asset) ? asset : null;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // done at the next frame, as in Unity
        public static void LoadScene(string sceneName) => Player.pendingScene = sceneName;
    }
}

namespace UnityEngine.Rendering
{
    public enum BlendMode { Zero = 0, One = 1, SrcAlpha = 5, OneMinusSrcAlpha = 10 }
    public enum RenderQueue { Geometry = 2000, AlphaTest = 2450, Transparent = 3000 }
}
