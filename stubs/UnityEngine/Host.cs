// Stand-in for the Unity engine, not the engine: the host side that Unity itself would be. It keeps
// the scene, builds scenes through the host's builders, runs the frames, sends the messages and
// prints the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>The host's scene builders by scene name.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string sceneName;
        internal static int frame;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        internal static bool building;
        internal static string nextScene;

        /// <summary>Starts the game at a scene, with the clock and the input at zero.</summary>
        public static void Start(string scene)
        {
            Time.fixedTime = 0;
            Time.timeScale = 1;
            Input.Feed(new string[0], 0);
            nextScene = null;
            destroyed.Clear();
            Load(scene);
        }

        /// <summary>Takes an object and its children out of the scene, so that it serves as a prefab.</summary>
        public static GameObject Prefab(GameObject prefab)
        {
            Remove(prefab);
            return prefab;
        }

        /// <summary>One frame: the fixed step, Update, animator events, destroys, then a scene change.</summary>
        public static void Frame(ICollection<string> held, float horizontal)
        {
            frame++;
            Input.Feed(held, horizontal);
            if (Time.timeScale > 0)
            {
                Send("FixedUpdate");
                Rigidbody2D.Step();
                Time.fixedTime += Time.fixedDeltaTime;
            }
            Send("Update");
            foreach (Animator animator in All<Animator>())
                animator.FireEvents();
            foreach (GameObject gone in destroyed)
                Remove(gone);
            destroyed.Clear();
            if (nextScene != null)
            {
                string scene = nextScene;
                nextScene = null;
                Load(scene);
            }
        }

        /// <summary>The scene's name, enabled renderers with their positions, texts and sounds heard.</summary>
        public static string Screen()
        {
            StringBuilder screen = new StringBuilder("[" + sceneName + "]\n");
            foreach (GameObject o in objects)
                foreach (Component c in o.components)
                {
                    Renderer renderer = c as Renderer;
                    TextMesh text = c as TextMesh;
                    AudioSource sound = c as AudioSource;
                    if (renderer != null && renderer.enabled)
                        screen.AppendLine(o.name + " (" + Number(o.transform.position.x) + ", " + Number(o.transform.position.y) + ")");
                    else if (text != null)
                        screen.AppendLine(o.name + ": " + text.text);
                    else if (sound != null && sound.enabled && sound.playedFrame >= 0 && (sound.loop || sound.playedFrame == frame))
                        screen.AppendLine("sound " + (sound.clip != null ? sound.clip.name : o.name));
                }
            return screen.ToString();
        }

        static string Number(float value)
        {
            return value.ToString("0.##", CultureInfo.InvariantCulture);
        }

        static void Load(string scene)
        {
            Action build;
            if (!scenes.TryGetValue(scene, out build))
            {
                Console.Error.WriteLine("Scene '" + scene + "' couldn't be loaded: the host has no such scene.");
                return;
            }
            foreach (GameObject o in objects)
                o.inScene = false;
            objects.Clear();
            sceneName = scene;
            building = true;
            build();
            building = false;
            foreach (GameObject o in objects.ToList())
                Message(o, "Awake");
        }

        internal static void Enter(GameObject entered)
        {
            Message(entered, "Awake");
            foreach (Transform child in entered.transform.children.ToList())
                Enter(child.gameObject);
        }

        /// <summary>Calls a method by name on each component of the object that has it.</summary>
        internal static void Message(GameObject o, string method, params object[] args)
        {
            foreach (Component c in o.components.ToList())
                Call(c, method, args);
        }

        static void Remove(GameObject gone)
        {
            gone.inScene = false;
            objects.Remove(gone);
            foreach (Transform child in gone.transform.children)
                Remove(child.gameObject);
        }

        internal static List<T> All<T>()
        {
            return objects.SelectMany(o => o.components.OfType<T>()).ToList();
        }

        /// <summary>Start before the first call, then the message, on each enabled behaviour.</summary>
        static void Send(string message)
        {
            foreach (MonoBehaviour behaviour in All<MonoBehaviour>())
            {
                if (!behaviour.enabled)
                    continue;
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
                Call(behaviour, message);
            }
        }

        /// <summary>Calls a method by name, private ones too, on the class or else its nearest base.</summary>
        internal static void Call(Component component, string method, params object[] args)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
            {
                MethodInfo found = type.GetMethod(method, flags);
                if (found != null && found.GetParameters().Length == args.Length)
                {
                    found.Invoke(component, args);
                    return;
                }
            }
        }
    }
}
