// Stand-in for the Unity engine, not the engine: input fed by the host frame by frame, the clock,
// and scene loading.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        UpArrow, DownArrow, LeftArrow, RightArrow, D, E, L, T,
    }

    public static class Input
    {
        static HashSet<string> held = new HashSet<string>(), heldBefore = new HashSet<string>();
        static float horizontal;

        /// <summary>The host's input for the next frame: the buttons and keys held, and the Horizontal axis.</summary>
        public static void Feed(ICollection<string> buttonsAndKeys, float horizontalAxis)
        {
            heldBefore = held;
            held = new HashSet<string>(buttonsAndKeys);
            horizontal = horizontalAxis;
        }

        /// <summary>Down: held in this frame and not in the frame before.</summary>
        public static bool GetButtonDown(string buttonName)
        {
            return held.Contains(buttonName) && !heldBefore.Contains(buttonName);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return GetButtonDown(key.ToString());
        }

        public static bool anyKeyDown
        {
            get { return held.Any(GetButtonDown); }
        }

        public static float GetAxis(string axisName)
        {
            return axisName == "Horizontal" ? horizontal : 0;
        }
    }

    public static class Time
    {
        public static float fixedDeltaTime = 0.02f;
        // the host runs one fixed step a frame
        public static float deltaTime { get { return fixedDeltaTime * timeScale; } }
        public static float fixedTime;
        public static float timeScale = 1;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene changes at the end of the frame.</summary>
        public static void LoadScene(string sceneName)
        {
            Host.nextScene = sceneName;
        }
    }
}
