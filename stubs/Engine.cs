// Stand-in for the Unity engine's player loop and scene manager: the host registers a builder for
// each scene, and this sends the scripts' messages frame by frame, as the engine runs a script.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const int FramesPerSecond = 50;
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string scene;
        internal static readonly List<Timer> timers = new List<Timer>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        internal class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public float rate;
        }

        /// <summary>Puts the object and its children into the scene.</summary>
        public static void Add(GameObject obj)
        {
            obj.live = true;
            objects.Add(obj);
            foreach (Transform child in obj.transform.children) Add(child.gameObject);
        }

        /// <summary>Sends Awake to each component in the scene that has not had it yet.</summary>
        public static void Wake()
        {
            foreach (Component component in Live())
            {
                if (component.awoken) continue;
                component.awoken = true;
                Send(component, "Awake");
            }
        }

        /// <summary>Replaces the scene's objects with those that the named scene's builder makes.</summary>
        public static void Load(string name)
        {
            foreach (GameObject obj in objects) obj.live = false;
            objects.Clear();
            timers.Clear();
            scene = name;
            Console.WriteLine("scene " + name);
            scenes[name]();
            Wake();
        }

        /// <summary>One frame: Start where due, the physics step and timers while time runs, then Update.</summary>
        public static void Frame()
        {
            foreach (Component component in Live())
            {
                if (component.started) continue;
                component.started = true;
                Send(component, "Start");
            }
            float step = Time.timeScale / FramesPerSecond;
            if (step > 0)
            {
                foreach (Component component in Live()) Send(component, "FixedUpdate");
                foreach (Rigidbody2D body in Live().OfType<Rigidbody2D>())
                    body.transform.position += new Vector3(body.velocity.x * step, body.velocity.y * step, 0);
                foreach (Timer timer in timers.ToArray())
                {
                    if ((timer.due -= step) > 1e-4) continue;
                    timer.due += timer.rate;
                    Send(timer.owner, timer.method);
                }
            }
            foreach (Component component in Live()) Send(component, "Update");
            Input.down.Clear();
            objects.RemoveAll(obj => !obj.live);
            timers.RemoveAll(timer => !timer.owner.gameObject.live);
        }

        /// <summary>Calls the component's method of that name, private or not, if it has one.</summary>
        public static void Send(Component component, string message, params object[] args)
        {
            (Type, string) key = (component.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
                messages[key] = method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null) Invoke(component, method, args);
        }

        /// <summary>Runs a script's method on a live object; an exception is printed and the frame goes on.</summary>
        public static void Invoke(Component component, MethodInfo method, params object[] args)
        {
            if (!component.gameObject.live) return;
            try
            {
                method.Invoke(component, args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine($"{e.InnerException.GetType().Name} in {method.DeclaringType.Name}.{method.Name}: {e.InnerException.Message}");
            }
        }

        private static List<Component> Live() => objects.Where(obj => obj.live).SelectMany(obj => obj.components).ToList();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            if (Engine.scenes.ContainsKey(sceneName)) Engine.Load(sceneName);
            else Debug.LogError("Scene '" + sceneName + "' is not in the build");
        }
    }
}
