// Stand-in for the Unity engine (not Unity): the host side that the example drives. It loads a scene
// by running the builder the host registered under its name, runs frames of 1/60 s (Start, Update,
// Invoke, coroutines, animation events, trigger overlaps, delayed destroys) and taps objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public class Pending
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
        }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object target, double due)> doomed = new List<(Object, double)>();
        static readonly HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static bool building;
        static string nextScene;

        /// <summary>The host's scene builders by scene name: each creates the objects its scene file would hold.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static bool QuitRequested;

        public static IEnumerable<GameObject> Objects() => roots.ToList().SelectMany(Tree).Where(g => !g.destroyed);

        static IEnumerable<GameObject> Tree(GameObject g) =>
            new[] { g }.Concat(g.transform.Children.ToList().SelectMany(c => Tree(c.gameObject)));

        /// <summary>Forgets every object and timer, and starts the clock again (a new launch of the game).</summary>
        public static void Reset()
        {
            roots.Clear(); invokes.Clear(); coroutines.Clear(); doomed.Clear(); touching.Clear();
            Time.now = 0; Time.timeScale = 1; nextScene = null; QuitRequested = false;
            Application.loadedLevelName = null;
        }

        /// <summary>Loads a scene now: every object not kept is destroyed and the builder runs, then Awake and OnEnable.</summary>
        public static void Load(string scene)
        {
            if (!Scenes.TryGetValue(scene, out var build)) throw new ArgumentException("no scene " + scene);
            foreach (var g in roots.ToList().Where(g => !g.kept)) Kill(g);
            Application.loadedLevelName = scene;
            var before = roots.ToList();
            building = true;
            try { build(); }
            finally { building = false; }
            foreach (var g in roots.ToList().Except(before)) Wake(g);
        }

        internal static void LoadLater(string scene) => nextScene = scene;

        /// <summary>Marks an object as a prefab: it stays out of the scene and only its copies run.</summary>
        public static GameObject Prefab(GameObject g)
        {
            g.prefab = true;
            roots.Remove(g);
            return g;
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 60); i++) Step();
        }

        public static void Step()
        {
            // Every frame lasts a fixed 1/60 s of game time, scaled by timeScale, where Unity
            // measures the real frame.
            Time.deltaTime = Time.timeScale / 60f;
            Time.now += Time.deltaTime;
            var live = Behaviours().ToList();
            foreach (var mb in live.Where(Runs).Where(mb => !mb.started))
            {
                mb.started = true;
                if (Message(mb, "Start") is IEnumerator routine) Start(mb, routine);
            }
            foreach (var mb in live.Where(Runs)) Message(mb, "Update");
            // Trigger messages come after Update here, where Unity sends them in its physics step
            // before Update.
            Physics();
            foreach (var p in invokes.Where(p => p.due <= Time.now + 1e-6).OrderBy(p => p.due).ToList())
            {
                invokes.Remove(p);
                if (p.owner) Call(p.owner, Method(p.owner.GetType(), p.method), null);
            }
            foreach (var c in coroutines.ToList()) Advance(c);
            foreach (var a in Objects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Animator>().ToList()) a.FireEvents();
            foreach (var d in doomed.Where(d => d.due <= Time.now + 1e-6).ToList())
            {
                doomed.Remove(d);
                Kill(d.target);
            }
            if (nextScene != null)
            {
                var s = nextScene;
                nextScene = null;
                Load(s);
            }
        }

        static bool Runs(MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.awoken && mb.gameObject.activeInHierarchy;

        static IEnumerable<MonoBehaviour> Behaviours() =>
            Objects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToList()).OfType<MonoBehaviour>();

        /// <summary>A tap: mouse down and up on the object, as the engine's mouse events do.</summary>
        public static void Tap(GameObject g)
        {
            foreach (var c in g.components.OfType<MonoBehaviour>().ToList()) Message(c, "OnMouseDown");
            foreach (var c in g.components.OfType<MonoBehaviour>().ToList()) Message(c, "OnMouseUp");
        }

        internal static void Wake(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
            {
                if (!mb.awoken)
                {
                    mb.awoken = true;
                    Message(mb, "Awake");
                }
                if (mb.enabled && g.activeInHierarchy) Message(mb, "OnEnable");
            }
            foreach (var t in g.transform.Children.ToList()) Wake(t.gameObject);
        }

        internal static void Sleep(GameObject g)
        {
            foreach (var sub in Tree(g))
            {
                coroutines.RemoveAll(c => c.owner.gameObject == sub);
                foreach (var mb in sub.components.OfType<MonoBehaviour>().Where(m => m.awoken && m.enabled).ToList()) Message(mb, "OnDisable");
            }
        }

        internal static void Destroy(Object o, float t) => doomed.Add((o, Time.now + t));

        /// <summary>
        /// Neither OnDisable nor OnDestroy is sent, both of which Unity sends when it destroys an
        /// object or component.
        /// </summary>
        static void Kill(Object o)
        {
            if (!o) return;
            if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            var g = (GameObject)o;
            foreach (var sub in Tree(g).ToList())
            {
                sub.destroyed = true;
                sub.components.ForEach(x => x.destroyed = true);
                coroutines.RemoveAll(r => r.owner.gameObject == sub);
                invokes.RemoveAll(p => p.owner.gameObject == sub);
            }
            if (g.transform.parent != null) g.transform.SetParent(null);
            roots.Remove(g);
        }

        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation, Transform parent) where T : Object
        {
            var source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<object, object>();
            var copy = Copy(source, map);
            copy.name += "(Clone)";
            foreach (var c in map.Values.OfType<Component>())
                foreach (var f in Fields(c.GetType()))
                    if (f.GetValue(c) is object v && map.TryGetValue(v, out var mapped)) f.SetValue(c, mapped);
            if (parent != null) copy.transform.SetParent(parent);
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            Wake(copy);
            return original is GameObject ? copy as T : (T)map[original];
        }

        static GameObject Copy(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, active = source.active, layer = source.layer };
            map[source] = copy;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.localRotation = source.transform.localRotation;
            map[source.transform] = copy.transform;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var n = (Component)Activator.CreateInstance(c.GetType());
                // Copies every instance field, private and non-serialized ones too, where Unity's
                // Instantiate carries over only serialized fields.
                foreach (var f in Fields(c.GetType())) f.SetValue(n, f.GetValue(c));
                n.destroyed = false;
                if (n is MonoBehaviour mb) mb.awoken = mb.started = false;
                copy.Attach(n);
                map[c] = n;
            }
            foreach (var t in source.transform.Children) Copy(t.gameObject, map).transform.SetParent(copy.transform);
            return copy;
        }

        static IEnumerable<FieldInfo> Fields(Type t)
        {
            for (; t != null && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.Name != "<gameObject>k__BackingField") yield return f;
        }

        internal static MethodInfo Method(Type t, string name)
        {
            if (methods.TryGetValue((t, name), out var m)) return m;
            for (var x = t; m == null && x != null; x = x.BaseType)
                m = x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(i => i.Name == name && i.GetParameters().Length <= 1).OrderBy(i => i.GetParameters().Length).FirstOrDefault();
            return methods[(t, name)] = m;
        }

        internal static object Message(Component c, string name, params object[] args)
        {
            var m = Method(c.GetType(), name);
            if (m == null) return null;
            return Call(c, m, m.GetParameters().Length == 0 ? null : args);
        }

        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        internal static object Convert(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value;
            if (value is GameObject g) return type == typeof(string) ? g.name : g.GetComponent(type);
            return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            coroutines.Add(c);
            Resume(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            if (c.done || !c.owner || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); return; }
            // Any other yield, such as WaitForEndOfFrame or null, resumes in the next frame's
            // coroutine pass; Unity resumes WaitForEndOfFrame at the end of the same frame.
            bool ready = c.wait switch
            {
                WaitForSeconds _ => Time.now + 1e-6 >= c.until,
                WWW w => w.isDone,
                Coroutine inner => inner.done,
                _ => true,
            };
            if (ready) Resume(c);
        }

        static void Resume(Coroutine c)
        {
            while (c.stack.Count > 0)
            {
                if (!c.stack.Peek().MoveNext())
                {
                    c.stack.Pop();
                    continue;
                }
                var current = c.stack.Peek().Current;
                if (current is IEnumerator nested)
                {
                    c.stack.Push(nested);
                    continue;
                }
                c.wait = current;
                if (current is WaitForSeconds s) c.until = Time.now + s.seconds;
                return;
            }
            c.done = true;
            coroutines.Remove(c);
        }

        // Each frame, scripts on objects whose enabled box colliders start or stop overlapping get
        // OnTriggerEnter and OnTriggerExit with the other's collider.
        static void Physics()
        {
            // Every pair of enabled box colliders is tested, with no need for a trigger collider
            // or a Rigidbody, both of which Unity requires before it sends trigger messages.
            var boxes = Objects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<BoxCollider>().Where(b => b.enabled).ToList();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    if (boxes[i].Overlaps(boxes[j])) now.Add((boxes[i], boxes[j]));
            foreach (var (a, b) in now.Except(touching).ToList()) Trigger("OnTriggerEnter", a, b);
            foreach (var (a, b) in touching.Except(now).Where(p => boxes.Contains(p.Item1) && boxes.Contains(p.Item2)).ToList()) Trigger("OnTriggerExit", a, b);
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Trigger(string message, BoxCollider a, BoxCollider b)
        {
            // Only enabled scripts get the message, while Unity sends trigger messages to disabled
            // scripts as well.
            foreach (var mb in a.gameObject.components.OfType<MonoBehaviour>().Where(m => m.enabled).ToList()) Message(mb, message, b);
            foreach (var mb in b.gameObject.components.OfType<MonoBehaviour>().Where(m => m.enabled).ToList()) Message(mb, message, a);
        }
    }
}
