// Stand-in for the Unity engine (not Unity): the built-in components the scripts use. Nothing is
// drawn or heard: renderers and sounds only keep what is set on them, and the animator keeps its
// state and parameters and fires the clip events the host gives it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class Texture2D : Object { }
    public class AudioClip : Object
    {
        public float length = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        bool playing;
        double started;
        public bool isPlaying => playing && clip != null && (loop || Time.now - started < clip.length);
        /// <summary>Every clip played, in order.</summary>
        public readonly List<AudioClip> Played = new List<AudioClip>();

        public void Play()
        {
            playing = true;
            started = Time.now;
            Played.Add(clip);
        }

        public void Stop() => playing = false;
        public void PlayOneShot(AudioClip c) => Played.Add(c);
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>
        /// Compares axis-aligned boxes and ignores the transform's rotation, which Unity applies to
        /// a box collider; boxes that only meet don't count: centres 1 apart with half sizes of 0.5
        /// each give 1 &lt; 1, so no overlap.
        /// </summary>
        internal bool Overlaps(BoxCollider o)
        {
            Vector3 a = transform.position + center, b = o.transform.position + o.center;
            Vector3 sa = Vector3.Scale(size, transform.lossyScale) / 2, sb = Vector3.Scale(o.size, o.transform.lossyScale) / 2;
            return Math.Abs(a.x - b.x) < Math.Abs(sa.x) + Math.Abs(sb.x)
                && Math.Abs(a.y - b.y) < Math.Abs(sa.y) + Math.Abs(sb.y)
                && Math.Abs(a.z - b.z) < Math.Abs(sa.z) + Math.Abs(sb.z);
        }
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Animator : Behaviour
    {
        public string state;
        double stateStart;
        readonly HashSet<int> fired = new HashSet<int>();
        readonly List<(string state, float time, string method)> events = new List<(string, float, string)>();
        public readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
        public readonly List<string> triggers = new List<string>();

        /// <summary>Host side: the clip of that state calls the method on this object time seconds after the state starts.</summary>
        public Animator AddEvent(string stateName, float time, string method)
        {
            events.Add((stateName, time, method));
            return this;
        }

        /// <summary>
        /// Switches state at once and ignores transition, where Unity blends over that time.
        /// </summary>
        public void CrossFade(string stateName, float transition) => Play(stateName);
        /// <summary>
        /// The state becomes the hash's digits, not the state it names as in Unity, so events added
        /// under a state name never fire after this call.
        /// </summary>
        public void CrossFade(int hash, float transition) => Play(hash.ToString());

        public void Play(string stateName)
        {
            state = stateName;
            stateStart = Time.now;
            fired.Clear();
        }

        public static int StringToHash(string name) => name.Aggregate(17, (h, c) => h * 31 + c);
        public void SetInteger(string name, int value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetBool(string name, bool value) => parameters[name] = value ? 1 : 0;
        public int GetInteger(string name) => parameters.TryGetValue(name, out var v) ? (int)v : 0;
        public void SetTrigger(string name) => triggers.Add(name);
        public void SetTrigger(int hash) => triggers.Add(hash.ToString());

        internal void FireEvents()
        {
            for (int i = 0; i < events.Count; i++)
            {
                var (s, t, m) = events[i];
                if (s == state && Time.now - stateStart + 1e-6 >= t && fired.Add(i)) gameObject.SendMessage(m);
            }
        }
    }

    public class AndroidJavaObject
    {
        public readonly string className;
        public readonly Dictionary<string, object> calls = new Dictionary<string, object>();
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        /// <summary>
        /// Records the call and returns default, where Unity calls into Java and returns its
        /// result.
        /// </summary>
        public T Call<T>(string method, params object[] args)
        {
            calls[method] = args.FirstOrDefault();
            return default;
        }

        // The device stand-in prints what an activity would be started with.
        public void Call(string method, params object[] args)
        {
            calls[method] = args.FirstOrDefault();
            if (method == "startActivity" && args[0] is AndroidJavaObject intent)
                Debug.Log("startActivity action=" + intent.calls.GetValueOrDefault("setAction") + " data=" + intent.calls.GetValueOrDefault("setData") + " package=" + intent.calls.GetValueOrDefault("setPackage"));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public T GetStatic<T>(string field) =>
            (T)(object)(typeof(T) == typeof(string) ? (className == "android.content.Intent" ? "android.intent.action." : "") + field.Replace("ACTION_", "") : new AndroidJavaObject(className + "." + field));

        public T CallStatic<T>(string method, params object[] args) => (T)(object)new AndroidUri(args.FirstOrDefault() + "");
    }

    class AndroidUri : AndroidJavaObject
    {
        public AndroidUri(string text) : base(text) { }
        public override string ToString() => className;
    }
}
