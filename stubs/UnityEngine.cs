// Stand-in for the Unity engine's UnityEngine module: only the members that the game's scripts call,
// plus what the host example needs to play the engine's part. Not the real engine: no rendering,
// no physics beyond moving bodies by their velocity, and no assets.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>Clones a GameObject with its tag, transform, children and components into the scene.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = original.Copy(null);
            copy.transform.position = position;
            copy.transform.eulerAngles = rotation.eulerAngles;
            Engine.Add(copy);
            Engine.Wake();
            return copy;
        }

        /// <summary>Takes the object and its children out of the scene.</summary>
        public static void Destroy(GameObject obj)
        {
            // Unity destroys an object only after the current Update loop, but here it leaves at
            // once: Find skips it and its scripts get no more messages, and Frame drops it from
            // Engine.objects at the end.
            obj.live = false;
            foreach (Transform child in obj.transform.children) Destroy(child.gameObject);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        public bool live;
        public readonly List<Component> components = new List<Component>();

        public GameObject(string name, bool rect = false)
        {
            this.name = name;
            transform = rect ? new RectTransform() : new Transform();
            transform.gameObject = this;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return transform as T ?? components.OfType<T>().FirstOrDefault();
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.live && o.name == name);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(o => o.live && o.tag == tag).ToArray();
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name, transform is RectTransform) { tag = tag };
            copy.transform.parent = parent;
            copy.transform.position = transform.position;
            copy.transform.eulerAngles = transform.eulerAngles;
            foreach (Component component in components)
            {
                Component clone = component.Clone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (Transform child in transform.children) child.gameObject.Copy(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awoken, started;

        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        internal Component Clone()
        {
            // MemberwiseClone copies fields shallowly, so a script field that points into the
            // prefab still points there in the copy; Unity instead redirects references within the
            // cloned hierarchy to the clone's own objects.
            Component clone = (Component)MemberwiseClone();
            clone.awoken = clone.started = false;
            return clone;
        }
    }

    public class MonoBehaviour : Component
    {
        /// <summary>Calls the named method after time seconds, then every repeatRate seconds, of scaled time.</summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, due = time, rate = repeatRate });
        }
    }

    public class Transform : Component
    {
        private Vector3 local;
        private Transform up;
        public readonly List<Transform> children = new List<Transform>();
        public Vector3 eulerAngles;

        public Vector3 position
        {
            // A child's position is its parent's plus an offset, and the parent's rotation is
            // ignored, unlike Unity, where a child turns with its parent; eulerAngles is likewise
            // the object's own angle, not combined with the parent's.
            get => up == null ? local : up.position + local;
            set => local = up == null ? value : value - up.position;
        }

        /// <summary>Setting the parent keeps the world position.</summary>
        public Transform parent
        {
            get => up;
            set
            {
                Vector3 world = position;
                up?.children.Remove(this);
                up = value;
                up?.children.Add(this);
                position = world;
            }
        }

        public void Rotate(Vector3 angles)
        {
            // Angles are summed and taken modulo 360 with C#'s %, so a turn of -90 from 0 reads
            // -90, where Unity reports 270.
            eulerAngles = new Vector3((eulerAngles.x + angles.x) % 360, (eulerAngles.y + angles.y) % 360, (eulerAngles.z + angles.z) % 360);
        }
    }

    public class RectTransform : Transform { }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public override string ToString() => $"({x:0.00}, {y:0.00})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion identity => new Quaternion();
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    public static class Time
    {
        public static float timeScale = 1f;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for the process, unlike Unity, which keeps PlayerPrefs across
        /// runs.
        /// </summary>
        public static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();
        /// <summary>The upper bound is excluded.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Application
    {
        public static string persistentDataPath;
        public static bool quitting;

        public static void Quit()
        {
            quitting = true;
            Console.WriteLine("application quits");
        }

        public static void OpenURL(string url) => Console.WriteLine("opens link " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("error: " + message);
    }

    public class Animation : Component
    {
        public string clip;

        public void Play(string animation)
        {
            if (clip != animation) Console.WriteLine(gameObject.name + " plays clip " + animation);
            clip = animation;
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip.name);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Component { }

    /// <summary>Records the calls made on it. startActivity prints the intent that it is handed.</summary>
    public class AndroidJavaObject
    {
        public readonly string className;
        public readonly List<(string method, object[] args)> calls = new List<(string, object[])>();

        public AndroidJavaObject(string className) { this.className = className; }

        /// <summary>A static field reads as its qualified name.</summary>
        public T GetStatic<T>(string fieldName)
        {
            string field = className + "." + fieldName;
            return typeof(T) == typeof(string) ? (T)(object)field : (T)(object)new AndroidJavaObject(field);
        }

        /// <summary>Returns a new object made by the call, which it records.</summary>
        public T CallStatic<T>(string methodName, params object[] args)
        {
            AndroidJavaObject made = new AndroidJavaObject(className);
            made.calls.Add((methodName, args));
            return (T)(object)made;
        }

        /// <summary>Records the call and returns this object, as a builder does.</summary>
        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return (T)(object)this;
        }

        public void Call(string methodName, params object[] args)
        {
            calls.Add((methodName, args));
            if (methodName == "startActivity") Console.WriteLine("starts activity " + Describe(args[0]));
        }

        private static string Describe(object value)
        {
            if (!(value is AndroidJavaObject java)) return value.ToString();
            return string.Join(" ", java.calls.Select(c => c.method + "(" + string.Join(", ", c.args.Select(Describe)) + ")"));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        public Color32 color;
    }
}
