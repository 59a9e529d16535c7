// Stand-in for the Unity engine (not Unity): objects, components and the transform hierarchy,
// with only what the game's scripts, the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        // A destroyed object counts as false and equals null, as in Unity.
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static void Destroy(Object o) => Engine.Destroy(o, 0);
        public static void Destroy(Object o, float t) => Engine.Destroy(o, t);
        public static void DontDestroyOnLoad(Object o) => (o as GameObject ?? (o as Component)?.gameObject).kept = true;
        public static T FindObjectOfType<T>() where T : Object =>
            Engine.Objects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();

        public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Engine.Clone(original, position, rotation, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            Engine.Clone(original, position, rotation, parent);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, kept, prefab;
        public Transform transform { get; private set; }
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            // Only the first listed type decides whether the transform is a RectTransform, and any
            // Transform type in the list is then skipped, whereas Unity gives a RectTransform
            // wherever it appears in the list.
            transform = typeof(RectTransform).IsAssignableFrom(types.FirstOrDefault() ?? typeof(object)) ? new RectTransform() : new Transform();
            Attach(transform);
            Engine.roots.Add(this);
            foreach (var t in types.Where(t => !typeof(Transform).IsAssignableFrom(t))) AddComponent(t);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !prefab && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (Engine.building) return;
            if (!was && activeInHierarchy) Engine.Wake(this);
            else if (was && !activeInHierarchy) Engine.Sleep(this);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();
        public Component GetComponent(Type t) => components.FirstOrDefault(c => !c.destroyed && t.IsInstanceOfType(c));
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type t)
        {
            var c = (Component)Activator.CreateInstance(t);
            Attach(c);
            if (!Engine.building && activeInHierarchy) Engine.Wake(this);
            return c;
        }

        /// <summary>
        /// This matches the plain name only, while Unity's Find also takes a slash-separated path.
        /// </summary>
        public static GameObject Find(string name) => Engine.Objects().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws; no list
        /// of defined tags exists here.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Objects().FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);

        public void SendMessage(string method) => SendMessage(method, null);

        // Calls the method of that name, public or private, on every script of the object, as Unity does.
        public void SendMessage(string method, object value)
        {
            bool received = false;
            foreach (var c in components.ToList())
            {
                var m = Engine.Method(c.GetType(), method);
                if (m == null || c.destroyed) continue;
                received = true;
                var ps = m.GetParameters();
                Engine.Call(c, m, ps.Length == 0 ? null : new[] { Engine.Convert(value, ps[0].ParameterType) });
            }
            if (!received) Debug.Log("SendMessage " + method + " has no receiver on " + name + "!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        /// <summary>
        /// Any string can be set as a tag here, while Unity throws for a tag that is not defined.
        /// </summary>
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public void SendMessage(string method) => gameObject.SendMessage(method);
        public void SendMessage(string method, object value) => gameObject.SendMessage(method, value);
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (value && gameObject.activeInHierarchy && this is MonoBehaviour mb && mb.awoken) Engine.Message(this, "OnEnable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string method, float time) => Engine.invokes.Add(new Engine.Pending { owner = this, method = method, due = Time.now + time });
        public void CancelInvoke() => Engine.invokes.RemoveAll(p => p.owner == this);
        public void CancelInvoke(string method) => Engine.invokes.RemoveAll(p => p.owner == this && p.method == method);
        public bool IsInvoking(string method) => Engine.invokes.Exists(p => p.owner == this && p.method == method);
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.Start(this, routine);
        public Coroutine StartCoroutine(string method) => Engine.Start(this, (IEnumerator)Engine.Call(this, Engine.Method(GetType(), method), null));
        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        public void SetParent(Transform p)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            if (p == null)
            {
                if (!Engine.roots.Contains(gameObject)) Engine.roots.Add(gameObject);
            }
            else
            {
                Engine.roots.Remove(gameObject);
                p.children.Add(this);
            }
            position = world;
        }

        // World position is the parents' positions added up: the stand-in does not rotate or scale children.
        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        /// <summary>
        /// The world rotation is just the local rotation; the parent's rotation is not combined
        /// with it as in Unity.
        /// </summary>
        public Quaternion rotation { get => localRotation; set => localRotation = value; }
        public Vector3 eulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => eulerAngles; set => eulerAngles = value; }
        public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);
        public int childCount => children.Count;
        public Transform GetChild(int i) => children[i];
        internal IEnumerable<Transform> Children => children;

        /// <summary>
        /// This adds straight to localPosition and ignores the object's own rotation, which Unity's
        /// default Space.Self translation applies.
        /// </summary>
        public void Translate(Vector3 v) => localPosition += v;
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
        /// <summary>
        /// This adds the angles to the stored Euler angles, where Unity rotates about the object's
        /// local axes.
        /// </summary>
        public void Rotate(Vector3 euler) => eulerAngles += euler;
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get => localPosition;
            // Anchors and pivot are ignored, so the anchored position is simply the local
            // position's x and y, unlike Unity, where it is measured from the anchors' reference
            // point.
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }

    public sealed class ExecuteInEditMode : Attribute { }

    public class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal object wait;
        internal double until;
        internal bool done;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
}
