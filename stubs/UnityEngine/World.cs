// Stand-in for the Unity player loop: scene loading, frames, script messages, coroutines and
// input. The example host and the tests drive it; the game's scripts never call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class World
    {
        public const float FrameTime = 1f / 60f;
        const float FixedTime = 0.02f;

        /// <summary>Scene builders by the names the scripts load.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        /// <summary>Exceptions thrown by scripts; each is also printed, as Unity logs them and goes on.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        /// <summary>Services clear their state here when a fresh world starts.</summary>
        public static event Action Resetting;

        public static string SceneName { get; private set; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static System.Random random = new System.Random();
        internal static string pendingScene;
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool loading;
        static int frame;
        static double fixedClock;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float until;
        }

        /// <summary>A fresh world: no objects, time 0, PlayerPrefs read again from their file.</summary>
        public static void Reset(int seed)
        {
            foreach (GameObject go in objects) Forget(go);
            objects.Clear();
            routines.Clear();
            Exceptions.Clear();
            random = new System.Random(seed);
            pendingScene = null;
            SceneName = null;
            frame = 0;
            fixedClock = 0;
            Time.time = 0;
            Time.deltaTime = FrameTime;
            Input.EndFrame();
            PlayerPrefs.Reload();
            Social.Active = null;
            SceneManager.Clear();
            Resetting?.Invoke();
        }

        /// <summary>Destroys every object not kept, builds the scene, wakes it and raises sceneLoaded.</summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent is null && !go.kept) Forget(go);
            objects.RemoveAll(go => go.destroyed);
            routines.RemoveAll(r => r.owner.destroyed);
            SceneName = name;
            loading = true;
            try { Scenes[name](); }
            finally { loading = false; }
            foreach (GameObject go in objects.ToArray()) Wake(go);
            Guard(() => SceneManager.Loaded(name));
        }

        /// <summary>One frame: Start, FixedUpdate for each 0.02 s, Update, coroutines, then a pending scene load.</summary>
        public static void Step()
        {
            frame++;
            foreach (MonoBehaviour mb in Live())
                if (!mb.started && Running(mb))
                {
                    mb.started = true;
                    Call(mb, "Start", null);
                }
            Time.deltaTime = FixedTime;
            for (fixedClock += FrameTime; fixedClock >= FixedTime; fixedClock -= FixedTime)
                foreach (MonoBehaviour mb in Live())
                    if (mb.started && Running(mb)) Call(mb, "FixedUpdate", null);
            Time.deltaTime = FrameTime;
            Time.time += FrameTime;
            // Update is the last script message of the frame here; Unity also sends LateUpdate,
            // and this loop sends no OnEnable, OnDisable or OnDestroy.
            foreach (MonoBehaviour mb in Live())
                if (mb.started && Running(mb)) Call(mb, "Update", null);
            // Routines are dropped only when they end, when their object is set inactive, or at a
            // scene load; one whose object or script is destroyed mid-scene keeps running, whereas
            // Unity stops it.
            foreach (Routine r in routines.ToArray())
                if (routines.Contains(r) && r.frame < frame && Ready(r) && !Advance(r)) routines.Remove(r);
            Input.EndFrame();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Step();
        }

        /// <summary>Presses (down) or releases the mouse at a screen point for the next frame.</summary>
        public static void Mouse(Vector3 screenPoint, bool down)
        {
            Input.mousePosition = screenPoint;
            if (down) Input.down = true;
            else Input.up = true;
        }

        public static IEnumerable<GameObject> Objects => objects.ToArray();

        internal static void Wake(GameObject root)
        {
            if (loading || !root.activeInHierarchy) return;
            foreach (Component c in root.components.ToArray())
                if (c is MonoBehaviour mb && !mb.awoken)
                {
                    mb.awoken = true;
                    Call(mb, "Awake", null);
                }
            foreach (Transform child in root.transform.children.ToArray()) Wake(child.gameObject);
        }

        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, map);
            foreach (Object o in map.Values)
                if (o is Component c && !(c is Transform)) Remap(c, map);
            Wake(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            // The copy keeps the original's name; Unity's Instantiate adds "(Clone)" to the root's
            // name.
            var go = new GameObject(source.name) { activeSelf = source.activeSelf };
            go.components.Clear();
            map[source] = go;
            foreach (Component c in source.components)
            {
                Component copy = c.Copy();
                copy.gameObject = go;
                go.components.Add(copy);
                map[c] = copy;
                if (copy is MonoBehaviour mb) mb.awoken = mb.started = false;
                if (copy is Transform t)
                {
                    go.transform = t;
                    t.children = new List<Transform>();
                    t.Attach(null);
                }
            }
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, map).transform.Attach(go.transform);
            return go;
        }

        /// <summary>Points references into the original at the matching part of the copy.</summary>
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            // Every field is copied, private ones too, and only single Object fields and Object
            // arrays are pointed at the copy; references in a List stay on the original, where
            // Unity remaps serialized lists as well.
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(c);
                    if (value is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
                    else if (value is Object[] array)
                    {
                        var copy = (Object[])array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy[i] is not null && map.TryGetValue(copy[i], out Object m)) copy[i] = m;
                        f.SetValue(c, copy);
                    }
                }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var r = new Routine { owner = owner, body = body };
            if (Advance(r)) routines.Add(r);
            return new Coroutine();
        }

        internal static void StopInactiveCoroutines() => routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);

        static bool Advance(Routine r)
        {
            bool more = false;
            Guard(() => more = r.body.MoveNext());
            r.frame = frame;
            if (more && r.body.Current is WaitForSeconds wait) r.until = Time.time + wait.seconds;
            return more;
        }

        static bool Ready(Routine r)
        {
            bool ready = false;
            Guard(() => ready = r.body.Current switch
            {
                WaitForSeconds _ => Time.time >= r.until,
                WaitUntil until => until.predicate(),
                _ => true,
            });
            return ready;
        }

        static List<MonoBehaviour> Live()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components)
                    if (c is MonoBehaviour mb) list.Add(mb);
            return list;
        }

        static bool Running(MonoBehaviour mb) => mb.enabled && mb.gameObject.activeInHierarchy;

        static void Forget(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children) Forget(child.gameObject);
        }

        /// <summary>Calls a script's method by name, with the value if it takes one; false if it has none.</summary>
        internal static bool Call(MonoBehaviour mb, string name, object value)
        {
            if (!methods.TryGetValue((mb.GetType(), name), out MethodInfo method))
            {
                for (Type t = mb.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                        m => m.Name == name && m.GetParameters().Length <= 1);
                methods[(mb.GetType(), name)] = method;
            }
            if (method == null) return false;
            Guard(() => method.Invoke(mb, method.GetParameters().Length == 0 ? null : new[] { value }));
            return true;
        }

        static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                Exception cause = e is TargetInvocationException { InnerException: not null } ? e.InnerException : e;
                Exceptions.Add(cause);
                Debug.LogError(cause);
            }
        }
    }
}
