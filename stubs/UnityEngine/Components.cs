// Stand-in for the Unity engine, not the engine: renderers, text, sound, camera and animator hold
// what the scripts set, and the host's text screen shows it; nothing is drawn and no sound is made.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class AudioClip : Object
    {
        /// <summary>A blank placeholder clip with a name.</summary>
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;
        public float volume = 1;
        internal int playedFrame = -1;

        public void Play()
        {
            playedFrame = Host.frame;
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { return Host.All<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); }
        }
    }

    /// <summary>
    /// No clips play: the host attaches events to a trigger name, and each is called by name on the
    /// animator's object once, at the end of the frame in which the trigger was set.
    /// </summary>
    public class Animator : Behaviour
    {
        List<string> triggers = new List<string>();
        readonly List<(string trigger, string method, object[] args)> events = new List<(string, string, object[])>();

        public void SetTrigger(string name)
        {
            if (!triggers.Contains(name))
                triggers.Add(name);
        }

        /// <summary>Parameters only steer clips, and there are none.</summary>
        public void SetFloat(string name, float value)
        {
        }

        public void AddEvent(string trigger, string method, params object[] args)
        {
            events.Add((trigger, method, args));
        }

        internal void FireEvents()
        {
            List<string> fired = triggers;
            triggers = new List<string>();
            foreach (var e in events)
                if (fired.Contains(e.trigger))
                    Host.Message(gameObject, e.method, e.args);
        }
    }
}
