// The stand-in engine's own class, no Unity name: what the Unity player does for a host. It keeps
// the scene, runs frames of 1/50 s (Start, FixedUpdate, Update, invokes, delayed destroys, OnGUI,
// then a pending scene load), sends messages by name, loads scenes from registered builders,
// takes key presses and collisions, and makes prefabs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<(MonoBehaviour b, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly List<(Object o, double due)> destroys = new List<(Object, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static double time;
        static bool building;
        internal static string pendingScene;
        public static bool quit;
        /// <summary>Exceptions thrown by the game's scripts; as in Unity they are logged and play goes on.</summary>
        public static readonly List<Exception> errors = new List<Exception>();

        public static void AddScene(string name, Action build) => scenes[name] = build;

        /// <summary>Makes a prefab: kept out of the scene, it gets no messages until it is instantiated.</summary>
        public static GameObject Prefab(GameObject g) { g.prefab = true; return g; }

        public static void Load(string name)
        {
            // An unregistered name throws KeyNotFoundException after the old scene's objects are
            // already destroyed, whereas Unity logs an error and keeps the current scene.
            foreach (var g in objects.Where(g => g.transform.parent is null && !g.kept).ToArray()) DestroyNow(g);
            Application.loadedLevelName = name;
            building = true;
            try { scenes[name](); } finally { building = false; }
            foreach (var g in objects.Where(g => g.transform.parent is null).ToArray()) Refresh(g);
        }

        /// <summary>Objects of the scene, prefabs and inactive ones included, in hierarchy order.</summary>
        public static List<GameObject> Scene()
        {
            var list = new List<GameObject>();
            foreach (var g in objects.Where(g => g.transform.parent is null).ToArray()) Walk(g, list);
            return list;
        }
        static void Walk(GameObject g, List<GameObject> list)
        {
            list.Add(g);
            foreach (var c in g.transform.children) Walk(c.gameObject, list);
        }

        public static void Frame()
        {
            var all = Scene().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
            foreach (var b in all) if (!b.started && Live(b)) { b.started = true; Send(b, "Start"); }
            // deltaTime is a fixed 0.02 s times timeScale rather than measured time, and
            // FixedUpdate runs exactly once per frame, where Unity may run it several times or not
            // at all.
            Time.deltaTime = 0.02f * Time.timeScale;
            if (Time.timeScale > 0) foreach (var b in all) if (Live(b)) Send(b, "FixedUpdate");
            foreach (var b in all) if (Live(b)) Send(b, "Update");
            down.Clear();
            up.Clear();
            time += Time.deltaTime;
            foreach (var i in invokes.Where(i => i.due <= time + 1e-6).OrderBy(i => i.due).ToArray())
            {
                invokes.Remove(i);
                if (!i.b.destroyed) Send(i.b, i.method);
            }
            foreach (var d in destroys.Where(d => d.due <= time + 1e-6).ToArray())
            {
                destroys.Remove(d);
                DestroyNow(d.o);
            }
            GUI.drawn.Clear();
            foreach (var b in all) if (Live(b)) Send(b, "OnGUI");
            if (pendingScene != null) { var s = pendingScene; pendingScene = null; Load(s); }
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 50) && !quit; i++) Frame();
        }

        public static void Press(KeyCode key) => down.Add(key);
        public static void Release(KeyCode key) => up.Add(key);

        /// <summary>Reports that other hit target: target's scripts get OnCollisionEnter.</summary>
        public static void Collide(GameObject target, GameObject other)
        {
            var hit = new Collision
            {
                collider = other.GetComponent<Collider>(),
                contacts = new[] { new ContactPoint { point = other.transform.position } },
                transform = other.transform,
            };
            // Only the target's scripts receive OnCollisionEnter, and neither object needs a
            // Rigidbody; in Unity a collision needs a Rigidbody and reaches both objects.
            foreach (var b in target.components.OfType<MonoBehaviour>().ToArray()) if (Live(b)) Send(b, "OnCollisionEnter", hit);
        }

        /// <summary>Empties the scene, the pending calls and the ad networks, for a fresh start in the same process.</summary>
        public static void Reset()
        {
            foreach (var g in objects.Where(g => g.transform.parent is null).ToArray()) DestroyNow(g);
            invokes.Clear();
            destroys.Clear();
            errors.Clear();
            pendingScene = null;
            quit = false;
            Time.timeScale = 1;
            UnityEngine.Advertisements.Advertisement.Reset();
            admob.Admob.Reset();
            Heyzap.HZInterstitialAd.Reset();
            AppLovin.Reset();
        }

        static bool Live(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        /// <summary>Calls the named method, private ones included, if the script has it.</summary>
        internal static void Send(MonoBehaviour b, string name, params object[] args)
        {
            var key = (b.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            Guard(() => m.Invoke(b, m.GetParameters().Length == 0 ? null : args));
        }

        /// <summary>Runs a call of the game's code; what it throws is logged, as Unity does.</summary>
        public static void Guard(Action call)
        {
            try { call(); }
            catch (Exception e)
            {
                var inner = e is TargetInvocationException t ? t.InnerException : e;
                errors.Add(inner);
                Console.Error.WriteLine(inner);
            }
        }

        /// <summary>Sends Awake, OnEnable and OnDisable as the object and its children become active or not.</summary>
        internal static void Refresh(GameObject g)
        {
            if (building || g.destroyed) return;
            bool active = g.activeInHierarchy;
            foreach (var b in g.components.OfType<MonoBehaviour>().ToArray())
            {
                if (active && !b.awoken) { b.awoken = true; Send(b, "Awake"); }
                bool on = active && b.enabled && !b.destroyed;
                if (on != b.onEnabled) { b.onEnabled = on; Send(b, on ? "OnEnable" : "OnDisable"); }
            }
            foreach (var c in g.transform.children.ToArray()) Refresh(c.gameObject);
        }

        internal static void Invoke(MonoBehaviour b, string method, float delay) => invokes.Add((b, method, time + delay));
        internal static void CancelInvoke(MonoBehaviour b, string method) => invokes.RemoveAll(i => i.b == b && i.method == method);
        internal static void Destroy(Object o, float delay) => destroys.Add((o, time + delay));

        static void DestroyNow(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (var c in g.transform.children.ToArray()) DestroyNow(c.gameObject);
                foreach (var b in g.components.OfType<MonoBehaviour>())
                    if (b.onEnabled) { b.onEnabled = false; Send(b, "OnDisable"); }
                foreach (var c in g.components) c.destroyed = true;
                g.transform.parent?.children.Remove(g.transform);
                objects.Remove(g);
            }
            else
            {
                var c = (Component)o;
                if (c is MonoBehaviour b && b.onEnabled) { b.onEnabled = false; Send(b, "OnDisable"); }
                c.gameObject.components.Remove(c);
            }
            o.destroyed = true;
        }

        /// <summary>Instantiate: copies the object with its children and components, every field
        /// copied, and references into the original pointed at the copy's own parts.</summary>
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.ToArray())
                if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
            if (position != null) { copy.transform.position = position.Value; copy.transform.rotation = rotation.Value; }
            Refresh(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject g, Dictionary<Object, Object> map)
        {
            var copy = g.transform is RectTransform ? new GameObject(g.name, typeof(RectTransform)) : new GameObject(g.name);
            copy.tag = g.tag;
            copy.active = g.active;
            map[g] = copy;
            map[g.transform] = copy.transform;
            copy.transform.localPosition = g.transform.localPosition;
            copy.transform.localRotation = g.transform.localRotation;
            foreach (var c in g.components.Skip(1))
            {
                var n = (Component)Activator.CreateInstance(c.GetType());
                n.gameObject = copy;
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (var child in g.transform.children)
            {
                var t = CopyTree(child.gameObject, map).transform;
                t.parentTransform = copy.transform;
                copy.transform.children.Add(t);
            }
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            // Every instance field is copied, private and unserialized ones included, whereas
            // Unity's Instantiate copies only serialized fields. Fields holding lists or other
            // non-Object references end up shared between the original and the copy instead of
            // duplicated.
            for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour) || typeof(Transform).IsAssignableFrom(t)) continue;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var value = f.GetValue(from);
                    if (value is Object o && map.TryGetValue(o, out var mine)) value = mine;
                    else if (value is Object[] array)
                    {
                        var copy = (Object[])array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy[i] is not null && map.TryGetValue(copy[i], out var part)) copy[i] = part;
                        value = copy;
                    }
                    f.SetValue(to, value);
                }
            }
        }
    }
}
