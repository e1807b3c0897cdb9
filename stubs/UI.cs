// Stand-in for the Unity engine and TextMeshPro, not the engine: UI values, the input validator base
// and scene loading by registered name.
using System;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Slider : Behaviour
    {
        private float current;
        public float maxValue = 1;

        /// <summary>Kept within 0..maxValue.</summary>
        public float value
        {
            get => current;
            set => current = Math.Clamp(value, 0, maxValue);
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text = "";
    }

    public class TMP_Dropdown : Behaviour
    {
        public int value;
    }

    public abstract class TMP_InputValidator
    {
        public abstract char Validate(ref string text, ref int pos, char ch);
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>Replaces the scene at the end of the frame; a name never registered loads nothing.</summary>
        public static void LoadScene(string sceneName)
        {
            if (Host.Registered(sceneName))
            {
                Host.pending = sceneName;
            }
        }

        /// <summary>Ready (progress 0.9) at the end of this frame; activates once allowed.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) =>
            Host.Registered(sceneName) ? Host.loading = new AsyncOperation { scene = sceneName } : null;

        public static Scene GetActiveScene() => new Scene { name = Host.scene };
    }
}
